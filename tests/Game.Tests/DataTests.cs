/*
 * Checks the inventory and the table helpers through the game's own calls. The Inventory tests
 * play through RoleUI and LotteryUI after a boot, while the HelperRules tests start from
 * Boot.Fresh and read the shipped tables directly. Counts are set or added by item id through
 * DataManager, and the assertions pin values the tables give, so a changed table shows up here as
 * a failed number.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace DataTests
{
    // The inventory (DataManager) as the player meets it: coins in a panel's text, a saved coin purchase, a video-paid draw.
    public class Inventory
    {
        [Fact]
        public void ReceivedRewardCoinsShowInTheRoleUICoinText()
        {
            Boot.ToRoleUI();
            int coins = DataManager.GetCoinCount();
            // Item 2 is the coin count, as the next test's setCount(2, …) and GetCoinCount show,
            // so these 500 must reach coinText at once.
            new Reward(new[] { 2 }, new[] { 500 }).Recieve();
            Assert.Equal((coins + 500).ToString(), RoleUI.Instance.coinText.text);
        }

        [Fact]
        public void BuyingARoleNeedsItsPriceThenSpendsItAndSurvivesARestart()
        {
            // A save file of its own lets the second ToRoleUI relaunch on the same data.
            string save = Path.Combine(Path.GetTempPath(), "t7-restart-" + Guid.NewGuid().ToString("N") + ".json");
            Boot.ToRoleUI(save);
            UDataRole panda = DataManagerRole.getDataByID(1002);
            int price = DataManager.getPayItem(panda, UDealPayReason.UP).priceInCoin;
            Assert.True(price > 0);
            // One coin short of the price, so the first buy must fail and spend nothing.
            DataManager.setCount(2, price - 1);
            Boot.Click<RoleUI>("OnClickNextRole");
            // Two steps on from the first role is where the test expects the panda's price panel
            // to show.
            Boot.Click<RoleUI>("OnClickNextRole");
            Assert.True(RoleUI.Instance.buyConfig.gameObject.activeInHierarchy);
            Boot.Click<RoleUI>("OnBuyBtnClick");
            Assert.False(DataManager.isGet(panda));
            Assert.Equal(price - 1, DataManager.GetCoinCount());
            // The price plus 1000 leaves exactly 1000 after the buy, which the relaunch must show
            // in coinText.
            DataManager.setCount(2, price + 1000);
            Boot.Click<RoleUI>("OnBuyBtnClick");
            Assert.False(RoleUI.Instance.buyConfig.gameObject.activeInHierarchy);     // an owned role shows no price
            Boot.ToRoleUI(save);
            Assert.Equal("1000", RoleUI.Instance.coinText.text);
            Assert.True(DataManager.isGet(panda));
        }

        [Fact]
        public void FreeLotteryDrawPaysWithAVideoAndGivesItsReward()
        {
            Boot.ToRoleUI();
            Boot.Click<RoleUI>("OnClickOpenLotteryUI");
            // With items 1 and 2 at 0, the draw has to go through the video. The saved free flag
            // picks whether the coin button or the diamond button is used.
            DataManager.setCount(1, 0);
            DataManager.setCount(2, 0);
            bool coinFree = UPlayerUtils.GetInt("isFreeADCoinLottery", 0) == 1;
            Boot.Click<LotteryUI>(coinFree ? "OnClickLotteryOnceByCoin" : "OnClickLotteryOnceByDiamond");
            EngineHost.Frames(3);
            // The first bonus of the draw names a lottery row, and that row's reward item must now
            // hold the count the bonus panel shows.
            int won = DataManagerLottery.GetDataId(LotteryBonusPanelUI.bonusId[0]).rewardid;
            Assert.Equal(LotteryBonusPanelUI.bonusCount[0], DataManager.getCount(won));
        }
    }

    // The rules of part 007's table helpers, on the shipped tables.
    public class HelperRules
    {
        [Fact]
        public void AchievementsFinishAtTheirLevelTargetAndClampPastTheLastLevel()
        {
            Boot.Fresh();
            UDataAchievementConfig coins = DataManagerAchivement.GetDataById(DataManagerAchivement.GetIdByType("金币"));
            Assert.False(coins.IsFinishByLv());
            // Adding 1000 to the achievement's own id is enough to finish its current level. Set
            // to level 9, it is expected to target 50000, the last level's value.
            DataManager.addCount(coins.id, 1000);
            Assert.True(coins.IsFinishByLv());
            DataManager.setLevel(coins.id, 9);
            Assert.Equal(50000, coins.GetTargetNumByLv());
            Assert.Equal(new[] { 1 }, coins.GetReward().id);
            // Levels are split by ',' and level 0 pays two items split by '/'. The count read for
            // it is the first item's, 200, with or without the level argument.
            var two = new UDataAchievementConfig { TargetNum = "10,50", Award = "2_200/1_10,2_500" };     // a level paying two items
            Assert.Equal(200, two.GetRewardNumByLv());
            Assert.Equal(200, two.GetRewardNumByLv(0));
        }

        [Fact]
        public void EquipsGroupByRoleAndFollowWhatIsOwned()
        {
            Boot.Fresh();
            UDataEquip first = DataManagerEquip.getDataByID(4003);
            Assert.Equal(1001, first.getRole().id);
            Assert.Equal(4005, first.getEquipNext().id);
            Assert.Equal(4003, first.getEquipForBuy().id);
            // Owning 4003 moves the equip for sale on to 4004 and makes 4003 current; owning 4004
            // as well makes 4004 current.
            DataManager.addCount(4003, 1);
            Assert.Equal(4004, first.getEquipForBuy().id);
            Assert.Equal(4003, first.getEquipCurrent().id);
            DataManager.addCount(4004, 1);
            Assert.Equal(4004, first.getEquipCurrent().id);
        }

        [Fact]
        public void RolesLinkTheirMountWingAndEquipsAndCapBuffLevels()
        {
            Boot.Fresh();
            UDataRole tiger = DataManagerRole.getDataByID(1001);
            Assert.Equal(8002, tiger.getMount().id);
            Assert.Equal(9002, tiger.getWing().id);
            Assert.Equal(new[] { 4003, 4004 }, tiger.getEquips().Select(e => e.id));
            Assert.DoesNotContain(DataManagerRole.getDataByID(1000), DataManagerRole.GetLockRoleList());
            // Six level-ups must stop at level 5.
            for (int i = 0; i < 6; i++) tiger.AddBuffLevel(19101);
            Assert.Equal(5, tiger.GetBuffLevel(19101));
            Assert.Equal(25, tiger.GetBuffByRole(19101));
        }

        [Fact]
        public void FitnessUnlocksCountUpToTheFirstLockedGear()
        {
            Boot.Fresh();
            // Clears the two static caches by reflection, so the next call reads the table again
            // as on a fresh launch. It runs again before the second check so the first call's
            // reads don't carry over.
            Action launch = () => { foreach (string f in new[] { "fitnessList", "fitLevelList" }) typeof(DataManagerFitness).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null); };
            launch();     // a new launch: no table read yet
            Assert.False(DataManagerFitness.isAllObjectUnlockTommy(3));
            launch();
            Assert.False(DataManagerFitness.isRoleHPMaxLevel());
            Assert.Equal(17, DataManagerFitness.GetUnlockCount());
            // Zeroing item 204 makes it the first locked gear, so unlocks count only up to it: 3,
            // or 8 with the argument 3.
            DataManager.setCount(204, 0);
            Assert.Equal(204, DataManagerFitness.GetUnLockItem().id);
            Assert.Equal(3, DataManagerFitness.GetUnlockCount());
            Assert.Equal(8, DataManagerFitness.GetUnlockCount(3));
        }

        [Fact]
        public void FitnessCostsReadPerLevelAndExperienceCarriesAcrossLevels()
        {
            Boot.Fresh();
            int count;
            // Item 201 at level 3 costs 400 of item 2. The HP row of level 1 has no cost and gives
            // a count of 0.
            Assert.Equal(2, DataManagerFitness.GetDataById(201).GetUpgradeCost(3, out count).id);
            Assert.Equal(400, count);
            Assert.Null(DataManagerFitness.GetHPDataByLvel(1).GetUpgradeCost(1, out count));
            Assert.Equal(0, count);
            // 120 experience lifts item 301 to level 2 with 70 left over, so 50 went into that
            // level-up.
            DataManagerFitness.AddFitnessExp(120);
            Assert.Equal(2, DataManager.getLevel(301));
            Assert.Equal(70, DataManagerFitness.CurFitnessExp(301));
        }

        [Fact]
        public void SkillValuesReadTheTablesDecimalPointOnADecimalCommaDevice()
        {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // de-DE reads ',' as the decimal mark, so a parse by the current culture would misread
            // "1.5". Level 2 must give the second entry, 1.2, and the finally block restores the
            // culture for the tests that follow.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try { Assert.Equal(1.2f, new UDataSkill { cd = "1.5,1.2" }.GetCDTimeByLevel(2)); }
            finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public void LotteryDrawsStayInTheirTypeAndDropShardsOnceTheHeroIsOwned()
        {
            Boot.Fresh();
            int shard = DataManagerLottery.LotteryList.First(r => r.type == 1 && r.rewardid == 4).id;
            // 300 draws of type 1 must all stay within type 1 and hit the shard row at least once.
            // Once item 1003 is owned, the next 300 draws must never hit that row.
            int[] draws = Enumerable.Range(0, 300).Select(i => DataManagerLottery.LotteryOnce(1)).ToArray();
            Assert.All(draws, id => Assert.Equal(1, DataManagerLottery.GetDataId(id).type));
            Assert.Contains(shard, draws);
            UDataLotteryConfig row = DataManagerLottery.GetDataId(shard);
            Assert.InRange(DataManagerLottery.GetNumberById(shard), row.minreward, row.maxreward);
            DataManager.addCount(1003, 1);
            Assert.DoesNotContain(shard, Enumerable.Range(0, 300).Select(i => DataManagerLottery.LotteryOnce(1)));
        }

        [Fact]
        public void MountProgressTurnsIntoLevelsAndFillsTheBarAtMax()
        {
            Boot.Fresh();
            UDataMountConfig mount = DataManagerMount.getDataByID(8001);
            // 25 progress must give level 3 with 5 left over. 100 more reaches level 5 with 10,
            // while the mount as a whole is not yet at max.
            mount.addProperty(DataManagerMount.TypeProperty.MountHPProgress, 25);
            Assert.Equal(3, mount.getProperty(DataManagerMount.TypeProperty.MountHPLevel));
            Assert.Equal(5, mount.getProperty(DataManagerMount.TypeProperty.MountHPProgress));
            mount.addProperty(DataManagerMount.TypeProperty.MountHPProgress, 100);
            Assert.Equal(5, mount.getProperty(DataManagerMount.TypeProperty.MountHPLevel));
            Assert.Equal(10, mount.getProperty(DataManagerMount.TypeProperty.MountHPProgress));
            Assert.False(mount.IsMaxLevelMountAll());
        }

        [Fact]
        public void WingStatsSaveAndReadBackAsLevels()
        {
            Boot.Fresh();
            UDataWingsConfig wing = DataManagerWing.getDataByID(9001);
            // Adding 4 attack must read back as attack 14 at level 2.
            wing.addAttack(4);
            Assert.Equal(14, wing.getAttack());
            Assert.Equal(2, wing.getProperty(DataManagerWing.TypeProperty.AttackLevel));
            Assert.Equal(1000, wing.getRole().id);
        }

        [Fact]
        public void PetLinesShowTheirHighestOwnedStage()
        {
            Boot.Fresh();
            UDataPetConfig puppy = DataManagerPetConfig.getDataByID(18001);
            Assert.Equal(18001, puppy.getPetCurrent().id);
            // Owning stage 18003 makes it the line's current pet, with 18004 next; the first stage
            // has no previous one.
            DataManager.addCount(18003, 1);
            Assert.Equal(18003, puppy.getPetCurrent().id);
            Assert.Equal(18004, puppy.getPetNext().id);
            Assert.Equal(18006, DataManagerPetConfig.getDataByID(18004).getPetByEvolution(3).id);
            Assert.Null(puppy.getPetPre());
        }

        [Fact]
        public void DailyTasksFillThreeSlotsOnceTheGuideIsOverAndResetOnANewDay()
        {
            Boot.Fresh();
            DataManagerTask.InitAllTask();
            Assert.Equal(-1, DataManagerTask.GetCurTaskID());
            // This key marks the guide as over, which task set-up waits for; before it is saved
            // there is no current task, shown as -1.
            UPlayerUtils.Save("speak_system_level13004", 1);
            DataManagerTask.InitAllTask();
            // The three slots are saved under LASTTASKID0 to LASTTASKID2 and must hold distinct
            // tasks at levels 1, 2 and 3.
            int[] slots = Enumerable.Range(0, 3).Select(i => UPlayerUtils.GetInt("LASTTASKID" + i, -1)).ToArray();
            Assert.Equal(3, slots.Distinct().Count(id => DataManagerTask.GetDataById(id) != null));
            Assert.Equal(new[] { 1, 2, 3 }, slots.Select(id => DataManager.getLevel(id)));
            // Finishing the first slot's task moves the current task to the second slot.
            DataManagerTask.AddTarget();
            DataManagerTask.AddFinishedTaskCount();
            Assert.Equal(slots[1], DataManagerTask.GetCurTaskID());
            // A saved day of yesterday makes the next set-up a new day, so the finished count and
            // the first slot's count both go back to 0.
            UPlayerUtils.Save("TASKTIME", DateTime.Now.DayOfYear - 1);
            DataManagerTask.InitAllTask();
            Assert.Equal(0, DataManagerTask.GetFinishedTaskCount());
            Assert.Equal(0, DataManager.getCount(slots[0]));
            Assert.NotEqual(-1, DataManagerTask.GetCurTaskID());
        }

        [Fact]
        public void GuideStepsMoveForwardOnlyAndEndWithStepFour()
        {
            Boot.Fresh();
            Assert.Equal(1, DataManagerSpeak.CurGuideStep);
            // Each saved guide key moves the step on, and deleting one later does not move it
            // back. The key for step four ends the guide, after which the step reads 0.
            UPlayerUtils.Save("speak_system_level13001", 1);
            UPlayerUtils.Save("speak_system_level13002", 1);
            Assert.Equal(3, DataManagerSpeak.CurGuideStep);
            UPlayerUtils.DeleteKey("speak_system_level13002");
            Assert.Equal(3, DataManagerSpeak.CurGuideStep);
            UPlayerUtils.Save("speak_system_level13004", 1);
            Assert.True(DataManagerSpeak.IsGuideOver);
            Assert.Equal(0, DataManagerSpeak.CurGuideStep);
        }
    }
}
