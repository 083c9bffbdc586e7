// Guide pictures (UIGuide.showObjs indices) named by the code; the others are shown by their number.
public enum GuideType
{
    购买体力 = 7,
    购买体力结束 = 8,
    推送解锁 = 10,
}
