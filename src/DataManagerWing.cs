/*
 * Keeps wing HP, attack and defense as saved ints keyed by a prefix plus the wing id, falling back
 * to the config's base values. Level values are derived from how far the saved value exceeds the
 * base, divided by the increment. A lazily built list pairs each wing with the first role whose
 * wings field equals its id, and the lookups scan that list.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Utils;


public static class DataManagerWing
{
    /// <summary>
    /// Pairs a wing config with its role; role stays null when no role matched.
    /// </summary>
    private class DataWingConfig
    {
        public UDataWingsConfig wing;
        public UDataRole role;

        public DataWingConfig(UDataWingsConfig wing)
        {
            this.wing = wing;
        }
    }
    private static List<DataWingConfig> list;

    public enum TypeProperty
    {
        HP,
        HPLevel,
        Attack,
        AttackLevel,
        Defense,
        DefenseLevel,
        Piece
    }

    /// <summary>
    /// Only HP, Attack and Defense can be written; level types and Piece throw.
    /// </summary>
    public static void setProperty(this UDataWingsConfig data,TypeProperty type,int value) {
        string key = null;
        switch (type) {
            case TypeProperty.HP: key = c_keyHP+data.id;break;
            case TypeProperty.Attack:key = c_keyAttack + data.id;break;
            case TypeProperty.Defense:key = c_keyDefense + data.id;break;
            default: throw new Exception("level 不能设置");
        }
        UPlayerUtils.Save(key, value);
    }
    public static int getProperty(this UDataWingsConfig data, TypeProperty type) {
        switch (type) {
            case TypeProperty.HP:
                return UPlayerUtils.GetInt(c_keyHP + data.id, data.hp);
            case TypeProperty.Defense:
                return UPlayerUtils.GetInt(c_keyDefense + data.id, data.deftend);
            case TypeProperty.Attack:
                return UPlayerUtils.GetInt(c_keyAttack + data.id, data.attack);
            case TypeProperty.AttackLevel:
                // Base attack 10, increment 5 and saved 25 give (25 - 10) / 5 = 3; integer
                // division truncates, and a zero increment throws.
                return (UPlayerUtils.GetInt(c_keyAttack + data.id, data.attack)-data.attack)/data.attackInc;
            case TypeProperty.DefenseLevel:
                return (UPlayerUtils.GetInt(c_keyDefense + data.id, data.deftend) - data.deftend) / data.deftendInc;
            case TypeProperty.HPLevel:
                return (UPlayerUtils.GetInt(c_keyHP + data.id, data.hp) - data.hp) / data.hpInc;
            // Piece reaches this branch and throws.
            default: throw new Exception("type错误");
        }
    }
    /// <summary>
    /// Adding to a level type reads it, then throws in setProperty; Piece throws already in
    /// getProperty.
    /// </summary>
    public static void addProperty(this UDataWingsConfig data, TypeProperty type, int addValue) {
        setProperty(data, type, getProperty(data, type) + addValue);
    }

    public static void setAttack(this UDataWingsConfig data, int attack) {
        data.setProperty(TypeProperty.Attack, attack);
    }
    public static int getAttack(this UDataWingsConfig data) {
        return data.getProperty(TypeProperty.Attack);
    }
    public static void setDefense(this UDataWingsConfig data, int defense) {
        data.setProperty(TypeProperty.Defense, defense);
    }
    public static int getDefense(this UDataWingsConfig data) {
        return data.getProperty(TypeProperty.Defense);
    }
    public static int getHP(this UDataWingsConfig data) {
        return data.getProperty(TypeProperty.HP);
    }
    public static void setHP(this UDataWingsConfig data, int hp) {
        data.setProperty(TypeProperty.HP, hp);
    }
    public static void addHP(this UDataWingsConfig data, int hp) {
        addProperty(data, TypeProperty.HP,hp);
    }
    public static void addAttack(this UDataWingsConfig data, int attack) {
        addProperty(data, TypeProperty.Attack, attack);
    }
    public static void addDefense(this UDataWingsConfig data, int defense) {
        addProperty(data, TypeProperty.Defense, defense);
    }


    /// <summary>
    /// Saved key is the prefix plus the wing id, e.g. "DataManagerA" followed by the id.
    /// </summary>
    public const string c_keyAttack = "DataManagerA";
    public const string c_keyDefense = "DataManagerD";
    public const string c_keyHP = "DataManagerH";

    private static void init() {
        if (list == null) {
            list = new List<DataWingConfig>();
            List<UDataWingsConfig> wings = UDataManager.Find<UDataWingsConfig>();
            List<UDataRole> roles = UDataManager.Find<UDataRole>();
            for (int i = 0; i < wings.Count; i++) {
                DataWingConfig d = new DataWingConfig(wings[i]);
                for (int j = 0; j < roles.Count; j++) {
                    // The first matching role wins.
                    if(roles[j].wings==d.wing.id) {
                        d.role = roles[j];
                        break;
                    }
                }
                list.Add(d);
            }
        }
    }

    public static int getIDStart() {
        init();
        // Id of the first loaded wing; throws when no wings are loaded.
        return list[0].wing.id;
    }

    public static int getCount() {
        init();
        return list.Count;
    }

    public static UDataRole getRole(this UDataWingsConfig wing) {
        init();
        for (int i = 0; i < list.Count; i++) {
            // Compares references, so only config instances from the loaded list match.
            if(list[i].wing== wing) {
                return list[i].role ;
            }
        }
        return null;
    }

    public static List<UDataWingsConfig> getDataByCondition(Func<UDataWingsConfig, bool> iter) {
        init();
        List<UDataWingsConfig> result = new List<UDataWingsConfig>();
        for (int i = 0; i < list.Count; i++) {
            if (iter(list[i].wing))
                result.Add(list[i].wing);
        }
        return result;
    }
    public static UDataWingsConfig getDataByID(int id) {
        init();
        for (int i = 0; i < list.Count; i++) {
            if (list[i].wing.id == id)
                return list[i].wing;
        }
        return null;
    }

    public static string[] getDescription(this UDataWingsConfig wing) {
        // Splits the description on '/' into separate lines.
        return wing.describe.Split('/');
    }
}
