/*
 * Builds the main menu scene as a tree of game objects, filling each component's fields as a scene
 * file would. Thirteen screens are made as scene roots with only the home screen active, and each
 * later section hangs its objects under a screen picked by its index in that array. Booster names
 * from the configuration are reused in one order for suggestions, shop items, slot prizes and the
 * booster panel, so position i means the same booster everywhere.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The main menu: balances, screens, levels, shops, loadout, friends, slots and store.
    /// </summary>
    public static partial class Scenes
    {
        private static void Menu()
        {
            Configurations config = Configurations.Instance;
            // Booster names are read once, in configuration order, and that order fixes the tag or
            // index each booster gets in every list built below.
            string[] boosters = config.boosterData.Select(b => b.name).ToArray();

            var audio = Make<AudioManager>("AudioManager", tag: "AudioManager");
            // One Sound per entry of SoundNames, each with a clip of the same name, so a sound's
            // name and its clip's name always match.
            audio.sounds = SoundNames.Select(n => new Sound { name = n, clip = new AudioClip(n) }).ToArray();
            audio.musicSource = Make<AudioSource>("Music", audio.gameObject);
            audio.bgScore = new AudioClip("BgScore");

            var menu = Make<MenuUI>("MenuUI", tag: "MenuManager");
            menu.loadingScreenPanel = Obj("LoadingPanel", menu.gameObject, false);
            string[] screenNames =
            {
                "HomeScreen", "LevelsScreen", "LoadoutScreen", "StoreScreen", "SlotsScreen", "MeleeScreen", "ArmoryScreen",
                "BoosterPanelScreen", "SettingsScreen", "NotEnoughFundsScreen", "NotEnoughCoinsScreen", "NoBoosterScreen",
                "NotEnoughCashScreen"
            };
            // Each screen is a scene root, and i == 0 makes HomeScreen the only one active at
            // start. Code below reaches screens by index, so reordering screenNames moves whole
            // sections onto other screens.
            menu.screens = screenNames.Select((n, i) => Obj(n, null, i == 0)).ToArray();

            // Home
            GameObject home = menu.screens[0];
            var boosterSuggestion = Make<Suggestion>("BoosterSuggestion", home);
            boosterSuggestion.suggestType = Suggestion.SuggestionType.Boosters;
            boosterSuggestion.items = Sprites(boosters);
            Make<Suggestion>("WeaponSuggestion", home).suggestType = Suggestion.SuggestionType.Weapons;
            var zombies = Make<HomeScreenZombieSpawner>("HomeZombies", home);
            // Spawn bounds are x from -8 to 8 and y from -4 to -2.
            zombies.minXPos = -8;
            zombies.maxXPos = 8;
            zombies.minYPos = -4;
            zombies.maxYPos = -2;
            // The zombie template gets no tag and carries its own AudioSource, which is handed to
            // its HomeScreenZombie component.
            zombies.homeScreenZombiePrefab = Prefab("HomeZombie", null, z => Add<HomeScreenZombie>(z).audioSource = Add<AudioSource>(z));
            Make<TextUI>("KillsText", home).key = "PlayerKills";
            Make<TextUI>("DeathsText", home).key = "PlayerDeath";

            // Worlds and levels: one page per world, shown one at a time
            var levels = Make<LevelManager>("LevelManager", menu.screens[1]);
            levels.menuUI = menu;
            levels.starSp = Stars();
            levels.levelStars = Many<Image>("LevelStar", 3, levels.gameObject);
            levels.levelMissions = Many<Text>("LevelMission", 3, levels.gameObject);
            levels.loadingScreenPanel = Obj("LevelLoadingPanel", levels.gameObject, false);
            levels.infoPanel = Obj("infoPanel", levels.gameObject);
            levels.unlockBtn = Obj("unlockBtn", levels.infoPanel);
            levels.deployBtn = Obj("deployBtn", levels.infoPanel);
            levels.levelCostText = Make<Text>("levelCostText", levels.infoPanel);
            levels.lockWorldUI = Obj("LockedWorld", levels.gameObject, false);
            var lockedWorld = Add<WorldLockedInfoPanelUI>(levels.lockWorldUI);
            // Chained assignment: the level manager and the locked-world panel hold the same Text
            // object, so text set through either shows in one place.
            levels.worldCostText = lockedWorld.cashAmountText = Make<Text>("worldCostText", levels.lockWorldUI);
            levels.worldStarText = lockedWorld.starsAmountText = Make<Text>("worldStarText", levels.lockWorldUI);
            var pages = Make<WeaponBoosterBackupButtonManager>("WorldPages", levels.gameObject);
            // Both arrays are sized from the world count and filled side by side, so worlds[w] and
            // panelItems[w] always describe the same page.
            levels.worlds = new WorldsData[config.worldData.Length];
            pages.panelItems = new WeaponBoosterBackupButtonManager.PanelItems[config.worldData.Length];
            for (int w = 0; w < config.worldData.Length; w++)
            {
                var page = Make<WorldsData>("World" + (w + 1), pages.gameObject, w == 0);
                page.worldId = w;
                page.lvlItems = new LevelItem[config.worldData[w].levelData.Length];
                for (int l = 0; l < page.lvlItems.Length; l++)
                {
                    // Names are 1-based: world index 0 with level index 1 becomes Level1-2.
                    var item = Make<LevelItem>(string.Format("Level{0}-{1}", w + 1, l + 1), page.gameObject);
                    item.stars = Many<Image>("Star", 3, item.gameObject);
                    item.activeState = Obj("Active", item.gameObject, false);
                    item.lockActiveState = Obj("LockActive", item.gameObject, false);
                    page.lvlItems[l] = item;
                }
                levels.worlds[w] = page;
                pages.panelItems[w].panel = page.gameObject;
                pages.panelItems[w].activeStateButton = Obj("WorldDot" + (w + 1), pages.gameObject);
            }

            // Loadout: gun slots, booster slots and backup friend, one tab at a time
            GameObject loadout = menu.screens[2];
            var tabs = Make<WeaponBoosterBackupButtonManager>("LoadoutTabs", loadout);
            // Tab order is weapons, boosters, backup; each tab gets a button named after its
            // panel, such as WeaponsTabButton.
            GameObject[] tabPanels = { Obj("WeaponsTab", loadout), Obj("BoostersTab", loadout), Obj("BackupTab", loadout) };
            tabs.panelItems = tabPanels.Select(p => new WeaponBoosterBackupButtonManager.PanelItems
            {
                panel = p,
                activeStateButton = Obj(p.name + "Button", tabs.gameObject)
            }).ToArray();

            var gunSlots = Make<TestWeaponManager>("GunSlots", tabPanels[0]);
            // Gun slot ids run from 1 to 3, while the booster slots below use 0 to 2.
            for (int i = 1; i <= 3; i++)
            {
                var slot = Make<GunSlotItem>("GunSlot" + i, gunSlots.gameObject);
                slot.id = i;
                slot.gunSlot = Obj("Gun", slot.gameObject, false);
                slot.gunSlotStars = Many<Image>("Star", 3, slot.gameObject);
                slot.spritesSP = Stars();
            }
            // The gun shop starts hidden and is reached through weaponSelectScreen on the slot
            // manager.
            var gunShop = Make<GunDataManager>("GunShop", tabPanels[0], false);
            gunSlots.weaponSelectScreen = gunShop.gameObject;
            gunShop.menuUi = menu;
            gunShop.starsSP = Stars();
            gunShop.upgradePanelStars = Many<Image>("UpgradeStar", 3, gunShop.gameObject);
            gunShop.upgradePanel = Obj("UpgradePanel", gunShop.gameObject, false);
            foreach (GunData gun in config.gunData)
            {
                // One shop item per configured gun, named with spaces removed, so a gun called "M
                // 4" becomes M4.
                var item = Make<WeaponItem>(Name(gun.name), gunShop.gameObject);
                item.stars = Many<Image>("Star", 3, item.gameObject);
                item.starsSP = Stars();
                item.maxButton = Obj("Max", item.gameObject, false);
                item.selectedImage = Obj("Selected", item.gameObject, false);
            }

            var boosterSlots = Make<TestBoosterManager>("BoosterSlots", tabPanels[1]);
            for (int i = 0; i < 3; i++)
            {
                // Object names are 1-based while ids are 0-based: slot id 0 is BoosterSlot1.
                var slot = Make<BoosterSlotItem>("BoosterSlot" + (i + 1), boosterSlots.gameObject);
                slot.id = i;
                slot.boosterSlot = Obj("Booster", slot.gameObject, false);
            }
            var boosterShop = Make<BoosterDataManager>("BoosterShop", tabPanels[1], false);
            boosterSlots.boosterSelectScreen = boosterShop.gameObject;
            boosterShop.menuUi = menu;
            foreach (string booster in boosters)
            {
                var item = Make<BoosterItem>(booster, boosterShop.gameObject);
                item.maxButton = Obj("Max", item.gameObject, false);
                item.selectedImage = Obj("Selected", item.gameObject, false);
            }

            var friends = Make<BackUpFriendButtonManager>("Friends", tabPanels[2]);
            // One friend button per Friends entry, each wired back to the shared button manager
            // and given its own cooldown component; the save name is built from the friend's name,
            // such as RockSpeedup.
            foreach (string name in Friends)
            {
                var friend = Make<Friend>(name, friends.gameObject);
                friend.friendName = name;
                friend.cooldownCheckSaveLocation = name + "Speedup";
                friend.maxCooldownTime = 3600;
                friend.speedupCost = 10;
                friend.friendButtonManager = friends;
                friend.cooldownTimeManager = Add<CooldownTimeManager>(friend.gameObject);
                friend.cooldownTimeManager.friendName = name;
            }
            var backup = Make<BackupManager>("Backup", tabPanels[2]);
            // Characters are listed in Friends order, the same order as the friend buttons above.
            backup.characters = Friends.Select(n => new CharacterData { name = n, selectedCharacterImage = new Sprite(n) }).ToArray();

            // Store
            var store = Make<IAPManager>("Store", menu.screens[3]);
            // Pack stores every amount in the coins field whatever the type, so the 50 of cash_50
            // also lands in coins; only type tells the two kinds apart.
            store.iapItems = new[]
            {
                Pack("coins_500", "coins", 500, "$0.99"), Pack("coins_1500", "coins", 1500, "$2.99"), Pack("coins_5000", "coins", 5000, "$7.99"),
                Pack("cash_50", "cash", 50, "$0.99"), Pack("cash_150", "cash", 150, "$2.99"), Pack("cash_500", "cash", 500, "$7.99")
            };
            // One InAppItem object per pack, named Pack1 to Pack6, while the pack data itself is
            // held in store.iapItems.
            Many<InAppItem>("Pack", store.iapItems.Length, store.gameObject);
            menu.iapScrollRect = Add<ScrollRect>(store.gameObject);

            // Lucky slots
            var slots = Make<LuckySlots>("LuckySlots", menu.screens[4]);
            // Tags are list positions: gold amounts 100, 250 and 500 get tags 0 to 2, and each
            // sprite is named from its amount, such as Gold250.
            slots.goldPrizes = new[] { 100, 250, 500 }.Select((a, i) => new GoldPrizeData { tag = i, amount = a, image = new Sprite("Gold" + a) }).ToList();
            slots.cashPrizes = new[] { 5, 10, 20, 50 }.Select((a, i) => new CashPrizeData { tag = i, amount = a, image = new Sprite("Cash" + a) }).ToList();
            // Each booster prize's key uses the same BOOSTER_AMOUNT format as the picker icons
            // below, so prize and picker build identical keys for the same booster.
            slots.boosterPrizes = boosters.Select((b, i) => new BoosterPrizeData
            {
                tag = i, name = b, key = string.Format(Configurations.BOOSTER_AMOUNT, b), image = new Sprite(b)
            }).ToList();
            // rect: true gives each reel a RectTransform, which the casts below depend on; a plain
            // Transform would make them throw InvalidCastException.
            Animator[] reels = Enumerable.Range(1, 3).Select(i => Add<Animator>(Obj("Reel" + i, slots.gameObject, rect: true))).ToArray();
            foreach (Animator reel in reels)
            {
                reel.enabled = false;
            }
            slots.reel1 = reels[0];
            slots.reel2 = reels[1];
            slots.reel3 = reels[2];
            slots.reel1Transform = (RectTransform)reels[0].transform;
            slots.reel2Transform = (RectTransform)reels[1].transform;
            slots.reel3Transform = (RectTransform)reels[2].transform;
            slots.quitButton = Make<Image>("QuitButton", slots.gameObject).gameObject;
            slots.prizelistButton = Make<Image>("PrizeListButton", slots.gameObject).gameObject;
            slots.topbar = Obj("TopBar", slots.gameObject);
            Many<Image>("TopBarImage", 3, slots.topbar);
            // Both result dialogs start hidden; the prize texts and images are children of the win
            // dialog.
            slots.winDialog = Obj("WinDialog", slots.gameObject, false);
            slots.noWinDialog = Obj("NoWinDialog", slots.gameObject, false);
            slots.amountText = Make<Text>("PrizeAmount", slots.winDialog);
            slots.youwonText = Make<Text>("YouWon", slots.winDialog);
            slots.imageDisplay = Make<Image>("PrizeImage", slots.winDialog);
            slots.imageLogo = Make<Image>("PrizeLogo", slots.winDialog);
            slots.freeSpinWinText = Obj("FreeSpinWon", slots.winDialog, false);

            // Melee weapons
            var melee = Make<MeleWeaponManager>("MeleeWeapons", menu.screens[5]);
            foreach (MeleData weapon in config.meleData)
            {
                var item = Make<MeleWeaponItem>(weapon.name, melee.gameObject);
                item.selectedImage = Obj("Selected", item.gameObject, false);
            }

            // Weapon cards, each saved to its own file
            Card(menu.screens[6], "CardSMG", 15, 40, 30, 120, 300, 2);
            Card(menu.screens[6], "CardAWP", 100, 200, 5, 20, 800, 4);
            Card(menu.screens[6], "CardM3Gold", 50, 110, 8, 32, 50, 6);

            // Booster slot panel: three slots and the picker that puts an owned booster on one
            var boosterPanel = Make<BoosterManager>("BoosterSlotsPanel", menu.screens[7]);
            // Each slot gets one hidden object per booster, named Slot1, Slot2 or Slot3 plus the
            // booster name, in booster order.
            boosterPanel.booster1 = boosters.Select(b => Obj("Slot1" + b, boosterPanel.gameObject, false)).ToArray();
            boosterPanel.booster2 = boosters.Select(b => Obj("Slot2" + b, boosterPanel.gameObject, false)).ToArray();
            boosterPanel.booster3 = boosters.Select(b => Obj("Slot3" + b, boosterPanel.gameObject, false)).ToArray();
            // The picker starts hidden and points back at the slot panel it fills.
            var picker = Make<Boosters>("BoosterPicker", menu.screens[7], false);
            picker.boosterManager = boosterPanel;
            picker.booster = boosters.Select((b, i) =>
            {
                GameObject icon = Obj(b + "Icon", picker.gameObject);
                // Each icon's BoosterDeActivate gets the booster's amount key, built with the same
                // format as the slot prizes.
                Add<BoosterDeActivate>(icon).key = string.Format(Configurations.BOOSTER_AMOUNT, b);
                return new Boosters.BoosterData { tag = i, boosterType = icon, activeOnSlot = string.Empty };
            }).ToList();

            // Two extra panels: the hidden booster picker and a hidden PrizeList made under the
            // slots screen.
            menu.panels = new[] { picker.gameObject, Obj("PrizeList", menu.screens[4], false) };
        }

        private static IAPItem Pack(string id, string type, int amount, string price)
        {
            // The icon sprite is named after the product id.
            return new IAPItem { id = id, type = type, coins = amount, priceLocal = price, icon = new Sprite(id) };
        }

        private static void Card(GameObject screen, string name, float damage, float maxDamage, int clip, int maxClip, int unlockCost, int level)
        {
            var card = Make<Weapon>(name, screen);
            // Each card is saved to a file named after it, such as /CardSMG.json.
            card.filename = "/" + name + ".json";
            card.damage = damage;
            card.maxDamage = maxDamage;
            // Damage rises in three equal steps from damage to maxDamage; for CardSMG, (40 - 15) /
            // 3 gives about 8.33 per step.
            card.damageToIncrease = (maxDamage - damage) / 3;
            card.clip = clip;
            card.maxClip = maxClip;
            // The clip step equals the starting clip; for CardSMG, 30 plus three steps of 30
            // reaches maxClip 120.
            card.clipToIncrease = clip;
            // Integer division: unlock cost 300 gives upgrade cost 150 and increase 75, while 50
            // gives 25 and 12, the half being dropped.
            card.upgradeCost = unlockCost / 2;
            card.upgradeCostIncrease = unlockCost / 4;
            card.unlockCost = unlockCost;
            card.playerLevelToUnlock = level;
            card.unlockImage = Obj(name + "Lock", card.gameObject);
        }
    }
}
