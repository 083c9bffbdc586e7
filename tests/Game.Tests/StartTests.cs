using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void LaunchShowsTheCoverWithTheUserIdAndAFirstRoleThenTheRoleScreenAndBack()
    {
        Boot.Start();
        Assert.True(MainUI.Instance != null && MainUI.Instance.gameObject.activeInHierarchy);
        Assert.Equal("ID: " + USDKUtils.UUser.UID, MainUI.Instance.userId.text);
        Assert.True(DataManager.getCount(1000) > 0);

        Boot.Click<MainUI>("OnStartGameClick");
        EngineHost.Frames(30);
        Assert.True(RoleUI.Instance != null && RoleUI.Instance.gameObject.activeInHierarchy);

        Boot.Click<RoleUI>("OnClickClose");
        EngineHost.Frames(30);
        Assert.True(RoleUI.Instance == null);
        Assert.True(MainUI.Instance.gameObject.activeInHierarchy);
    }
}
