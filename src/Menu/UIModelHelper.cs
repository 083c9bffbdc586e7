// The game's menu model slot, a UIModelManager whose Init puts the model of an item (its prefab from Resources,
// by tag) under this object at once; a role model gets its Animator and UIPlayerModelController; fitness items
// keep one model each.
using System.Collections.Generic;
using UnityEngine;

public class UIModelHelper : UIModelManager
{
    // Set by the ready screen when its model's transparency must follow the drag.
    public static bool isNeedSetAlphaValue;
    // One place per fitness type 0..5.
    public PosInfo[] fitnessPos = { new PosInfo(), new PosInfo(), new PosInfo(), new PosInfo(), new PosInfo(), new PosInfo() };
    int curId = -1;
    string curTag;
    readonly Dictionary<int, GameObject> fitness = new Dictionary<int, GameObject>();

    static string ModelPath(int id, string tag)
    {
        switch (tag)
        {
            case "role": return "Players/Model/UI/Player_" + (id - 999) + "_UI";
            case "pet": return "Pets/Model/Pet_" + id;
            case "fitness": return "Fitness/" + DataManagerFitness.GetCurModelByID(id);
            case "equipment": return "Gun/Weapon_" + id;
            case "Wing": return "Gun/Wing_" + id;
            default: return "Gun/Driver_" + id;
        }
    }

    // The same model stays unless forced; a fitness item is built anew each time.
    public new void Init(int id, string tag, bool isForced = false)
    {
        if (tag != "fitness" && !isForced && m_model && id == curId && tag == curTag) return;
        GameObject old = tag == "fitness" ? GetFitnessObject(id) : m_model;
        if (old) Destroy(old);
        GameObject model = Instantiate(Resources.Load<GameObject>(ModelPath(id, tag)), transform);
        if (!model.GetComponent<Animator>()) model.AddComponent<Animator>();
        PosInfo pos = null;
        if (tag == "role")
        {
            pos = rolePos;
            if (!model.GetComponent<UIPlayerAniListener>()) model.AddComponent<UIPlayerAniListener>();
            UIPlayerModelController ctrl = model.GetComponent<UIPlayerModelController>();
            if (!ctrl) ctrl = model.AddComponent<UIPlayerModelController>();
            ctrl.AutoFit(id);
        }
        else if (tag == "fitness")
        {
            UDataFitnessConfig config = DataManagerFitness.GetDataById(id);
            model.name = config.name;
            if (config.type < fitnessPos.Length) pos = fitnessPos[config.type];
            fitness[id] = model;
        }
        Transform t = model.transform;
        t.localPosition = pos != null ? pos.pos : Vector3.zero;
        t.localEulerAngles = pos != null ? pos.rotate : Vector3.zero;
        t.localScale = Vector3.one * (pos != null ? pos.size : 1f);
        m_model = model;
        curId = id;
        curTag = tag;
    }

    public GameObject getModel() { return m_model; }

    public GameObject GetFitnessObject(int id)
    {
        GameObject go;
        return fitness.TryGetValue(id, out go) && go ? go : null;
    }

    public Animator GetModelAnimator() { return m_model ? m_model.GetComponentInChildren<Animator>() : null; }

    public UIPlayerModelController GetModelController() { return m_model ? m_model.GetComponent<UIPlayerModelController>() : null; }

    // The role's idle for the grade of the weapon it holds.
    public void RefreshAniamtionDefaultRole(int evolution)
    {
        Animator animator = GetModelAnimator();
        if (!animator) return;
        animator.SetInteger("WeaponType", evolution);
        animator.Play("待机", 0, 0);
    }

    public void InitEffect()
    {
        if (roleUpgradeEffect) return;
        roleUpgradeEffect = Instantiate(Resources.Load<GameObject>("Effect/UI_UpGrade"), transform);
        roleUpgradeEffect.SetActive(false);
    }

    public void ResetEffect()
    {
        if (roleUpgradeEffect) roleUpgradeEffect.SetActive(false);
    }

    public void PlayUpGradeEffect()
    {
        InitEffect();
        roleUpgradeEffect.SetActive(false);
        roleUpgradeEffect.SetActive(true);
    }
}
