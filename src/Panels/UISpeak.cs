using UnityEngine;
using UnityEngine.UI;

// The guide's speech bubble: shows the lines of one UDataSpeakConfig row, one per tap (OnClickNext);
// after the last line it saves the speech as heard ("speak_system_level"+id, read by the guide steps),
// closes and calls back with true.
public class UISpeak : UPanelBase<UISpeak>
{
    public Text roleNameText;
    public Text contentText;

    int m_id;
    SpeakContentAttribute[] m_lines;
    int m_index;
    CallBack_Void_B m_callback;

    public static void Show(int id, CallBack_Void_B callback, Transform parent = null)
    {
        UDataSpeakConfig row = DataManagerSpeak.getDataByID(id);
        if (row == null)
        {
            Debug.LogError("UISpeak: no speech " + id);
            return;
        }
        USingletonMono<UPanelManager>.Instance.OpenPanel(c_name, parent, true);
        Instance.m_id = id;
        Instance.m_lines = row.GetSpeakContents();
        Instance.m_callback = callback;
        Instance.m_index = 0;
        Instance.ShowLine();
    }

    public static void Hide()
    {
        USingletonMono<UPanelManager>.Instance.HidePanel(c_name);
    }

    void ShowLine()
    {
        SpeakContentAttribute line = m_lines[m_index];
        roleNameText.text = line.roleName;
        contentText.text = line.content;
        Debug.Log("UISpeak " + m_id + ": " + line.roleName + ": " + line.content);
        if (!string.IsNullOrEmpty(line.soundName)) USoundManager.Play(line.soundName);
    }

    public void OnClickNext()
    {
        if (m_lines == null) return;
        if (++m_index < m_lines.Length)
        {
            ShowLine();
            return;
        }
        m_lines = null;
        UPlayerUtils.Save("speak_system_level" + m_id, 1);
        HidePanelSelf();
        CallBack_Void_B callback = m_callback;
        m_callback = null;
        if (callback != null) callback(true);
    }
}
