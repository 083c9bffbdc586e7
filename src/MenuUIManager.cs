/*
 * Holds references to the menu panel objects and shows or hides a panel by activating or
 * deactivating its GameObject; Start publishes the component through the static self field.
 */
using UnityEngine;

public class MenuUIManager : MonoBehaviour
{
    public static MenuUIManager self;

    public GameObject MenuUI;
    public GameObject SelectRoleUI;
    public GameObject UpgradeUI;
    public GameObject UpgradeMaxUI;
    public GameObject ExitUI;

    // Use this for initialization
    void Start()
    {
        // self is set in Start, not Awake, so any code reading MenuUIManager.self before this
        // Start runs gets null.
        self = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowPanel(GameObject obj)
    {
        obj.SetActive(true);
    }

    public void HidePanel(GameObject obj)
    {
        obj.SetActive(false);
    }

    private void ShowUpgradeMaxUI()
    {
        ShowPanel(UpgradeMaxUI);
        // Runs after the panel is activated, so the panel's components receive the Flush message.
        UpgradeMaxUI.SendMessage("Flush");
    }

    private void CloseUpgradeMaxUI()
    {
        HidePanel(UpgradeMaxUI);
    }
}
