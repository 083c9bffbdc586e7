/*
 * Groups consecutive pet rows into evolution chains of three slots, each row placed at the slot
 * given by its evolution value minus one, and answers lookups over those chains. A chain's current
 * form is its highest owned evolution, falling back to the first slot. Next and previous move to
 * the neighbouring chain's current form. The stat helpers are plain linear formulas on a row and
 * do not touch the chains.
 */
using System;
using System.Collections.Generic;
using UTools;

public static class DataManagerPetConfig {
    class DataPetConfig
    {
        public List<UDataPetConfig> pet;
        public int c_count = 3;

        private int count = 0;

        public UDataPetConfig getPet()
        {
            // Stops before index 0, so slot 0 is returned whenever no later slot is owned, whether
            // or not slot 0 itself is owned.
            for (int i = pet.Count - 1; i >= 1; i--)
            {
                if (DataManager.isGet(pet[i]))
                    return pet[i];
            }
            return pet[0];
        }

        public DataPetConfig()
        {
            pet = new List<UDataPetConfig>();
            for (int i = 0; i < c_count; i++)
            {
                pet.Add(null);
            }
        }

        public void addData(UDataPetConfig data, int index)
        {
            // The counter counts calls, not distinct slots, so two rows with the same evolution
            // still advance it and can close the chain early.
            count++;
            pet[index] = data;
        }

        public bool isFull()
        {
            return count >= pet.Count;
        }
    }

    private static List<DataPetConfig> list = null;

    public static int getCount() {
        init();
        return list.Count;
    }

    private static void init() {
        if (list == null) {
            list = new List<DataPetConfig>();
            List<UDataPetConfig> pets = UDataManager.Find<UDataPetConfig>();
            DataPetConfig curDataPetConfig = null;

            // Rows are taken in table order: evolutions 1, 2, 3, 1, 2, 3 make two chains, since a
            // new chain opens after every three rows.
            for (int i = 0; i < pets.Count; i++) {
                if (curDataPetConfig == null)
                {
                    curDataPetConfig = new DataPetConfig();
                    list.Add(curDataPetConfig);
                }

                // An evolution outside 1 to c_count makes the list indexer throw.
                curDataPetConfig.addData(pets[i], pets[i].evolution - 1);
                if(curDataPetConfig.isFull())
                {
                    curDataPetConfig = null;
                }
            }
        }
    }


    public static UDataPetConfig getPetCurrent(this UDataPetConfig pet)
    {
        init();
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < list[i].pet.Count; j++)
            {
                // Matches by id here, but getPetNext and getPetPre match by reference.
                if (list[i].pet[j].id == pet.id)
                {
                    return list[i].getPet();
                }
            }
        }
        return null;
    }


    public static UDataPetConfig getPetByEvolution(this UDataPetConfig pet, int evolution)
    {
        init();
        // Evolution is 1-based: 1 returns slot 0, and anything below 1 or past the slot count
        // returns null.
        --evolution;

        if (evolution < 0) return null;

        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < list[i].pet.Count; j++)
            {
                if (list[i].pet[j].id == pet.id)
                {
                    if(evolution >= list[i].pet.Count)
                    {
                        return null;
                    }
                    return list[i].pet[evolution];

                }
            }
        }
        return null;
    }


    public static UDataPetConfig getPetNext(this UDataPetConfig pet)
    {
        init();
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < list[i].pet.Count; j++)
            {
                if (list[i].pet[j] == pet)
                {
                    // Chains follow table order, so the last chain has no next and the first has
                    // no previous.
                    if (i + 1 >= list.Count)
                    {
                        return null;
                    }
                    return list[i + 1].getPet();
                }
            }
        }
        return null;
    }


    public static UDataPetConfig getPetPre(this UDataPetConfig pet)
    {
        init();
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < list[i].pet.Count; j++)
            {
                if (list[i].pet[j] == pet)
                {
                    if (i - 1 < 0)
                    {
                        return null;
                    }
                    return  list[i - 1].getPet();
                }
            }
        }
        return null;
    }

    public static UDataPetConfig getDataByID(int id) {
        init();
        for (int i = 0; i < list.Count; i++) {
            for(int j = 0; j < list[i].pet.Count; j++)
            {
                if (list[i].pet[j].id == id)
                {
                    return list[i].pet[j];
                }
            }
            
        }
        return null;
    }

    public static List<UDataPetConfig> getDataByCondition(Func<UDataPetConfig, bool> iter) {
        init();
        List<UDataPetConfig> alist = new List<UDataPetConfig>();
        for (int i = 0; i < list.Count; i++) {
            for(int j = 0; j < list[i].pet.Count; j++)
            {
                if (iter(list[i].pet[j]))
                {
                    alist.Add(list[i].pet[j]);
                }
            }
            
        }
        return alist;
    }

    public static int getIDStart() {
        init();
        // First slot of the first chain; throws if the table is empty.
        return list[0].pet[0].id;
    }

    public static int getAttackByLevel(this UDataPetConfig pet, int level) {
        // Level 1 gives the base attack, and each further level adds attackInc.
        return pet.attack + ((level - 1) * pet.attackInc);
    }

    public static int getDefenseByLevel(this UDataPetConfig pet, int level) {
        return pet.defence + ((level - 1) * pet.defenceInc);
    }
}
