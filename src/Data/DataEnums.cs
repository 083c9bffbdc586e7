// The game's names for item ids (1 diamond, 2 coin, 3 bonus coin) and for the kinds of stage (UDataLevelConfig.levelType).
public enum UResourceType { Diamond = 1, Cash = 2, BonusCoin = 3 }

public enum DataType { 货币 = 1, 行囊 = 2, 积分币 = 3 }

public enum GOODS_STATUS { NUM_TYPE_RMB = 1, NUM_TYPE_COIN = 2 }

public enum ItemEnum { 钻石 = 1 }

public enum LevelType { collect, bossFight, backAttack, infinite, kill, jump, protect }
