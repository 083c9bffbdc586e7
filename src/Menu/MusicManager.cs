// The game's music and menu sounds: the named plays the screens call, on top of USoundManager. A sound made for
// one index ("宠物选择2") plays when the table holds it, else the sound of its kind ("宠物选择").
public class MusicManager
{
    public static MusicManager instance = new MusicManager();
    // Set when a run ends so the next menu screen restarts the menu music.
    public static bool isNeedPlayBgm;

    static void Play(string name) { USoundManager.Play(name); }

    static void Play(string kind, int index)
    {
        string name = kind + index;
        USoundManager.Play(UDataManager.Find<UDataSoundProp>("name", name).Count > 0 ? name : kind);
    }

    public void PlayMenuStart() { Play("菜单开始"); }
    public void PlayStartBGM() { Play("开始背景音乐"); }
    public void PlayMenuBGM() { Play("菜单背景音乐"); }
    public void StopBGM() { USoundManager.StopGroup("Music"); }
    public void PauseBGM() { USoundManager.PauseGroup("Music"); }

    public void PlayerRoleSound(int roleIndex, int type = 0) { Play("角色语音", roleIndex); }
    public void PlayUpgradeMenu() { Play("升级"); }
    public void PlayDie() { Play("死亡"); }

    public void PlaySelectPet(int index) { Play("宠物选择", index); }
    public void PlayPetSkill(int index) { Play("宠物技能", index); }
    public void PlayUpgradePet(int index) { Play("宠物升级"); }

    public void PlayEquipmentSelect(int index, int type = 0) { Play("武器选择", index); }
    public void PlayEquipmentUpgrade(int id) { Play("武器升级"); }

    public void PlayDriverSelect(int index) { Play("坐骑选择", index); }
    public void PlayUpgradeRider(int index) { Play("坐骑升级"); }

    public void PlayWingSelect(int index) { Play("翅膀选择", index); }
    public void PlayUpWing() { Play("翅膀升级"); }

    public void PlayPackageOpen(int type) { Play("礼包打开", type); }
    public void PlayRoleGift() { Play("礼包打开"); }
    public void PlayWingGift() { Play("礼包打开"); }
    public void PlayDriverGift() { Play("礼包打开"); }
}
