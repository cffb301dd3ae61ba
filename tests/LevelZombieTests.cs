/*
 * Exercises zombies in level play: waves created ahead of showing them, rising with the collider
 * off, chasing and attacking the player, taking damage from each weapon, and dying with a drop, XP
 * and saved counters. One parameterised test sends each weapon through a single hit. Another
 * changes the spawner's wave and its pool setting before the round starts. The last follows big
 * zombies in level 3-2. All timings are cumulative simulated seconds, so later waits depend on
 * earlier ones.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LevelZombieTests : LevelPlay
    {
        [Fact]
        public void WavesOfZombiesRiseChaseAttackAndDieWithDropsAndXp()
        {
            Level(1, 1);
            Do("wait 3.5");
            // At 3.5 s the first wave's five zombies already exist in the scene, but none is
            // active yet.
            Assert.Equal(5, Host.Objects.Count(o => o.name == "Zombie(Clone)"));
            Assert.Equal(0, Active("Zombie(Clone)"));

            Do("wait 1.5");
            GameObject zombie = Find("Zombie(Clone)");
            // A zombie is first shown with its collider off and gets it back 1.2 seconds later.
            Assert.False(zombie.GetComponent<BoxCollider2D>().enabled);
            Do("wait 1.2");
            Assert.True(zombie.GetComponent<BoxCollider2D>().enabled);
            Transform player = Find("Player").transform;
            float distance = Vector3.Distance(zombie.transform.position, player.position);
            Do("wait 0.5");
            Assert.True(Vector3.Distance(zombie.transform.position, player.position) < distance);
            Do("wait 4");
            Assert.Equal(3, Active("Zombie(Clone)"));
            // By now the zombie has reached the player, so its attack flag is set on its animator.
            Assert.True(zombie.GetComponent<Animator>().GetBool("ZombieAttack"));
            Do("touch ZombieAttack Player", "wait 0.1");
            // A single zombie attack takes 4 health: 100 becomes 96.
            Assert.Equal("96", Text("HPText"));

            Do("touch Sword Zombie(Clone)");
            Assert.True(zombie.GetComponent<Enemy>().enemyHPBar.gameObject.activeSelf);
            // One sword hit leaves 75, and the health bar shows the same value; three more hits
            // kill the zombie.
            Assert.Equal(75f, zombie.GetComponent<Enemy>().enemyHPBar.value);
            Do(Times(3, "touch Sword Zombie(Clone)"));
            Assert.Equal(1, Game.enemiesKilled);
            // A kill makes exactly one drop, either a coin or a casino chip.
            Assert.Equal(1, Active("DropCoin(Clone)") + Active("CasinoChip(Clone)"));
            Do("wait 0.1");
            Assert.True(Shown("Exp3"));
            // A kill gives 3 XP, shown by the Exp3 popup, and adds one to the saved kill count.
            Assert.Equal(3, Pref("PlayerExp"));
            Assert.Equal(1, Pref("PlayerKills"));
            Do("wait 1.1");
            // The dead zombie is deactivated about 1.2 s after the kill, leaving two of the wave
            // active.
            Assert.False(zombie.activeSelf);
            Assert.Equal(2, Active("Zombie(Clone)"));

            KillZombies(2);
            Do("wait 4.5");
            Assert.True(Active("Zombie(Clone)") > 0);
            // Once the first wave is cleared, the spawner's nextWave index points at the second
            // wave.
            Assert.Equal(1, Get<Spawner>("EnemySpawner").nextWave);
            // Fresh from the pool or reused, each has the second wave's health, and its bar spans it
            Do("wait 1");
            Assert.Equal(5, Active("Zombie(Clone)"));
            Assert.All(Host.Objects.Where(o => o.name == "Zombie(Clone)" && o.activeSelf).Select(o => o.GetComponent<Enemy>()),
                z => Assert.Equal(new[] { 150f, 150f }, new[] { z.enemyHealth, z.enemyHPBar.maxValue }));
        }

        [Theory]
        [InlineData(null, "Sword", 75)]
        [InlineData("Glock18", "Bullet(Clone)", 75)]
        [InlineData("Lasergun", "LaserShot(Clone)", 60)]
        [InlineData("Chainsaw", "ChainsawBlade", 90)]
        [InlineData("Bazooka", "Blast(Clone)", 0)]
        [InlineData(null, "Car", 0)]
        [InlineData("Rock", "RockBlade", 50)]
        public void EveryWeaponHitsAZombieForItsDamage(string weapon, string hit, float health)
        {
            // Rock is stored as the friend in FriendSlot rather than as a gun, so it also skips
            // the weapon switch below.
            if (weapon == "Rock")
            {
                PlayerPrefs.SetString("FriendSlot", weapon);
            }
            else if (weapon != null)
            {
                Gun(1, weapon);
            }
            Level(1, 1);
            Round();
            Do("wait 1.5");
            Enemy zombie = Get<Enemy>("Zombie(Clone)");
            if (weapon != null && weapon != "Rock")
            {
                // Switches to the gun and holds Fire2 for 0.05 s so a shot object exists to touch
                // the zombie; Fire2 is released after the hit.
                Do("tap WeaponButton WeaponGuns.SwitchGun", "press Fire2", "wait 0.05");
            }
            if (weapon == "Bazooka")
            {
                // The rocket touches the zombie first, and the Blast that is touched next must
                // leave 0 health.
                Do("touch Rocket(Clone) Zombie(Clone)");
            }
            Do("touch " + hit + " Zombie(Clone)", "release Fire2");
            Assert.Equal(health, zombie.enemyHealth);
            // Health at 0 must count as exactly one kill; any health left means none.
            Assert.Equal(health > 0 ? 0 : 1, Game.enemiesKilled);
        }

        [Theory]
        [InlineData(true, 7)]
        [InlineData(false, 5)]
        public void PoolGrowsForABigWaveOrRunsDry(bool willGrow, int zombies)
        {
            Level(1, 1);
            // The first wave is raised to seven zombies, spawned at rate 4, before Round starts.
            Get<Spawner>("EnemySpawner").waves[0].count = 7;
            Get<Spawner>("EnemySpawner").waves[0].rateToSpawnEnemies = 4;
            Get<NewObjectPoolerScript>("EnemySpawner").willGrow = willGrow;
            Round();
            Do("wait 2");
            // With willGrow the pool makes two more objects to reach seven; without it, spawning
            // stops at the five that exist, as both the active and the total counts show.
            Assert.Equal(zombies, Active("Zombie(Clone)"));
            Assert.Equal(zombies, Host.Objects.Count(o => o.name == "Zombie(Clone)"));
        }

        [Fact]
        public void BigZombiesComeOneAtATimeTakeGunDamageAndDropACoinPack()
        {
            Level(3, 2);
            Do("wait 4.7");
            // No big zombie is shown at 4.7 s; by 5.2 s one is there.
            Assert.False(Shown("BigZombie(Clone)"));
            Do("wait 0.5");
            BigEnemy big = Get<BigEnemy>("BigZombie(Clone)");
            // The level needs two big zombies, and none has been killed yet.
            Assert.Equal("0 / 2", Text("BigZombieCounter"));
            Vector3 at = big.transform.position;
            Do("wait 1");
            Assert.True(Vector3.Distance(big.transform.position, Find("Player").transform.position) < Vector3.Distance(at, Find("Player").transform.position));

            Do("touch Sword BigZombie(Clone)");
            // One sword hit leaves 275 health and stops the big zombie, setting its move speed to
            // 0.
            Assert.Equal(275f, big.enemyHealth);
            Assert.Equal(0f, big.zombieMoveSpeed);
            Do("touch BigZombieAttack Player", "wait 0.1");
            // A big zombie attack takes 10 health.
            Assert.Equal("90", Text("HPText"));
            Do("wait 10");
            // Ten seconds later there is still only one, so the next does not come while this one
            // lives.
            Assert.Equal(1, Active("BigZombie(Clone)"));

            // Eleven more sword hits kill it; the kill adds 100 XP and counts toward the two.
            Do(Times(11, "touch Sword BigZombie(Clone)"));
            Do("wait 0.1");
            Assert.Equal("1 / 2", Text("BigZombieCounter"));
            Assert.Equal(100, Pref("PlayerExp"));
            Assert.Equal("+100 XP", Text("expText"));
            Do("wait 1.3");
            Assert.True(Shown("CoinPack(Clone)"));
            // The coin pack appears 1.3 s after the kill, and touching it with the player adds 10
            // coins.
            Do("touch Player CoinPack(Clone)");
            Assert.Equal(10, Pref("PlayerCoins"));
            Do("wait 0.2");
            Assert.False(Shown("BigZombie(Clone)"));
            Do("wait 10");
            // The dead big zombie is gone 0.2 s later, and the next one appears within ten more
            // seconds.
            Assert.True(Shown("BigZombie(Clone)"));
        }
    }
}
