/*
 * Level builds a whole level in code and wires the pieces together through their public fields. It
 * makes the game manager, a set of prefabs built once and handed to several owners, the player
 * with body parts, weapon models and spawn points, then camera, controls, car, HUD panels and
 * timers. After that come three booster slots, zombie and big zombie spawners, grandpa, allies,
 * and the street with props, coins, weather and parallax. The chopperScene flag decides the exit:
 * three barriers and a chopper, or a portal on the car. The methods below build the repeated
 * pieces: body part assignment, zombies, allies, booster buttons, props, prefab copies and the
 * chopper.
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
    /// A level: scene 2 for the World1 to World3 levels, scene 3 (with barriers and a chopper to
    /// escape in) for the others.
    /// </summary>
    public static partial class Scenes
    {
        private static void Level(bool chopperScene)
        {
            // Chosen by LevelManager's world and level ids; only sceneName is read, to pick the
            // chopper kind at the end. Ids out of range make the indexing throw.
            LevelData level = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId];

            var gm = Make<GameManager>("GameManager");
            gm.roundStartTime = 3;
            gm.playerHP = 100;
            gm.playerMissionSuccessCoinsReward = 50;
            gm.starSp = Stars();

            // Shared prefabs
            GameObject blast = Prefab("Blast", "Blast", b => Add<BoxCollider2D>(b));
            GameObject blood = Prefab("Blood", null, b => { });
            // The same effect is used by coin, coin pack and dropped coin pickups.
            GameObject effect = Prefab("CoinEffect", null, e => Add<ParticleDestroy>(e).timeToDestroy = 1f);
            GameObject bullet = Prefab("Bullet", "Bullet", b =>
            {
                Add<Bullet>(b);
                Add<Rigidbody2D>(b);
                Add<BoxCollider2D>(b);
            });
            GameObject laser = Prefab("LaserShot", "Laser", b =>
            {
                Add<Rigidbody2D>(b);
                Add<BoxCollider2D>(b);
            });
            // One shell prefab serves both the right and left shell fields below.
            GameObject shell = Prefab("BulletShell", null, s => Add<BulletShellAnimController>(s).bulletShellAnim = Add<Animator>(s));
            GameObject grenade = Prefab("Grenade", null, g =>
            {
                Add<Grenade>(g).blastEffect = blast;
                // The grenade and flashbomb register their event at 1.6 with null where the
                // player's animator below names a clip.
                Add<Animator>(g).AddEvent(null, 1.6f, "Blast");
            });
            GameObject flashbomb = Prefab("Flashbomb", null, f =>
            {
                Add<Flashbomb>(f).flashbombEffectPrefab = Prefab("FlashEffect", null, e => { });
                Add<Animator>(f).AddEvent(null, 1.6f, "Flash");
            });
            // Each call builds a new prefab, so Rocket (countdown 2), LittleFriendRound (1.5) and
            // each slot's SwatRocket (0.5) are separate objects.
            Func<string, string, float, GameObject> rocket = (name, tag, countdown) => Prefab(name, tag, r =>
            {
                var ammo = Add<BazookaAmmo>(r);
                ammo.blastPrefab = blast;
                ammo.countdownTimeForBlast = countdown;
                Add<Rigidbody2D>(r);
                Add<BoxCollider2D>(r);
                Add<SpriteRenderer>(r);
            });
            GameObject coin = Prefab("Coin", null, c =>
            {
                var pickup = Add<CoinPickUp>(c);
                pickup.playerCoinsGiven = 5;
                pickup.effect = effect;
                Add<BoxCollider2D>(c);
            });
            // Copies of this spawner go inside trash can and cylinder props through Box and into
            // letter boxes and televisions through Item.
            GameObject pickUps = Prefab("PickUps", null, p =>
            {
                var spawner = Add<PickUPSpawner>(p);
                spawner.bullet = Prefab("AmmoPickup", null, a => { Add<BulletPickUp>(a); Add<BoxCollider2D>(a); });
                spawner.health = Prefab("HealthPickup", null, h => { Add<HealthPickUp>(h); Add<BoxCollider2D>(h); });
                spawner.coin = coin;
                spawner.bonusGun = Prefab("BonusGun", null, g => { Add<PickUpGun>(g); Add<SpriteRenderer>(g); Add<BoxCollider2D>(g); });
            });

            // The player
            GameObject player = At(Obj("Player", tag: "Player"), -8, -14);
            var pc = Add<PlayerController>(player);
            Animator playerAnimator = Add<Animator>(player);
            playerAnimator.AddEvent("GrenadeThrow", 0.5f, "GrenadeAttack");
            playerAnimator.AddEvent("FlashbombThrow", 0.5f, "FlashBombAttack");
            Add<BoxCollider2D>(player);
            Add<SortingGroup>(player);
            // Order matters: SetParts maps index i to field game(i + 1), so Head is game1 and
            // RightHand is game12, for the iron suit and its booster and cooldown alike.
            GameObject[] parts = new[] { "Head", "Body", "LeftArm", "RightArm", "LeftLeg", "RightLeg", "Hair", "Eyes", "Mouth", "Backpack", "LeftHand", "RightHand" }
                .Select(n => Obj(n, player)).ToArray();
            gm.playerParts = parts;
            pc.sword = Obj("Sword", player, tag: "Melee");
            Add<BoxCollider2D>(pc.sword);
            // One model per melee and gun config entry, parented under Sword and Gun; the same
            // arrays go to WeaponMelee and WeaponGuns below.
            GameObject[] meleeModels = Configurations.Instance.meleData.Select(m => Obj(m.name, pc.sword)).ToArray();
            pc.gun = Obj("Gun", player);
            pc.gun2 = Obj("Gun2", player);
            GameObject[] gunModels = Configurations.Instance.gunData.Select(g => Obj(Name(g.name) + "Model", pc.gun)).ToArray();
            pc.chainsawCollider = Add<BoxCollider2D>(Obj("ChainsawBlade", player, tag: "Chainsaw"));
            // The chainsaw's collider is disabled from the start.
            pc.chainsawCollider.enabled = false;
            pc.bulletSpawn = At(Obj("BulletSpawn", player), -7, -13.5f).transform;
            pc.awpBulletSpawn = At(Obj("AwpBulletSpawn", player), -6.8f, -13.5f).transform;
            pc.minigunBulletSpawn = At(Obj("MinigunBulletSpawn", player), -7, -13.7f).transform;
            pc.lasergunBulletSpawn = At(Obj("LaserBulletSpawn", player), -7, -13.5f).transform;
            pc.bazookaSpawnPoint = At(Obj("BazookaSpawn", player), -7, -13.2f).transform;
            pc.grenadeThrownPosition = At(Obj("GrenadeThrow", player), -7.5f, -13).transform;
            pc.bulletPrefab = bullet;
            pc.lasergunBullet = laser;
            pc.bulletShellPrefab = shell;
            pc.bulletShellLeftPrefab = shell;
            pc.playerBloodSplat = blood;
            pc.leftGrenadePrefab = grenade;
            pc.rightGrenadePrefab = grenade;
            pc.leftFlashbombPrefab = flashbomb;
            pc.rightFlashbombPrefab = flashbomb;
            pc.bazookaPrefabLeft = rocket("Rocket", null, 2f);
            // Left and right bazookas share one prefab.
            pc.bazookaPrefabRight = pc.bazookaPrefabLeft;
            pc.littlefriendAmmoPrefab = rocket("LittleFriendRound", "LittleFriendAmmo", 1.5f);
            pc.littleFriendFireRate = 1f;
            pc.m16FireRate = 0.12f;
            pc.m41aFireRate = 0.1f;
            pc.ironsuitHealth = 100;
            pc.ironsuitDamage = 50;
            GameObject suitObject = Obj("Ironsuit", player, false, "Ironsuit");
            var suit = Add<IronSuit>(suitObject);
            pc.ironsuit = suit;
            pc.ironsuitAnim = Add<Animator>(suitObject);
            suit.blastPrefab = blast;
            // Gives the suit the same twelve part objects the game manager holds.
            SetParts(suit, parts);
            var rig = Make<Player>("Rig", player);
            // The rig shares the sword and gun objects with the player controller rather than
            // having its own.
            rig.mele = pc.sword;
            rig.gun = pc.gun;

            // The camera follows the car in, then the player
            GameObject cameraObject = At(Obj("MainCamera", tag: "MainCamera"), -25, -12);
            Add<Camera>(cameraObject);
            var follow = Add<CameraFollow>(cameraObject);
            Add<CameraShaker>(cameraObject);
            gm.cameraObj = cameraObject;
            gm.cameraFollow = follow;
            pc.cameraFollow = follow;

            // Controls
            GameObject controls = Obj("MobileControls");
            gm.mobileControls = controls;
            gm.disableControls = Obj("DisableControls");
            GameObject stick = Obj("Joystick", controls, rect: true);
            At(stick, 100, 100);
            ((RectTransform)stick.transform).sizeDelta = new Vector2(200, 200);
            Add<Image>(stick);
            Add<Image>(Obj("Handle", stick, rect: true));
            var joystick = Add<VirtualJoystick>(stick);
            // The one joystick is shared by the player, the crosshair's MovePlayer and the car.
            pc.joystick = joystick;
            pc.meleSelect = Obj("MeleeSelected", controls);
            pc.gunSelect = Obj("GunSelected", controls, false);
            var guns = Make<WeaponGuns>("WeaponButton", controls);
            // Four empty name slots.
            guns.gunNames = new string[4];
            guns.gunsObjects = gunModels;
            guns.melee = pc.sword;
            guns.gunSlot = pc.gun;
            guns.gunSlot2 = pc.gun2;
            var melee = Make<WeaponMelee>("MeleeButton", controls);
            melee.meleeWeapons = meleeModels;
            GameObject crosshair = At(Obj("Crosshair"), -6, -14);
            Add<MovePlayer>(crosshair).joystick = joystick;
            Add<JoystickRotation>(crosshair);

            // The car drives in, and its portal (or the chopper it calls) is the way out
            GameObject carObject = At(Obj("Car", tag: "Car"), -25, -14);
            var car = Add<Car>(carObject);
            // The car starts in its Start state; the camera's first target is this car, set after
            // the car is built.
            car.currentCarState = Car.CarState.Start;
            car.carSpeed = 10;
            car.carAnimator = Add<Animator>(carObject);
            car.carAudio = Add<AudioSource>(carObject);
            car.carAudio.clip = new AudioClip("CarEngine");
            car.player = player;
            car.rb = Add<Rigidbody2D>(carObject);
            car.joystick = joystick;
            Add<BoxCollider2D>(carObject);
            var carDepth = Add<CarDepth>(carObject);
            carDepth.player = player;
            carDepth.sortingGroup = Add<SortingGroup>(carObject);
            gm.car = car;
            gm.carObj = carObject;
            gm.playerObj = player;
            follow.target = carObject;

            // HUD and panels
            GameObject hud = Obj("HUD");
            var ui = Add<UserI>(hud);
            gm.timerUI = Obj("TimerUI", hud);
            ui.timerMinutes = Make<Text>("TimerMinutes", gm.timerUI);
            ui.timerSeconds = Make<Text>("TimerSeconds", gm.timerUI);
            ui.zombieCounterUI = Make<Text>("ZombieCounter", hud);
            gm.zombieCounterUI = ui.zombieCounterUI.gameObject;
            ui.distanceUI = Make<Text>("DistanceCounter", hud);
            gm.distanceCounterUI = ui.distanceUI.gameObject;
            ui.blueCoinsCollectedText = Make<Text>("BlueTicketCounter", hud);
            gm.blueCoinsCounterUI = ui.blueCoinsCollectedText.gameObject;
            ui.tntBoxCounterText = Make<Text>("TntCounter", hud);
            gm.tntCounterUI = ui.tntBoxCounterText.gameObject;
            ui.bigZombieCounterText = Make<Text>("BigZombieCounter", hud);
            gm.bigZombieCounterUI = ui.bigZombieCounterText.gameObject;
            ui.playerHPBar = Make<Slider>("HPBar", hud);
            ui.playerHP = Make<Text>("HPText", hud);
            ui.bulletText = Make<Text>("AmmoText", hud);
            ui.coins = Make<Text>("CoinsText", hud);
            gm.mainMissionPanel = Obj("MainMissionPanel", hud, false);
            gm.mainMissionPanelText = Make<Text>("MainMissionText", gm.mainMissionPanel);
            guns.mainMissonPanel = gm.mainMissionPanel;
            guns.mainMissionPanelText = gm.mainMissionPanelText;
            gm.successPanel = Obj("SuccessPanel", hud, false);
            gm.coinsText = Make<Text>("SuccessCoins", gm.successPanel);
            gm.expText = Make<Text>("SuccessExp", gm.successPanel);
            // Three star images on each of the success and failed panels.
            gm.clearStarImg = Many<Image>("SuccessStar", 3, gm.successPanel);
            gm.failedPanel = Obj("FailedPanel", hud, false);
            gm.coinsTextFailed = Make<Text>("FailedCoins", gm.failedPanel);
            gm.expTextFailed = Make<Text>("FailedExp", gm.failedPanel);
            gm.failedStarImg = Many<Image>("FailedStar", 3, gm.failedPanel);
            // Each mission's pair holds the success panel's text at index 0 and the failed panel's
            // at index 1.
            gm.mission1Text = new[] { Make<Text>("SuccessMission1", gm.successPanel), Make<Text>("FailedMission1", gm.failedPanel) };
            gm.mission2Text = new[] { Make<Text>("SuccessMission2", gm.successPanel), Make<Text>("FailedMission2", gm.failedPanel) };
            gm.mission3Text = new[] { Make<Text>("SuccessMission3", gm.successPanel), Make<Text>("FailedMission3", gm.failedPanel) };
            gm.pauseScreen = Obj("PauseScreen", hud, false);
            gm.barrierInfoPanel = Obj("BarrierInfoPanel", hud, false);
            gm.rightArrow = Obj("RightArrow", hud, false);
            gm.leftArrow = Obj("LeftArrow", hud, false);
            gm.levelUpEffect = Prefab("LevelUpEffect", null, e => { });
            Add<Animator>(Obj("Blindflash", hud, tag: "Blindflash"));
            GameObject suitBar = Obj("IronSuitHP", hud, false);
            Add<IronSuitSlider>(suitBar).ironsuit = suit;
            suit.hpBar = suitBar;
            // In the chopper scene the car gets its own panel and text; otherwise it shares the
            // main mission panel.
            car.mainMissionPanel = chopperScene ? Obj("CarMissionPanel", hud, false) : gm.mainMissionPanel;
            if (chopperScene)
            {
                Make<Text>("CarMissionText", car.mainMissionPanel);
            }

            // The level timer runs from the start, so a timed mission's first check reads its time
            GameObject timer = Obj("LevelTimer");
            Add<Timer>(timer);
            Make<StopwatchTimer>("Stopwatch");

            // In-level boosters: each slot shows the booster equipped on it
            for (int slot = 0; slot < 3; slot++)
            {
                // Called inside the loop, rocket builds a fresh SwatRocket prefab for each of the
                // three slots.
                BoosterButtons(slot, pc, parts, suit, suitBar, blast, rocket("SwatRocket", null, 0.5f));
            }

            // Zombies from the pool, in waves
            GameObject spawnerObject = Obj("EnemySpawner", null, false);
            var spawner = Add<Spawner>(spawnerObject);
            spawner.timeBetweenWaves = 2;
            spawner.timeToFindSpawnPointAgain = 2;
            // Five points at x -10, 10, 30, 50 and 70, y -15, named SpawnPoint1 to SpawnPoint5.
            spawner.spawnPoints = new[] { -10f, 10f, 30f, 50f, 70f }.Select((x, i) => At(Obj("SpawnPoint" + (i + 1), spawnerObject), x, -15).transform).ToArray();
            // Wave1 has 3 enemies at 100 health, Wave2 has 5 at 150.
            spawner.waves = new[]
            {
                new Spawner.Wave { name = "Wave1", enemyHealth = 100, count = 3, rateToSpawnEnemies = 1 },
                new Spawner.Wave { name = "Wave2", enemyHealth = 150, count = 5, rateToSpawnEnemies = 2 }
            };
            var pool = Add<NewObjectPoolerScript>(spawnerObject);
            GameObject chip = Prefab("CasinoChip", "CasinoChips", c => Add<BoxCollider2D>(c));
            GameObject drop = Prefab("DropCoin", null, c =>
            {
                var pickup = Add<EnemyCoinPickUp>(c);
                pickup.playerCoinsGiven = 1;
                pickup.effect = effect;
                Add<BoxCollider2D>(c);
            });
            // Each Zombie call builds its own prefab: two ground zombies and one hover zombie, all
            // named Zombie.
            pool.pooledObject = Zombie(Enemy.AlienType.Ground, drop, chip, blood);
            pool.pooledObject2 = Zombie(Enemy.AlienType.Ground, drop, chip, blood);
            pool.pooledObject3 = Zombie(Enemy.AlienType.HoverRound, drop, chip, blood);
            gm.enemySpawner = spawnerObject;

            GameObject bigSpawnerObject = Obj("BigZombieSpawner", null, false);
            var bigSpawner = Add<BigZombieSpawner>(bigSpawnerObject);
            // Two big zombie points, at (15, -14) and (-12, -16).
            bigSpawner.spawnPoints = new[] { At(Obj("BigSpawnPoint1", bigSpawnerObject), 15, -14).transform, At(Obj("BigSpawnPoint2", bigSpawnerObject), -12, -16).transform };
            bigSpawner.bigZombiePrefab = Prefab("BigZombie", "BigZombie", z =>
            {
                var big = Add<BigEnemy>(z);
                big.enemyHealth = 300;
                big.moveSpeed = 1;
                big.distanceToKeep = 1.5f;
                big.distanceToAttack = 2;
                big.damage = 10;
                // The shared mixer from Blanks, the one Blanks also gives any unset mixer field.
                big.audioMixer = Blanks.Mixer;
                big.enemyAnimator = Add<Animator>(z);
                big.bloodSplats = blood;
                big.coinPack = Prefab("CoinPack", null, c =>
                {
                    var pickup = Add<CoinPickUp>(c);
                    pickup.playerCoinsGiven = 10;
                    pickup.effect = effect;
                    Add<BoxCollider2D>(c);
                });
                Add<BoxCollider2D>(z);
                Add<BoxCollider2D>(Obj("BigZombieAttack", z, tag: "BigZombieAttackTrigger"));
            });
            gm.bigZombieSpawner = bigSpawnerObject;

            GameObject grandpaObject = At(Obj("Grandpa", null, false, "Grandpa"), -6, -14);
            var grandpa = Add<Grandpa>(grandpaObject);
            grandpa.moveSpeed = 1;
            grandpa.health = 100;
            // Grandpa holds the game manager directly, and the manager holds grandpa's object.
            grandpa.gameManager = gm;
            grandpa.animator = Add<Animator>(grandpaObject);
            Add<BoxCollider2D>(grandpaObject);
            Add<SortingGroup>(grandpaObject);
            gm.grandpa = grandpaObject;

            // Allies: the backup friend chosen in the menu fights beside the player
            var allies = Make<SupportCharacterManager>("Allies");
            // One handler per name in Friends, each with its own ally object built by Ally.
            allies.supportCharacters = Friends.Select(name => new SupportCharacterHandler
            {
                name = name,
                selectedCharacterObject = Ally(name, bullet, flashbomb, blood)
            }).ToList();

            // The street: sprites, props, coins, weather and parallax
            var env = Make<EnvManager>("Environment");
            // Sprites for worlds 1 to 3, named Sky1, Background1, Road1 and so on.
            env.worldSprites = Enumerable.Range(1, 3).Select(w => new EnvManager.WorldSprites
            {
                sky = new Sprite("Sky" + w), bg = new Sprite("Background" + w), road = new Sprite("Road" + w)
            }).ToArray();
            env.skyRend = Make<SpriteRenderer>("Sky", env.gameObject);
            env.bgRend = Make<SpriteRenderer>("Background", env.gameObject);
            env.roadRend = Make<SpriteRenderer>("Road", env.gameObject);
            // Trash cans and cylinders break through BoxDestroy, letter boxes and televisions
            // through ItemDestroy; all four drop from a copy of the pickUps spawner.
            env.plasticTrashCanPrefab = Prop("TrashCan", p => Box(p, pickUps));
            env.cylinderPrefab = Prop("Cylinder", p => Box(p, pickUps));
            env.letterBoxPrefab = Prop("LetterBox", p => Item(p, pickUps));
            env.televisionPrefab = Prop("Television", p => Item(p, pickUps));
            // The slot machine's copy is a blue ticket prefab instead of the pickup spawner.
            env.slotMachinePrefab = Prop("SlotMachine", p => Item(p, Prefab("BlueTicket", "BlueToken", t => Add<BoxCollider2D>(t))));
            env.tntBoxPrefab = Prop("TNTBox", p =>
            {
                var tnt = Add<TNT>(p);
                tnt.hp = 50;
                // GetComponent finds these because Prop adds SpriteRenderer and Animator before
                // calling this builder.
                tnt.animator = p.GetComponent<Animator>();
                tnt.image = p.GetComponent<SpriteRenderer>();
                tnt.blastEffectPrefab = blast;
            });
            env.decorationItemsNumber = 4;
            // Decorations are placed within x -8 to 70 and y -18 to -12, at least 3 apart.
            env.minXPos = -8;
            env.maxXPos = 70;
            env.minYPos = -18;
            env.maxYPos = -12;
            env.minDistanceBetweenObjects = 3;
            var coinSpawner = Add<CoinSpawner>(At(Obj("CoinSpawner"), 0, -15));
            coinSpawner.coinPrefab = coin;
            coinSpawner.minDistanceBetweenCoins = 3;
            Make<Weather>("Weather").weatherGameObject = Obj("Rain", null, false);
            var parallax = Make<Parallax>("Parallax");
            // Layers named Layer1 to Layer3 at z -0.2, -0.5 and -0.8, y -10; smoothing below has
            // one entry per layer.
            parallax.backgrounds = new[] { -0.2f, -0.5f, -0.8f }.Select((z, i) =>
            {
                GameObject layer = Obj("Layer" + (i + 1), parallax.gameObject);
                layer.transform.position = new Vector3(0, -10, z);
                return layer.transform;
            }).ToArray();
            parallax.smoothing = new[] { 1f, 1f, 1f };

            if (chopperScene)
            {
                for (int i = 0; i < 3; i++)
                {
                    // Three barriers at x -4, stepping down 2.5: y -12.5, -15 and -17.5.
                    GameObject barrierObject = At(Obj("Barrier" + (i + 1), null, true, "Barrier"), -4, -12.5f - 2.5f * i);
                    var barrier = Add<Barrier>(barrierObject);
                    barrier.maxHP = 100;
                    barrier.repairRate = 0.5f;
                    Add<SpriteRenderer>(barrierObject);
                    Add<Animator>(barrierObject);
                    Add<BoxCollider2D>(barrierObject);
                }
                // A level whose scene name is exactly "UFO" gets the rising chopper; any other
                // gets the one that comes down.
                car.portal = Chopper(level.sceneName == "UFO", gm.mainMissionPanel);
            }
            else
            {
                // Without a chopper, the escape portal is a child of the car itself.
                car.portal = Obj("CarPortal", carObject, false);
                Add<EscapePortal>(car.portal);
                Add<BoxCollider2D>(car.portal);
            }
        }

        private static void SetParts(object script, GameObject[] parts)
        {
            // Needs at least twelve parts. GetField with no flags finds only public fields, looked
            // up on the script's runtime type; a missing one returns null and SetValue on it
            // throws.
            for (int i = 0; i < 12; i++)
            {
                script.GetType().GetField("game" + (i + 1)).SetValue(script, parts[i]);
            }
        }

        private static GameObject Zombie(Enemy.AlienType type, GameObject drop, GameObject chip, GameObject blood)
        {
            // A new prefab per call, tagged Enemy, with its own canvas holding an HP bar and two
            // exp markers.
            return Prefab("Zombie", "Enemy", z =>
            {
                var enemy = Add<Enemy>(z);
                enemy.alienType = type;
                enemy.timerLimit = 1f;
                enemy.distanceToAttack = 1.5f;
                enemy.distanceToKeep = 1f;
                enemy.bloodSplatters_YPos = 0.5f;
                enemy.enemyDropItem = drop;
                enemy.enemyDropCasinoChip = chip;
                enemy.bloodSplats = blood;
                enemy.audioMixer = Blanks.Mixer;
                enemy.canvas = Obj("Canvas", z);
                enemy.enemyHPBar = Make<Slider>("HPBar", enemy.canvas);
                enemy.enemyExp_3_GameObject = Obj("Exp3", enemy.canvas);
                enemy.enemyExp_6_GameObject = Obj("Exp6", enemy.canvas);
                Add<MoveAlien>(z).moveSpeed = 0.5f;
                Add<Animator>(z);
                Add<BoxCollider2D>(z);
                Add<SortingGroup>(z);
                Add<BoxCollider2D>(Obj("ZombieAttack", z, tag: "EnemyAttack"));
            });
        }

        private static GameObject Ally(string name, GameObject bullet, GameObject flashbomb, GameObject blood)
        {
            GameObject ally = At(Obj(name, null, false, "SupportCharacter"), -9, -14);
            Add<BoxCollider2D>(ally);
            var depth = Add<SupportCharacterDepth>(ally);
            depth.supportCharacterSortingGroup = Add<SortingGroup>(ally);
            GameObject blade = Obj(name + "Blade", ally, tag: "Blade");
            Add<BoxCollider2D>(blade);
            // T101 gets its own script with 30 ammo and no flashbombs; every other name gets the
            // shared script with 20 ammo and both flashbomb sides.
            if (name == "T101")
            {
                var t101 = Add<SupportCharacterT>(ally);
                t101.moveSpeed = 2;
                t101.health = 100;
                t101.ammoAmount = 30;
                t101.ammoFireRate = 1;
                t101.walkingLimit = 1.5f;
                t101.specialConditionWalkingLimit = 4;
                t101.melee = blade;
                t101.bulletPrefab = bullet;
                t101.bloodEffectPrefab = blood;
                t101.animator = Add<Animator>(ally);
                return ally;
            }
            var friend = Add<SupportCharacter>(ally);
            friend.characterName = name;
            // The name must match a SupportCharacterType member exactly, case included, or
            // Enum.Parse throws.
            friend.supportCharacterType = (SupportCharacter.SupportCharacterType)Enum.Parse(typeof(SupportCharacter.SupportCharacterType), name);
            friend.moveSpeed = 2;
            friend.health = 100;
            friend.ammoAmount = 20;
            friend.ammoFireRate = 1;
            friend.walkingLimit = 1.5f;
            friend.specialConditionWalkingLimit = 4;
            friend.melee = blade;
            friend.bulletPrefab = bullet;
            friend.leftFlashbombPrefab = flashbomb;
            friend.rightFlashbombPrefab = flashbomb;
            friend.bloodEffectPrefab = blood;
            friend.animator = Add<Animator>(ally);
            return ally;
        }

        private static void BoosterButtons(int slot, PlayerController pc, GameObject[] parts, IronSuit suit, GameObject suitBar, GameObject blast, GameObject swatRocket)
        {
            // Slots are parented to the joystick's parent, MobileControls; key is the slot index 0
            // to 2.
            var controller = Make<BoosterController>("BoosterSlot" + (slot + 1), pc.joystick.transform.parent.gameObject);
            controller.key = slot;
            controller.holder = controller.gameObject;
            string[] names = Configurations.Instance.boosterData.Select(b => b.name).ToArray();
            // One child per booster config name, in config order; the code below reads indexes 2,
            // 3, 4, 5, 7, 8 and 9, so the config needs at least ten entries, and entries 0, 1 and
            // 6 get no booster script here.
            controller.boosters = names.Select(n => Obj(n, controller.gameObject)).ToArray();
            // Makes a child named after the button plus "Cooldown" with an Image; each cooldown
            // script reads that Image through GetComponent, so it must exist before those lines.
            GameObject Cooldown(GameObject button)
            {
                GameObject cooldown = Obj(button.name + "Cooldown", button, false);
                Add<Image>(cooldown);
                return cooldown;
            }

            GameObject armour = controller.boosters[2];
            var armourBooster = Add<BodyArmourBooster>(armour);
            // Each booster's key equals its index in boosters.
            armourBooster.key = 2;
            armourBooster.cooldownTime = 10;
            armourBooster.cooldownEffectGameObject = Cooldown(armour);
            var armourCooldown = Add<BodyArmourCooldown>(armourBooster.cooldownEffectGameObject);
            armourCooldown.booster = armourBooster;
            armourCooldown.holder = armour;
            armourCooldown.cooldownEffect = armourCooldown.GetComponent<Image>();

            GameObject medKit = controller.boosters[3];
            var healthBooster = Add<HealthBooster>(medKit);
            healthBooster.key = 3;
            healthBooster.holder = medKit;
            healthBooster.coolDownTime = 10;
            // The med kit's cooldown object is made directly, with no Image and no separate
            // cooldown script.
            healthBooster.coolDownEffectObject = Obj("MedKitCooldown", medKit, false);
            healthBooster.healthRestoreEffect = Obj("HealEffect", medKit, false);

            GameObject hat = controller.boosters[4];
            hat.tag = "IntHatExp";
            var expBooster = Add<ExpMultipierBooster>(hat);
            expBooster.key = 4;
            expBooster.expMultiplier = 2;
            expBooster.cooldownTime = 20;
            expBooster.cooldownEffectGameObject = Cooldown(hat);
            var expCooldown = Add<ExpBoosterCooldown>(expBooster.cooldownEffectGameObject);
            expCooldown.booster = expBooster;
            expCooldown.holder = hat;
            expCooldown.cooldownEffect = expCooldown.GetComponent<Image>();

            GameObject boots = controller.boosters[5];
            var speedBooster = Add<SpeedbootBooster>(boots);
            speedBooster.key = 5;
            speedBooster.speed = 2;
            speedBooster.coolDownTime = 10;
            speedBooster.coolDownEffectObject = Cooldown(boots);
            var speedCooldown = Add<SpeedbootCooldown>(speedBooster.coolDownEffectObject);
            speedCooldown.booster = speedBooster;
            speedCooldown.holder = boots;
            speedCooldown.cooldownEffect = speedCooldown.GetComponent<Image>();

            GameObject magnetButton = controller.boosters[7];
            var magnet = Add<MagnetBooster>(magnetButton);
            magnet.key = 7;
            magnet.coolDownTime = 15;
            magnet.coolDownEffectObject = Cooldown(magnetButton);
            var magnetCooldown = Add<MagnetCoolDown>(magnet.coolDownEffectObject);
            magnetCooldown.booster = magnet;
            magnetCooldown.holder = magnetButton;
            magnetCooldown.cooldownEffect = magnetCooldown.GetComponent<Image>();

            GameObject suitButton = controller.boosters[8];
            var ironsuit = Add<IronsuitBooster>(suitButton);
            ironsuit.key = 8;
            ironsuit.cooldownTime = 20;
            // The iron suit booster and its cooldown both get the twelve body parts, and the
            // cooldown also gets the shared blast.
            ironsuit.ironsuit = suit.gameObject;
            ironsuit.hpSlider = suitBar;
            SetParts(ironsuit, parts);
            ironsuit.cooldownEffectGameObject = Cooldown(suitButton);
            var suitCooldown = Add<IronsuitCooldown>(ironsuit.cooldownEffectGameObject);
            suitCooldown.booster = ironsuit;
            suitCooldown.holder = suitButton;
            suitCooldown.cooldownEffect = suitCooldown.GetComponent<Image>();
            suitCooldown.blastPrefab = blast;
            SetParts(suitCooldown, parts);

            GameObject swatButton = controller.boosters[9];
            var swat = Add<SWATBooster>(swatButton);
            swat.key = 9;
            swat.cooldownTime = 5;
            swat.cooldownEffectGameObject = Cooldown(swatButton);
            var swatCooldown = Add<SWATCooldown>(swat.cooldownEffectGameObject);
            swatCooldown.booster = swat;
            swatCooldown.holder = swatButton;
            swatCooldown.cooldownEffect = swatCooldown.GetComponent<Image>();
            swatCooldown.rocketPrefab = swatRocket;
            // Three points at x 0, 10 and 20, y -13, all named LaunchPoint.
            swatCooldown.launchPoints = new[] { 0f, 10f, 20f }.Select(x => At(Obj("LaunchPoint", swatButton), x, -13).transform).ToArray();
        }

        private static GameObject Prop(string name, Action<GameObject> build)
        {
            // The common components are added before build runs, so builders can fetch them, as
            // the TNT one does.
            return Prefab(name, null, p =>
            {
                Add<BoxCollider2D>(p);
                Add<SpriteRenderer>(p);
                Add<Animator>(p);
                Add<SortingGroup>(p);
                build(p);
            });
        }

        private static void Box(GameObject prop, GameObject pickUps)
        {
            var box = Add<BoxDestroy>(prop);
            // Boxes take 50 hit points; items below take 60.
            box.boxHP = 50;
            box.pickUPSpawner = Instantiate(pickUps, prop);
        }

        private static void Item(GameObject prop, GameObject spawns)
        {
            var item = Add<ItemDestroy>(prop);
            item.itemHP = 60;
            item.pickUpSpawner = Instantiate(spawns, prop);
        }

        /// <summary>
        /// A copy of a prefab inside another prefab, inactive until its owner shows it.
        /// </summary>
        private static GameObject Instantiate(GameObject prefab, GameObject owner)
        {
            GameObject copy = UnityEngine.Object.Instantiate(prefab);
            // Object.Instantiate adds "(Clone)" to the copy's name, so the prefab's name is put
            // back.
            copy.name = prefab.name;
            copy.transform.parent = owner.transform;
            copy.transform.localPosition = Vector3.zero;
            copy.SetActive(false);
            return copy;
        }

        private static GameObject Chopper(bool rising, GameObject panel)
        {
            // A rising chopper starts at y -25 and, through ChopperSecond, stops at -13.5; the
            // other kind starts at y 0.
            GameObject chopper = At(Obj("Chopper", null, false), -2, rising ? -25 : 0);
            Animator animator = Add<Animator>(chopper);
            GameObject gfx = Obj("ChopperGfx", chopper, false);
            GameObject portal = Obj("ChopperPortal", chopper, false);
            Add<EscapePortal>(portal);
            Add<BoxCollider2D>(portal);
            if (rising)
            {
                var second = Add<ChopperSecond>(chopper);
                second.chopperSpeed = 5;
                second.chopperStopPosition = -13.5f;
                second.chopperGfx = gfx;
                second.chopperPortal = portal;
                second.mainMissionSuccessPanel = panel;
                second.animator = animator;
                second.chopperAnim = animator;
            }
            else
            {
                var down = Add<Chopper>(chopper);
                down.chopperGfx = gfx;
                down.chopperPortal = portal;
                down.mainMissionCompletePanel = panel;
                down.chopperAnim = animator;
            }
            // Both kinds also get a disabled ChopperUp sharing the same animator.
            var up = Add<ChopperUp>(chopper);
            up.chopperAnim = animator;
            up.enabled = false;
            var depth = Add<ChopperDepth>(chopper);
            // The depth script gets four renderers: fan and body under the graphics, two lights
            // under the portal.
            depth.fan = Make<SpriteRenderer>("Fan", gfx);
            depth.chopper = Make<SpriteRenderer>("Body", gfx);
            depth.portal = Make<SpriteRenderer>("PortalLight", portal);
            depth.portal1 = Make<SpriteRenderer>("PortalGlow", portal);
            return chopper;
        }
    }
}
