using UnityEngine.UI;
using UnityEngine;

// Shows one stat's upgrade level of a wing ("level/top"); `attr` is the stat the item stands for
// (HP, Attack or Defense), set on each of the wing page's three items.
public class AttrLevelShowItem : MonoBehaviour
{
    public DataManagerWing.TypeProperty attr;
    public Text levelText;
    UDataWingsConfig m_wing;

    public void Init(UDataWingsConfig wing)
    {
        m_wing = wing;
        RefeshAttrLevel();
    }

    public void RefeshAttrLevel()
    {
        int level, top;
        switch (attr)
        {
            case DataManagerWing.TypeProperty.Attack:
                level = m_wing.getProperty(DataManagerWing.TypeProperty.AttackLevel);
                top = (m_wing.attackMax - m_wing.attack) / m_wing.attackInc;
                break;
            case DataManagerWing.TypeProperty.Defense:
                level = m_wing.getProperty(DataManagerWing.TypeProperty.DefenseLevel);
                top = (m_wing.deftendMax - m_wing.deftend) / m_wing.deftendInc;
                break;
            default:
                level = m_wing.getProperty(DataManagerWing.TypeProperty.HPLevel);
                top = (m_wing.HpMax - m_wing.hp) / m_wing.hpInc;
                break;
        }
        levelText.text = level + "/" + top;
    }
}
