/*
 * Declares shared game enums: config value kinds, fitness equipment types, home attribute kinds,
 * and the UDataType numbers for the data tables. It also declares an interface for handlers of
 * home attributes.
 */
using UnityEngine;
using UEditor;

public enum GameConfigType {
    整型,
    小数型,
    字符型
}

/// <summary>
/// 器械类型
/// </summary>
public enum FitnessType
{
    football = 0,
    dumbbell = 1,
    boxer = 2,
    book = 3,
    glass = 4,
    pigment = 5,
    wall = 6,
    window = 7,
    chest = 8,
    sofa = 9,
    rug = 10,
    ground = 11,
    /// <summary>
    /// The explicit values skip 12 to 15 and are listed out of order; the values, not the order,
    /// are what count.
    /// </summary>
    xx_ground= 17, //训练场地
    xx_wall= 16, //训练场地
}
/// <summary>
/// 主角数值类型
/// </summary>
public enum HomeAttr {
    爱心值,
    饥饿度,
    清洁_厕所值,
    清洁_洗澡值,
    宠物值
}

/// <summary>
/// Has two members: a query for whether it is listening, and a handler with no arguments.
/// </summary>
public interface IHomeAttrHandler
{
    bool IsHomeAttrListening();
    void HomeAttrHandler();
}

public enum UDataType {
    未定义 = 0,
    UDataItem = 1,
    UDataRole = 2,
    UDataSkill = 3,
    UDataBuff = 4,
    UDataEquip = 5,
    UDataShop = 6,
    UDatapayConfig = 7,
    UDataSoundGroup = 8,
    UDataSoundProp = 9,
    UDataPetConfig = 10,
    UDataFoodConfig = 11,
    UDataMountConfig = 12,
    UDataWingsConfig = 13,
    UDataPackageConfig = 14,
    UDataLevelConfig = 15,
    UDatabuildConfig = 16,
    UDataSpeakConfig = 17,
    UDataGameConfig = 18,
    UDataEnum = 19,
    UDataFitnessConfig = 20,
    UDataFitLevelConfig = 21,
    UDataAchievementConfig = 22,
    UDataTaskConfig = 23,
    UDataRoleBuffConfig = 24,
    UDataBonusConfig = 25,
    UDataLotteryConfig = 26,
    场景ID = 27,
    /// <summary>
    /// ROLE is 100 and the members after it continue from there, up to PLACE_HOLDER at 107.
    /// </summary>
    ROLE = 100, PET, MOUNT, EQUIP, WING, SPORT, WindowIndex, PLACE_HOLDER,
}
