/*
 * Covers the main menu: balances and counters read from player prefs, switching screens, panels
 * and tabs, unlocking levels and worlds and deploying into a scene, the melee choice, the backup
 * friend's real-time cooldown, and the store's purchase path. Each test seeds prefs, enters the
 * menu with Menu, taps named objects and methods, then checks prefs, texts and which objects are
 * shown. Selected and Packs read the melee selection marks and the six store pack items.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main menu, the worlds and levels, the melee choice, the backup friend and the store.
    /// </summary>
    public class MenuTests : Play
    {
        [Fact]
        public void MainMenuShowsTheBalancesAndOpensScreensPanelsAndTabs()
        {
            PlayerPrefs.SetInt("PlayerLevel", 3);
            PlayerPrefs.SetInt("PlayerExp", 7);
            PlayerPrefs.SetInt("ToNextLevel", 20);
            PlayerPrefs.SetInt("TotalStars", 5);
            PlayerPrefs.SetInt("FreeSpins", 2);
            PlayerPrefs.SetInt("PlayerKills", 42);
            Menu(coins: 120, cash: 9);

            // TotalStars appears as 5 over a total of 27, and the kill count is read through
            // KillsText's amountText.
            Assert.Equal(new[] { "120", "9", "5 / 27", "3", "7", "2", "42" }, new[] { Text("playerCoinText"), Text("playerCashText"),
                Text("starsCollectedText"), Text("playerLevel"), Text("playerExp"), Text("freeSpins"), Get<TextUI>("KillsText").amountText.text });
            // The exp bar uses PlayerExp as its value and ToNextLevel as its maximum.
            Assert.Equal(7, Get<UnityEngine.UI.Slider>("playerExpBar").value);
            Assert.Equal(20, Get<UnityEngine.UI.Slider>("playerExpBar").maxValue);
            Assert.True(Shown("freeSpinsGameObject"));
            var suggestion = Get<Suggestion>("BoosterSuggestion");
            // Whichever suggestions are picked, both images must come from the suggestion's item
            // list.
            Assert.Contains(suggestion.image1.sprite, suggestion.items);
            Assert.Contains(suggestion.image2.sprite, suggestion.items);

            // Prefs changed while the menu is open show within 0.1 s, so the texts and the
            // free-spin marker keep reading prefs after start.
            PlayerPrefs.SetInt("PlayerCoins", 80);
            PlayerPrefs.SetInt("FreeSpins", 0);
            Do("wait 0.1");
            Assert.Equal("80", Text("playerCoinText"));
            Assert.False(Shown("freeSpinsGameObject"));

            Do("wait 1.5");
            Transform zombie = Find("HomeZombie(Clone)").transform;
            float x = zombie.position.x;
            Do("wait 4");
            // A home-screen zombie appears and walks right.
            Assert.True(zombie.position.x > x);

            Do("tap MenuUI MenuUI.ShowScreen 2", "wait 0.1", "tap LoadoutTabs WeaponBoosterBackupButtonManager.SelectPanel 1");
            Assert.False(Shown("HomeScreen"));
            Assert.True(Shown("BoostersTab") && Shown("BoostersTabButton"));
            Assert.False(Shown("WeaponsTab") || Shown("WeaponsTabButton"));

            Do("tap MenuUI MenuUI.ShowScreen 4", "tap MenuUI MenuUI.ShowPanel 1");
            Assert.True(Shown("SlotsScreen") && Shown("PrizeList"));
            Assert.False(Shown("LoadoutScreen"));

            Do("tap MenuUI MenuUI.CloseAllPopUpsAndScreens");
            Assert.False(Shown("SlotsScreen") || Shown("PrizeList"));
        }

        [Fact]
        public void LevelsShowDetailsAndStarsUnlockALevelAndAWorldAndDeploy()
        {
            // Mission 1 of world 0, level 0 is stored as done, which fills the second of
            // Level1-1's three stars.
            PlayerPrefs.SetInt("WORLD_0LEVEL_0MISSION_1", 1);
            Menu(cash: 700);
            Do("tap MenuUI MenuUI.ShowScreen 1", "wait 1");
            Assert.Equal(new[] { "StarEmpty", "StarFull", "StarEmpty" }, Get<LevelItem>("Level1-1").stars.Select(s => s.sprite.name));
            Assert.Equal(new[] { "StarEmpty", "StarFull", "StarEmpty" }, Get<LevelManager>("LevelManager").levelStars.Select(s => s.sprite.name));
            Assert.Equal("Kill 10 zombies", Text("LevelMission1"));
            Assert.True(Shown("deployBtn"));

            Do("tap Level1-2 LevelItem.OnClickLevel");
            // Level 1-2 costs 50 cash, which takes 700 down to 650 when it is unlocked.
            Assert.Equal("50", Text("levelCostText"));
            Assert.Equal("Collect 3 blue tickets", Text("LevelMission1"));
            Assert.True(Shown("unlockBtn"));
            Assert.False(Shown("deployBtn"));

            Do("tap LevelManager LevelManager.UnlockLevel");
            Assert.Equal(650, Pref("PlayerCash"));
            Assert.Equal(1, Pref("WORLD_0LEVEL_1UNLOCKED"));
            Assert.True(Shown("deployBtn"));

            Do("tap WorldPages WeaponBoosterBackupButtonManager.SelectPanel 1");
            var locked = Get<WorldLockedInfoPanelUI>("LockedWorld");
            // The second world page shows Suburbs, costing 500 cash and 6 stars.
            Assert.Equal(new[] { "Suburbs", "500", "6" }, new[] { Text("worldTitleText"), locked.cashAmountText.text, locked.starsAmountText.text });
            Assert.True(Shown("World2") && Shown("LockedWorld") && Shown("worldCostText"));
            Assert.False(Shown("World1") || Shown("infoPanel") || Shown("unlockBtn") || Shown("levelCostText"));

            Do("tap LevelManager LevelManager.UnlockWorld");
            // Unlocking the world takes 650 cash down to 150 and swaps the lock panel for the
            // level info and deploy button.
            Assert.Equal(150, Pref("PlayerCash"));
            Assert.Equal(1, Pref("WORLDUNLOCKED_1"));
            Assert.True(Shown("infoPanel") && Shown("deployBtn"));
            Assert.False(Shown("LockedWorld") || Shown("worldCostText") || Shown("worldStarText"));

            Do("tap WorldPages WeaponBoosterBackupButtonManager.SelectPanel 0", "tap Level1-2 LevelItem.OnClickLevel",
                "tap LevelManager LevelManager.PlayGame");
            Assert.True(Shown("LoadingPanel"));
            Do("wait 0.5");
            Assert.Equal("World", SceneManager.GetActiveScene().name);
            // Deploying Level1-2 loads World with zero-based IDs, world 0 and level 1.
            Assert.Equal(0, LevelManager.worldId);
            Assert.Equal(1, LevelManager.levelId);
        }

        [Fact]
        public void ALevelOutsideTheStreetWorldsDeploysIntoTheChopperScene()
        {
            PlayerPrefs.SetInt("WORLDUNLOCKED_2", 1);
            Menu();
            Do("tap MenuUI MenuUI.ShowScreen 1", "wait 1", "tap WorldPages WeaponBoosterBackupButtonManager.SelectPanel 2",
                "tap LevelManager LevelManager.PlayGame", "wait 0.5");
            // Deploying from the third world page loads the Chopper scene instead of World.
            Assert.Equal("Chopper", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void LevelAndWorldUnlocksWithoutEnoughCashOpenTheNotEnoughCashScreen()
        {
            // 40 cash is below both the 50 level cost and the 500 world cost.
            Menu(cash: 40);
            Do("tap MenuUI MenuUI.ShowScreen 1", "wait 1", "tap Level1-2 LevelItem.OnClickLevel", "tap LevelManager LevelManager.UnlockLevel");
            Assert.True(Shown("NotEnoughCashScreen"));
            Assert.False(PlayerPrefs.HasKey("WORLD_0LEVEL_1UNLOCKED"));

            Do("tap NotEnoughCashScreen GameObject.SetActive false", "tap WorldPages WeaponBoosterBackupButtonManager.SelectPanel 1",
                "tap LevelManager LevelManager.UnlockWorld");
            Assert.True(Shown("NotEnoughCashScreen") && Shown("LockedWorld"));
            Assert.False(PlayerPrefs.HasKey("WORLDUNLOCKED_1"));
            // Neither failed unlock saves a flag or takes any cash.
            Assert.Equal(40, Pref("PlayerCash"));
        }

        [Fact]
        public void MeleeChoiceIsSavedAndShownWhenTheScreenOpensAgain()
        {
            Menu();
            Do("tap MenuUI MenuUI.ShowScreen 5");
            // Bat is selected when no choice has been saved.
            Assert.True(Selected("Bat"));

            Do("tap Hammer MeleWeaponItem.SelectMeleWeapon");
            // Hammer's choice is saved as 1.
            Assert.Equal(1, Pref("SELECTED_MELE_WEAPON"));
            Assert.True(Selected("Hammer"));
            Assert.False(Selected("Bat") || Selected("Knife"));

            // Leaving the screen and opening it again reads the saved choice back.
            Do("tap MenuUI MenuUI.ShowScreen 0", "tap MenuUI MenuUI.ShowScreen 5");
            Assert.True(Selected("Hammer"));
            Assert.False(Selected("Bat"));
        }

        [Fact]
        public void BackupFriendCoolsDownInRealTimeIsSpedUpWithCashChosenAndRemoved()
        {
            // Ninja's cooldown start is stored as DateTime.ToBinary text from 100 s ago, so 3490
            // to 3500 s remain, about 58.2 minutes, shown as 58m.
            PlayerPrefs.SetString("NinjaCooldownTime", DateTime.Now.AddSeconds(-100).ToBinary().ToString());
            Menu(cash: 12);
            Do("tap MenuUI MenuUI.ShowScreen 2", "wait 0.1", "tap LoadoutTabs WeaponBoosterBackupButtonManager.SelectPanel 2", "wait 0.1");
            var ninja = Get<Friend>("Ninja");
            Assert.InRange(ninja.remainingCooldownTime, 3490, 3500);
            Assert.Equal("58m", ninja.cooldownTimeDisplayTextMins.text);
            Assert.True(ninja.cooldownEffectImage.activeSelf && ninja.speedupButton.activeSelf);
            Assert.False(Get<Friend>("Rock").cooldownEffectImage.activeSelf);
            // The select button stays hidden while Ninja cools down, even after Rock is chosen.
            Assert.False(ninja.selectButton.activeSelf);
            Do("tap Rock Friend.SelectFriend");
            Assert.False(ninja.selectButton.activeSelf);
            float left = ninja.remainingCooldownTime;
            Do("wait 2");
            // The cooldown runs in real time, two seconds off within 0.1.
            Assert.InRange(ninja.remainingCooldownTime, left - 2.1f, left - 1.9f);

            Do("tap Ninja Friend.SpeedUP");
            // Speeding up takes 10 of the 12 cash, saves NinjaSpeedup as 1 and ends the cooldown
            // display.
            Assert.Equal(2, Pref("PlayerCash"));
            Assert.Equal(1, Pref("NinjaSpeedup"));
            Assert.False(ninja.cooldownEffectImage.activeSelf || ninja.speedupButton.activeSelf);

            Do("tap Ninja Friend.SelectFriend", "wait 0.1");
            Assert.Equal("Ninja", PlayerPrefs.GetString("FriendSlot"));
            Assert.True(ninja.selectedButton.activeSelf);
            // Choosing Ninja removes Rock's selected mark.
            Assert.False(ninja.selectButton.activeSelf || Get<Friend>("Rock").selectedButton.activeSelf);

            // Switching tabs away and back rebuilds the backup panel from the saved FriendSlot.
            Do("tap LoadoutTabs WeaponBoosterBackupButtonManager.SelectPanel 0", "tap LoadoutTabs WeaponBoosterBackupButtonManager.SelectPanel 2");
            var backup = Get<BackupManager>("Backup");
            Assert.True(backup.friendCharacterImage.gameObject.activeSelf);
            Assert.Equal("Ninja", backup.friendCharacterImage.sprite.name);

            Do("tap Backup BackupManager.RemoveFriend");
            Assert.Equal(string.Empty, PlayerPrefs.GetString("FriendSlot"));
            Assert.False(backup.friendCharacterImage.gameObject.activeSelf);
        }

        [Fact]
        public void StoreListsThePacksAndCreditsOnlyAPaidPurchase()
        {
            Menu(coins: 10, cash: 1);
            Do("tap MenuUI MenuUI.ShowScreen 3", "wait 0.1");
            // Packs 1 to 3 hold coins and packs 4 to 6 hold cash; pack 2 is priced at $2.99.
            Assert.Equal(new[] { "500", "1500", "5000", "50", "150", "500" }, Packs().Select(p => p.quantityText.text));
            Assert.Equal("$2.99", Packs()[1].priceText.text);

            // While the store does not answer as paid, purchases credit nothing.
            Do("tap Store IAPManager.BuyCoins 1", "tap Store IAPManager.BuyCoins 3");
            Assert.Equal(10, Pref("PlayerCoins"));
            Assert.Equal(1, Pref("PlayerCash"));

            Store.InAppStore.AnswerPaid(true);
            // Once paid, BuyCoins 1 adds 1500 coins (10 becomes 1510) and BuyCoins 3 adds 50 cash
            // (1 becomes 51), so the index counts from zero through the pack list above.
            Do("tap Store IAPManager.BuyCoins 1", "tap Store IAPManager.BuyCoins 3");
            Assert.Equal(1510, Pref("PlayerCoins"));
            Assert.Equal(51, Pref("PlayerCash"));
        }

        private static bool Selected(string melee)
        {
            // A melee item counts as selected when its selectedImage is active.
            return Get<MeleWeaponItem>(melee).selectedImage.activeSelf;
        }

        private static InAppItem[] Packs()
        {
            // Collects Pack1 to Pack6 in order, so array index 0 is Pack1.
            return Enumerable.Range(1, 6).Select(i => Get<InAppItem>("Pack" + i)).ToArray();
        }
    }
}
