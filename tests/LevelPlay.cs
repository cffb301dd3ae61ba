using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A level reached the player's way: the menu's level screen, the world's page, the level's
    /// item and Deploy; then what the player does in it.
    /// </summary>
    public abstract class LevelPlay : Play
    {
        protected static GameManager Game
        {
            get { return GameManager.Instance; }
        }

        protected static PlayerController Player
        {
            get { return Get<PlayerController>("Player"); }
        }

        protected static Car Car
        {
            get { return Get<Car>("Car"); }
        }

        /// <summary>
        /// Opens level number level of world number world (both from 1), unlocked as a player who
        /// got there would have it. The level's random draws start from one seed, whatever the
        /// menu drew.
        /// </summary>
        protected void Level(int world, int level, int coins = 0)
        {
            if (world > 1)
            {
                PlayerPrefz.SetBool(Configurations.WORLD_UNLOCKED + (world - 1), true);
            }
            if (level > 1)
            {
                PlayerPrefz.SetBool(string.Format(Configurations.WORLD_LEVEL_UNLOCKED, world - 1, level - 1), true);
            }
            Menu(coins);
            Do("tap MenuUI MenuUI.ShowScreen 1", "wait 1",
                "tap WorldPages WeaponBoosterBackupButtonManager.SelectPanel " + (world - 1),
                string.Format("tap Level{0}-{1} LevelItem.OnClickLevel", world, level));
            UnityEngine.Random.InitState(0);
            Do("tap LevelManager LevelManager.PlayGame", "wait 0.1");
        }

        /// <summary>
        /// Waits out the countdown, the car's arrival and the camera's move to the player; the
        /// first wave is out.
        /// </summary>
        protected void Round()
        {
            Do("wait 5.5");
        }

        /// <summary>
        /// A gun put on a loadout slot (1 to 3), saved as the gun shop saves it.
        /// </summary>
        protected static void Gun(int slot, string name)
        {
            PlayerPrefs.SetInt("WEAPON_SLOT_" + slot, Array.FindIndex(Configurations.Instance.gunData, g => g.name == name));
            PlayerPrefs.SetString(string.Format("GUN_SLOT{0}_ACTIVE_GUN_NAME", slot), name);
            PlayerPrefs.SetInt(slot == 1 ? "FIRST_GUN_CHANGED" : string.Format("GUN_SLOT{0}_FIRST_ACTIVE", slot), 1);
        }

        /// <summary>
        /// A booster bought amount times and equipped on a booster slot (0 to 2).
        /// </summary>
        protected static void Booster(int slot, string name, int amount)
        {
            Configurations.Instance.equipBoosters[slot].boosterID = Array.FindIndex(Configurations.Instance.boosterData, b => b.name == name);
            Configurations.Instance.equipBoosters[slot].boosterName = name;
            PlayerPrefs.SetInt(string.Format(Configurations.BOOSTER_AMOUNT, name), amount);
        }

        /// <summary>
        /// Hits the first zombie on the street with the weapon until count more have died.
        /// </summary>
        protected void KillZombies(int count, string weapon = "Sword")
        {
            int goal = Game.enemiesKilled + count;
            for (int i = 0; i < 2000 && Game.enemiesKilled < goal; i++)
            {
                Try("touch " + weapon + " Zombie(Clone)", "wait 0.1");
            }
            Assert.Equal(goal, Game.enemiesKilled);
        }

        /// <summary>
        /// Swings the melee weapon at the first object of that name until it breaks, and waits
        /// for it to go.
        /// </summary>
        protected void Break(string name)
        {
            for (int i = 0; i < 10 && Find(name).GetComponent<BoxCollider2D>().enabled; i++)
            {
                Do("touch Sword " + name);
            }
            Do("wait 1.1");
        }

        /// <summary>
        /// The name of the first breakable street object (a box or an item) still standing.
        /// </summary>
        protected static string Obstacle()
        {
            return Host.Objects.First(o => o.activeInHierarchy && o.GetComponent<BoxCollider2D>() != null && o.GetComponent<BoxCollider2D>().enabled
                && (o.GetComponent<BoxDestroy>() != null || o.GetComponent<ItemDestroy>() != null)).name;
        }

        protected void Wait(float seconds)
        {
            Do("wait " + seconds.ToString(CultureInfo.InvariantCulture));
        }

        protected static string[] Times(int count, params string[] lines)
        {
            return Enumerable.Repeat(lines, count).SelectMany(l => l).ToArray();
        }

        /// <summary>
        /// Seeds the game's random draws so that the next ones come out as the case needs.
        /// </summary>
        protected static void Seed(Func<bool> draws)
        {
            int seed = 0;
            for (UnityEngine.Random.InitState(seed); !draws(); UnityEngine.Random.InitState(++seed))
            {
            }
            UnityEngine.Random.InitState(seed);
        }

        protected static bool Saved(string key)
        {
            return PlayerPrefz.GetBool(key);
        }

        protected static int Active(string name)
        {
            return Host.Objects.Count(o => o.name == name && o.activeInHierarchy);
        }
    }
}
