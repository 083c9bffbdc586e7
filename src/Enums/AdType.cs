// Missing from the first commit: the ad kinds UItest.ClearWatchAdCount resets; RandomAD keys its counts by page, so the values are its two pages (PagesId.人物, PagesId.建造详情).
public enum AdType { Rewardsvideo = 7, Video = 14 }
