/*
 * Buy-a-pet popup that pauses gameplay while it is open. Show only proceeds in the game-run state.
 * It opens the panel through the panel manager, pauses the game, and then passes the pet, its
 * skill, the auto-close flag and a callback to init, which stores them and redraws the button, the
 * 3D model and the skill text and icon. A confirmed purchase can then close the panel, record the
 * pet as current, raise PetLevelUpEvent and run the callback. Both closing routes go through
 * close, which resumes the game.
 */
using Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using UPanelUI;
using UMengHelper;

namespace PetSystem
{
    public class UIPetBuy : UPanelBase<UIPetBuy>
    {
        public static UIPetBuy instance
        {
            get
            {
                return UPanelBase<UIPetBuy >.Instance;
            }
        }

        public const string c_name = "UIPetBuy";
        public PayButtonConfig m_buttonUnlock;
        public string m_stringUnlock;
        public string m_stringUnlocked;

        private bool m_isAutoClose;
       
        private CallBack_Void m_callback;


        public UIModelHelper m_model;
        public UnityEngine.UI.Text m_textSkillDiscrition;

        [HideInInspector]
        public UDataPetConfig m_petData;

        [HideInInspector]
        public UDataSkill m_skill;


        public UnityEngine.UI.Image petImg;
        public UnityEngine.UI.Text petNameText;

        /// <summary>
        /// Outside the game-run state nothing happens: the panel is not opened, the game is not
        /// paused, and the callback is never stored.
        /// </summary>
        public static void Show(UDataPetConfig _petData, UDataSkill _skill, bool _autoClose, CallBack_Void callback)
        {
            if (!LTUIInterface.instance.mInf.IsGameRunState())
            {
                return;
            }


            // The panel is opened before init so that the singleton instance used next refers to
            // the live panel.
            USingletonMono<UPanelManager>.Instance.OpenPanel(UIPetBuy.c_name);
            LTUIInterface.instance.PauseGame();
            instance.init(_petData, _skill, _autoClose, callback);
        }

        private void init(UDataPetConfig _petData, UDataSkill _skill, bool _autoClose,  CallBack_Void callback)
        {
            m_petData = _petData;
            m_isAutoClose = _autoClose;
            m_skill = _skill;
            m_callback = callback;
            // Routes the panel's back action through close so that backing out also resumes the
            // paused game.
            specialBackFunction = OnClose;
            Refresh();
        }

        private void Refresh()
        {
            RefreshButton();
            RefreshModel();
            RefreshSkill();
        }

        private void RefreshSkill(){
            m_textSkillDiscrition.text = m_skill.desc;

            ImageUtil.SetSprite(petImg, m_petData.icon );
            petNameText.text = m_petData.name;
        }

        private void RefreshModel()
        {
            m_model.Init(m_petData.id, "pet");
        }

        private void RefreshButton()
        {
            // The predicate is evaluated by the button config, so the button stays usable only
            // while the pet is not yet owned.
            m_buttonUnlock.init(DataManager.getPayItem(m_petData, UDealPayReason.BUY), () => !DataManager.isGet(m_petData), "购 买");
        }
        public void OnClickUnlock()
        {
            // An already owned pet ends the click here, so no second payment is started.
            if (DataManager.isGet(m_petData)) { return; }
            DataManager.dealPay(m_petData, UDealPayReason.BUY, (isConfirm) =>
            {
                if (isConfirm)
                {//isConfirm == true 购买成功
                    // When auto-close is off, a confirmed purchase leaves the panel open and skips
                    // the pet selection, the event and the callback.
                    if (m_isAutoClose)
                    {
                            close();
                            // The bought pet is saved as the current pet before the event is
                            // raised, so listeners read the new id.
                            UGameDataManager.setVal(GameData.Pet_Id, m_petData.id);
                            UGameEventDispatcher.dispatcherEvent(null, new PetLevelUpEvent());
                        if (m_callback != null) { m_callback(); } 
                    }
                }
            },PagesId.宠物推送界面);
        }
        
        public void OnClose(){
            close();
        }
        /// <summary>
        /// Resumes the game paused in Show, then hides this panel.
        /// </summary>
        private void close(){
            LTUIInterface.instance.ResumeGame();
            HidePanelSelf(true);
        }
    }

}
