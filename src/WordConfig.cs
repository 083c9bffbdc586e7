/*
 * String constants: two user-facing messages, three sprite names, a failure notice, and five
 * resource path prefixes that each end in an underscore rather than a full asset name. As const
 * fields, their values are copied into the code that uses them at compile time.
 */
using UnityEngine;

public class WordConfig
{
    public const string RESURRECTUI_UPGRADE_TIP = "人家需要更厉害的船啦！";
    public const string RESURRECTUI_RESURRECT_TIP = "动感超人，快救救我！";

    public const string GAMERUNUI_BINGGANHE_SPRITENAME = "binggan";
    public const string GAMERUNUI_HANBAO_SPRITENAME = "hanbao";
    public const string GAMERUNUI_XUEGAO_SPRITENAME = "xuegao";

    public const string PLAYER_MODEL_RESOURCE_PATH = "Players/Model/Player_";
    public const string PET_MODEL_RESOURCE_PATH = "Pets/Model/Pet_";
    public const string SKAKEBOARD_MODEL_RESOURCE_PATH = "Players/Skateboard/Skateboard_";
    public const string DRIVER_MODEL_RESOURCE_PATH = "Driver/Driver_";
    public const string NPC_MODEL_RESOURCE_PATH = "Npc/Npc_";

    public const string MODEL_LOAD_FAIL = "当前选择角色发生错误，使用默认角色进行游戏！";
}
