/*
 * Receives animation events on the character model and forwards each one as an integer id to the
 * single callback set by SetListerHandle. UIPlayerModelController sets that callback to its
 * OnAniEvent. Events are dropped while no callback is set. Awake also looks up the scythe child
 * once, so events can show or hide it directly.
 */
using UnityEngine;
using System;

/// <summary>
/// 人物主界面动画监听
/// </summary>
public class UIPlayerAniListener : MonoBehaviour {

    Action<int> action;
    GameObject liandao;
    public void SetListerHandle(Action<int> _action)
    {
        action = _action;
    }

    public void OnFootbacllEvent()
    {
        if (action != null)
        {
            // This sends 0 (screenCrash), which shakes the screen.
            action((int)UIAniEventId.screenCrash);
        }    
    }

    public void StandUpEvent()
    {
        if(action!=null)
        {
            action((int)UIAniEventId.起身);
        }
    }

    public void SetDisableWhenAnimOver()
    {
        if(action!=null)
        {
            // This sends 2 (隐藏), which the controller ignores.
            action((int)UIAniEventId.隐藏);
        }
    }

    public void PlayIdleSound(int id)
    {
        if(action!=null)
        {
            //特殊待机声音
            action(100 + id);
        }
    }

    public void OnOpenShowOver()
    {
        if(action!=null)
        {
            print("OnOpenShowOver AnimEvent");
            // This sends 3 (开场动画结束).
            action((int)UIAniEventId.开场动画结束);
        }
    }

    public void OnOpenShowStart()
    {
        if (action != null)
        {
            print("OnOpenShowStart AnimEvent");
            // This sends 5 (开场动画开始).
            action((int)UIAniEventId.开场动画开始);
        }
    }

    public void OnRoleEnterComplete()
    {
        if(action!=null)
        {
            print("animEvent");
            action((int)UIAniEventId.进入动画);
        }
    }

    void Awake()
    {
        // Find with no slash checks direct children only, so the scythe must sit directly under
        // this object.
        Transform t = transform.Find("Mod_sishentuziliandao");
        if(t)
        {
            liandao = t.gameObject;
        }
    }

    public void HideSycthe()
    {
        if (liandao) liandao.SetActive(false);
    }
    public void ShowSycthe()
    {
        if (liandao) liandao.SetActive(true);
    }
}
