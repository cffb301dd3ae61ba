/*
 * Drives the loadout, gun shop, weapon card, booster and lucky-slot screens of the main menu by
 * tapping named objects, then reads saved player prefs, a save file and the widgets to check
 * balances, unlock flags, upgrade levels and equipped slots. Each test starts from Menu with
 * chosen coins and cash. Each tap string reads as an object, then a component method, then its
 * arguments. The weapon card test restarts the host on the same save folder to show that the cards
 * reload from their JSON files. Spin fixes the reel stops, so every lucky-slot prize is reached on
 * purpose rather than by chance.
 */
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The gun shop and loadout, the weapon cards, the booster shop and slots, and the lucky slots.
    /// </summary>
    public class MenuShopTests : Play
    {
        /// <summary>
        /// Reopens the gun shop for slot 2; it is used after CloseGunShop, which closes the shop by
        /// deactivating its object.
        /// </summary>
        private const string OpenGunSlot2 = "tap GunSlot2 GunSlotItem.GunSlotOnClick";
        private const string CloseGunShop = "tap GunShop GameObject.SetActive false";

        [Fact]
        public void GunShopUnlocksUpgradesToTheMaximumEquipsAndUnequips()
        {
            Menu(coins: 1000, cash: 60);
            Do("tap MenuUI MenuUI.ShowScreen 2", "wait 0.1", OpenGunSlot2);
            Assert.False(Shown("Glock18"));

            // The two unlocks together take 300 coins and 50 cash: 1000 coins fall to 700, and 60
            // cash falls to 10.
            Do("tap GunShop GunDataManager.Unlock SMG", "tap GunShop GunDataManager.Unlock M3Gold");
            Assert.Equal(1, Pref("GUN_SMG_UNLOCKED"));
            // The M3Gold unlock is saved under a key that has a space in the gun's name.
            Assert.Equal(1, Pref("GUN_M3 Gold_UNLOCKED"));
            Assert.Equal(700, Pref("PlayerCoins"));
            Assert.Equal(10, Pref("PlayerCash"));

            Do("tap SMG WeaponItem.UpgradeWeaponButtonClick");
            // The first SMG upgrade costs 100 coins.
            Assert.Equal("100", Text("upgradePanelCostAmount"));
            Do("tap GunShop GunDataManager.UpgradeGun", "tap GunShop GunDataManager.UpgradeGun", "tap GunShop GunDataManager.UpgradeGun");
            // Three upgrades cost 450 in all, taking 700 coins down to 250; the gun ends at damage
            // 40, clip 120, level 3 and marked as maxed.
            Assert.Equal(250, Pref("PlayerCoins"));
            Assert.Equal(new[] { 40, 120, 3, 1 }, new[] { "DAMAGE", "CLIP", "UPGRADE_LEVEL", "MAXED" }.Select(k => Pref("GUN_SMG_" + k)));
            Assert.True(Get<WeaponItem>("SMG").maxButton.activeSelf);
            Assert.False(Shown("upgradeButton"));

            Do("tap SMG WeaponItem.SelectWeaponOnClick");
            Assert.Equal("SMG", PlayerPrefs.GetString("GUN_SLOT2_ACTIVE_GUN_NAME"));
            // WEAPON_SLOT_2 holds 1 while the SMG is equipped and -1 after it is removed.
            Assert.Equal(1, Pref("WEAPON_SLOT_2"));
            var slot = Get<GunSlotItem>("GunSlot2");
            Assert.True(slot.gunSlot.activeSelf);
            Assert.Equal("SMG", slot.gunSlotImage.sprite.name);
            // A maxed gun fills every star on its slot.
            Assert.All(slot.gunSlotStars, s => Assert.Equal("StarFull", s.sprite.name));

            // The shop is closed and reopened for slot 2 before deselecting, as a player would do.
            Do(CloseGunShop, OpenGunSlot2, "tap SMG WeaponItem.DeselectWeaponOnClick");
            Assert.Equal(string.Empty, PlayerPrefs.GetString("GUN_SLOT2_ACTIVE_GUN_NAME"));
            Assert.Equal(-1, Pref("WEAPON_SLOT_2"));
            // Deselecting empties the slot's gun name and writes 0 to the gun's IS_ACTIVE pref.
            Assert.Equal(0, Pref("GUN_SMG_IS_ACTIVE"));
            Assert.False(slot.gunSlot.activeSelf);
        }

        [Fact]
        public void AGunAtItsMaximumOffersNoFurtherUpgrade()
        {
            Menu(coins: 2000);
            Do("tap MenuUI MenuUI.ShowScreen 2", "wait 0.1", OpenGunSlot2, "tap GunShop GunDataManager.Unlock SMG", "tap SMG WeaponItem.UpgradeWeaponButtonClick",
                "tap GunShop GunDataManager.UpgradeGun", "tap GunShop GunDataManager.UpgradeGun", "tap GunShop GunDataManager.UpgradeGun",
                "tap UpgradePanel GameObject.SetActive false", "tap SMG WeaponItem.UpgradeWeaponButtonClick");
            // Reopening the panel for a maxed gun still shows the panel, but hides the upgrade
            // button and both increase amounts.
            Assert.True(Shown("UpgradePanel"));
            Assert.False(Shown("upgradeButton"));
            Assert.False(Shown("upgradePanelDamageIncreaseAmount") || Shown("upgradePanelClipIncreaseAmount"));
        }

        [Fact]
        public void TheLastEquippedGunCannotBeUnequipped()
        {
            Menu();
            // Glock18 is the only gun equipped, so deselecting it must leave slot 1 showing and
            // the gun active, and must write no IS_ACTIVE pref.
            Do("tap MenuUI MenuUI.ShowScreen 2", "wait 0.1", "tap GunSlot1 GunSlotItem.GunSlotOnClick", "tap Glock18 WeaponItem.DeselectWeaponOnClick");
            Assert.True(Get<GunSlotItem>("GunSlot1").gunSlot.activeSelf);
            Assert.True(Get<WeaponItem>("Glock18").isActive);
            Assert.False(PlayerPrefs.HasKey("GUN_Glock18_IS_ACTIVE"));
        }

        [Fact]
        public void GunsAndBoostersWithoutEnoughFundsOrStockOpenTheirScreens()
        {
            // 90 coins and 5 cash are too little for every purchase tried below.
            Menu(coins: 90, cash: 5);
            Do("tap MenuUI MenuUI.ShowScreen 2", "wait 0.1", "tap GunSlot1 GunSlotItem.GunSlotOnClick", "tap GunShop GunDataManager.Unlock SMG");
            Assert.True(Shown("NotEnoughCoinsScreen"));
            Assert.False(Shown("LoadoutScreen"));
            // ShowScreen 2 is tapped again before each attempt to bring back the loadout screen
            // that the not-enough screen replaced.
            Do("tap MenuUI MenuUI.ShowScreen 2", "tap GunShop GunDataManager.Unlock M3Gold");
            Assert.True(Shown("NotEnoughCoinsScreen"));
            Do("tap MenuUI MenuUI.ShowScreen 2", "tap Glock18 WeaponItem.UpgradeWeaponButtonClick", "tap GunShop GunDataManager.UpgradeGun");
            Assert.True(Shown("NotEnoughCoinsScreen"));
            Assert.False(PlayerPrefs.HasKey("GUN_SMG_UNLOCKED") || PlayerPrefs.HasKey("GUN_M3 Gold_UNLOCKED") || PlayerPrefs.HasKey("GUN_Glock18_DAMAGE"));

            Do("tap MenuUI MenuUI.ShowScreen 2", "tap LoadoutTabs WeaponBoosterBackupButtonManager.SelectPanel 1",
                "tap BoosterSlot1 BoosterSlotItem.BoosterSlotOnClick", "tap MedKit BoosterItem.BuyBoosterItemOnClick");
            // Booster buys that cannot be paid open NotEnoughFundsScreen rather than the coins
            // screen used for guns.
            Assert.True(Shown("NotEnoughFundsScreen"));
            Do("tap MenuUI MenuUI.ShowScreen 2", "tap IronSuit BoosterItem.BuyBoosterItemOnClick");
            Assert.True(Shown("NotEnoughFundsScreen"));
            Do("tap MenuUI MenuUI.ShowScreen 2", "tap MedKit BoosterItem.SelectBoosterItemOnClick");
            // Selecting a booster the player does not own opens NoBoosterScreen and leaves slot 0
            // empty at -1.
            Assert.True(Shown("NoBoosterScreen"));
            Assert.Equal(-1, Configurations.Instance.equipBoosters[0].boosterID);
            // No failed attempt changes either balance.
            Assert.Equal(90, Pref("PlayerCoins"));
            Assert.Equal(5, Pref("PlayerCash"));
        }

        [Fact]
        public void WeaponCardUnlocksAndUpgradesWithCoinsOrCashAndIsLoadedFromItsFile()
        {
            Menu(coins: 1000, cash: 100);
            // The cards' unlocks and upgrades take 450 coins and 75 cash in all: 1000 falls to
            // 550, and 100 falls to 25.
            Do("tap MenuUI MenuUI.ShowScreen 6", "wait 0.1", "tap CardSMG Weapon.UnlockWeaponWithCoins CardSMGLock", "tap CardSMG Weapon.UpgradeWithCoins",
                "tap CardM3Gold Weapon.UnlockWeapon CardM3GoldLock", "tap CardM3Gold Weapon.UpgradeWithCash");
            Assert.Equal(550, Pref("PlayerCoins"));
            Assert.Equal(25, Pref("PlayerCash"));
            Assert.False(Shown("CardSMGLock") || Shown("CardM3GoldLock"));
            // The card's state is written as JSON into SaveFolder, and this is what Restart
            // reloads.
            Assert.Contains("\"unlocked\":true", File.ReadAllText(Path.Combine(SaveFolder, "CardSMG.json")));

            Restart();
            Do("tap MenuUI MenuUI.ShowScreen 6", "wait 0.1");
            var card = Get<Weapon>("CardSMG");
            Assert.True(card.unlocked);
            // After one upgrade, the SMG card's damage is 15 plus a third of 25, about 23.333,
            // compared to three places; its clip is 60, its next cost 225 and its level 1.
            Assert.Equal(15 + 25 / 3f, card.damage, 3);
            Assert.Equal(new[] { 60, 225, 1 }, new[] { card.clip, card.upgradeCost, card.upgradeLevel });
            Assert.False(Shown("CardSMGLock"));
            Assert.Equal(70, Get<Weapon>("CardM3Gold").damage);
            // The AWP card was never touched and stays locked.
            Assert.True(Shown("CardAWPLock"));
        }

        [Fact]
        public void BoosterShopBuysUpToTheMaximumEquipsAndUnequips()
        {
            Menu(coins: 1000, cash: 10);
            Do("tap MenuUI MenuUI.ShowScreen 2", "wait 0.1", "tap LoadoutTabs WeaponBoosterBackupButtonManager.SelectPanel 1",
                "tap BoosterSlot1 BoosterSlotItem.BoosterSlotOnClick", "tap IntHat BoosterItem.BuyBoosterItemOnClick");
            // IntHat cost all 10 cash.
            Assert.Equal(0, Pref("PlayerCash"));
            Assert.Equal(1, Pref("BOOSTER_IntHat_AMOUNT"));

            var medKit = Get<BoosterItem>("MedKit");
            // The buy button must be showing before each of five buys; the five MedKits cost 750
            // coins, taking 1000 down to 250.
            for (int i = 0; i < 5; i++)
            {
                Assert.True(medKit.buyButton.activeSelf);
                Do("tap MedKit BoosterItem.BuyBoosterItemOnClick");
            }
            Assert.Equal(250, Pref("PlayerCoins"));
            Assert.Equal(5, Pref("BOOSTER_MedKit_AMOUNT"));
            // After the fifth buy, the buy button gives way to the max button, so five is the cap.
            Assert.False(medKit.buyButton.activeSelf);
            Assert.True(medKit.maxButton.activeSelf);

            Do("tap MedKit BoosterItem.SelectBoosterItemOnClick");
            // MedKit goes into booster slot 0 under ID 3, and the slot shows the 5 owned.
            Assert.Equal(3, Configurations.Instance.equipBoosters[0].boosterID);
            Assert.Equal("MedKit", Configurations.Instance.equipBoosters[0].boosterName);
            var slot = Get<BoosterSlotItem>("BoosterSlot1");
            Assert.True(slot.boosterSlot.activeSelf);
            Assert.Equal("5", slot.amountTXT.text);

            Do("tap BoosterShop GameObject.SetActive false", "tap BoosterSlot2 BoosterSlotItem.BoosterSlotOnClick");
            // Opening slot 2 hides MedKit, which is already equipped in slot 1.
            Assert.False(Shown("MedKit"));
            Do("tap BoosterShop GameObject.SetActive false", "tap BoosterSlot1 BoosterSlotItem.BoosterSlotOnClick", "tap MedKit BoosterItem.DeSelectBooster");
            // Deselecting frees the slot to -1 and clears both the slot image and the item's
            // selected mark.
            Assert.Equal(-1, Configurations.Instance.equipBoosters[0].boosterID);
            Assert.False(slot.boosterSlot.activeSelf);
            Assert.False(medKit.selectedImage.activeSelf);
        }

        [Fact]
        public void BoosterSlotPanelPutsAnOwnedBoosterOnASlotAndClearsIt()
        {
            // The player owns two MedKits and one Swat, and no AmmoPack, before the menu opens.
            PlayerPrefs.SetInt("BOOSTER_MedKit_AMOUNT", 2);
            PlayerPrefs.SetInt("BOOSTER_Swat_AMOUNT", 1);
            Menu();
            Do("tap MenuUI MenuUI.ShowScreen 7", "wait 0.1", "tap BoosterSlotsPanel BoosterManager.BoosterSelectSlotFirst", "tap MenuUI MenuUI.ShowPanel 0", "wait 0.1");
            Assert.True(Shown("MedKitIcon") && Shown("SwatIcon"));
            // Only owned boosters show an icon in the picker.
            Assert.False(Shown("AmmoPackIcon"));

            // Setting AmmoPack after MedKit does not replace it on slot 1, because no AmmoPack is
            // owned; Back saves the slot as MedKit's ID 3.
            Do("tap BoosterPicker Boosters.SetMedKitBooster Slot1MedKit", "tap BoosterPicker Boosters.SetAmmoPackBooster Slot1AmmoPack",
                "tap BoosterSlotsPanel BoosterManager.Back");
            Assert.Equal(3, Pref("BoosterSlot1"));
            Assert.True(Shown("Slot1MedKit"));
            Assert.False(Shown("Slot1AmmoPack"));

            Do("tap BoosterSlotsPanel BoosterManager.BoosterSelectSlotSecond", "tap MenuUI MenuUI.ShowPanel 9", "tap MenuUI MenuUI.ShowPanel 0");
            // With MedKit on slot 1, the picker for slot 2 hides MedKit's icon.
            Assert.False(Shown("MedKitIcon"));
            Do("tap BoosterPicker Boosters.SetSwatBooster Slot2Swat", "tap BoosterSlotsPanel BoosterManager.Back");
            // Swat is saved to slot 2 under ID 9.
            Assert.Equal(9, Pref("BoosterSlot2"));
            Assert.True(Shown("Slot2Swat"));

            Do("tap BoosterSlotsPanel BoosterManager.BoosterSelectSlotFirst", "tap MenuUI MenuUI.ShowPanel 9", "tap MenuUI MenuUI.ShowPanel 0",
                "tap BoosterPicker Boosters.DeselectBooster Slot1MedKit", "tap BoosterSlotsPanel BoosterManager.Back");
            // Clearing slot 1 writes -1 and leaves slot 2 unchanged.
            Assert.Equal(-1, Pref("BoosterSlot1"));
            Assert.False(Shown("Slot1MedKit"));
            Assert.Equal(9, Pref("BoosterSlot2"));
            Do("tap BoosterSlotsPanel BoosterManager.BoosterSelectSlotSecond", "tap MenuUI MenuUI.ShowPanel 9", "tap MenuUI MenuUI.ShowPanel 0");
            // Once MedKit is freed, the picker for slot 2 offers it again.
            Assert.True(Shown("MedKitIcon"));
        }

        [Fact]
        public void LuckySlotsSpendAFreeSpinOrCashAndPayEveryPrize()
        {
            // The player has one free spin and 4 cash.
            PlayerPrefs.SetInt("FreeSpins", 1);
            Menu(cash: 4);
            Do("tap MenuUI MenuUI.ShowScreen 4", "wait 0.1");

            // Stops at 48 and -48 win nothing, and the free spin is used before cash.
            Spin(48, -48);
            Assert.Equal(0, Pref("FreeSpins"));
            Assert.True(Shown("NoWinDialog"));
            Assert.False(Shown("WinDialog"));

            // Every stop at -310 wins a free spin; this spin costs 1 cash because no free spin was
            // left, so 4 becomes 3.
            Spin(-310, -310);
            Assert.Equal(3, Pref("PlayerCash"));
            Assert.Equal(1, Pref("FreeSpins"));
            Assert.True(Shown("WinDialog") && Shown("FreeSpinWon"));

            // Every stop at 48 wins a booster named by the prize text, and this spin uses the free
            // spin just won.
            string booster = Spin(48, 48);
            Assert.Equal(0, Pref("FreeSpins"));
            Assert.Equal(1, Pref("BOOSTER_" + booster + "_AMOUNT"));
            Assert.False(Shown("FreeSpinWon"));

            // Every stop at -48 wins cash of 5, 10, 20 or 50; the spin costs 1 cash, so the
            // balance is 2 plus the prize.
            int cash = int.Parse(Spin(-48, -48));
            Assert.Equal(2 + cash, Pref("PlayerCash"));
            Assert.Contains(cash, new[] { 5, 10, 20, 50 });
            Assert.Equal("Cash" + cash, Get<UnityEngine.UI.Image>("PrizeImage").sprite.name);

            // Every stop at -133 wins 100, 250 or 500 coins; the coins equal the prize, so the
            // player held none before.
            int gold = int.Parse(Spin(-133, -133));
            Assert.Equal(gold, Pref("PlayerCoins"));
            Assert.Contains(gold, new[] { 100, 250, 500 });
            Assert.Equal("Gold" + gold, Get<UnityEngine.UI.Image>("PrizeImage").sprite.name);

            // Every stop at -220 unlocks the gun named by the prize text; the gold spin and this
            // spin each cost 1 cash, so cash falls from 2 plus the prize back to the prize.
            string gun = Spin(-220, -220);
            Assert.Equal(1, Pref("GUN_" + gun + "_UNLOCKED"));
            Assert.Equal(gun, Get<UnityEngine.UI.Image>("PrizeImage").sprite.name);
            Assert.Equal(cash, Pref("PlayerCash"));
        }

        [Fact]
        public void ASpinNeedsAFreeSpinOrCashAndIgnoresPressesWhileTheReelsRun()
        {
            Menu(cash: 2);
            // The press at 1 s, while the reels still turn, is ignored, so only 1 of the 2 cash is
            // taken.
            Do("tap MenuUI MenuUI.ShowScreen 4", "wait 0.1", "tap LuckySlots LuckySlots.Spin", "wait 1", "tap LuckySlots LuckySlots.Spin");
            Assert.Equal(1, Pref("PlayerCash"));
            Assert.True(Get<LuckySlots>("LuckySlots").spinning);

            // The press at 7 s starts a second spin with the last cash; the press at 13.1 s finds
            // no cash and no free spin, so nothing starts.
            Do("wait 6", "tap LuckySlots LuckySlots.Spin", "wait 6.1", "tap LuckySlots LuckySlots.Spin", "wait 0.5");
            Assert.False(Get<LuckySlots>("LuckySlots").spinning);
            Assert.Equal(0, Pref("PlayerCash"));
            Assert.Equal(0, Pref("FreeSpins"));
        }

        /// <summary>
        /// Spins with every stop of reel 1 at first and of reels 2 and 3 at rest; returns the prize
        /// text.
        /// </summary>
        private string Spin(int first, int rest)
        {
            var slots = Get<LuckySlots>("LuckySlots");
            slots.randomPosition = new[] { first };
            slots.randomPosition2 = new[] { rest };
            // Waiting 6.1 s lets the reels stop, so amountText holds this spin's prize.
            Do("tap LuckySlots LuckySlots.Spin", "wait 6.1");
            return slots.amountText.text;
        }

        private void Restart()
        {
            // Quits and resets the host on the same SaveFolder so the saved card files remain,
            // silences the log, registers the scenes again, starts scene 0, then waits one second
            // before the taps.
            Host.Quit();
            Host.Reset(SaveFolder);
            Host.Log = TextWriter.Null;
            Scenes.Register();
            Host.Start(0);
            Do("wait 1");
        }
    }
}
