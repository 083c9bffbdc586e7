// The result page after a run: keeps the run's GameOverMessage (null when the run ended by a death or
// by leaving from pause) and shows its score page (TaskSuccessUI), which pays the run's score and coins.
using UnityEngine;

public class UIGameResult : UPanelBase<UIGameResult>
{
    public TaskSuccessUI taskSuccessUI;
    GameOverMessage m_message;

    public static UIGameResult instance { get { return Instance; } }

    // fromLevelEnd: the run reached the level's end (the callers pass it; the page shows the same either way).
    // The first run's result also ends the tutorial (the menu's guide goes on from it).
    public static void Show(GameOverMessage message, bool fromLevelEnd = false)
    {
        PlayerPrefs.SetInt("IsTutorial", 0);
        USingletonMono<UPanelManager>.Instance.HidePanel(TutorialUI.c_name);
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name);
        Instance.m_message = message;
        Instance.taskSuccessUI.Show();
    }

    public GameResultInfo.GameResultType getType()
    {
        return m_message != null && m_message.isWin ? GameResultInfo.GameResultType.Victory_Training : GameResultInfo.GameResultType.Failed;
    }
}
