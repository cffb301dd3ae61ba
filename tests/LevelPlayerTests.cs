/*
 * Drives the player in level 1-1: walking within the street, turning to face the way he goes,
 * switching between melee and guns, firing and taking hits. A theory checks each gun's ammo use
 * for a given trigger hold. Further tests cover the sniper's aiming slowdown, the grenade and
 * flashbomb effects, and an empty gun refilled by an ammo pickup. Gun puts a gun on a loadout slot
 * before the level opens.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LevelPlayerTests : LevelPlay
    {
        [Fact]
        public void PlayerWalksInsideTheStreetFacesHisWaySwitchesWeaponsFiresAndTakesHits()
        {
            // The first switch below shows Glock18, so the AK47 on slot 2 comes with the second.
            Gun(2, "AK47");
            Level(1, 1);
            Round();
            Transform player = Find("Player").transform;
            Assert.True(Shown("MeleeSelected") && Shown("Sword") && Shown("Bat"));
            Assert.False(Shown("Gun"));

            Do("stick 1 0", "wait 1");
            Assert.Equal(-6f, player.position.x, 1);
            // A positive x scale faces right and a negative one faces left.
            Assert.True(player.localScale.x > 0);
            Do("stick -1 0", "wait 0.5");
            Assert.True(player.localScale.x < 0);
            Do("stick 0 1", "wait 2");
            // Walking up stops near y -11.8, the street's limit.
            Assert.InRange(player.position.y, -11.85f, -11.75f);
            Do("stick -1 -1", "wait 8", "stick 0 0");
            Assert.InRange(player.position.x, -11.05f, -10.95f);
            // Eight seconds down-left stop at the corner around x -11 and y -18.2.
            Assert.InRange(player.position.y, -18.25f, -18.15f);

            Do("tap WeaponButton WeaponGuns.SwitchGun");
            Assert.True(Shown("GunSelected") && Shown("Glock18Model"));
            Assert.False(Shown("Sword"));
            Do("press Fire2", "wait 0.5", "release Fire2", "wait 0.1");
            Assert.Equal("11", Text("AmmoText"));
            // The Glock spends one round per press, and no bullet is active 0.1 seconds after
            // release.
            Assert.Equal(0, Active("Bullet(Clone)"));

            Do("tap WeaponButton WeaponGuns.SwitchGun", "wait 0.1");
            Assert.True(Shown("AK47Model"));
            Assert.False(Shown("Glock18Model"));
            Assert.Equal("30", Text("AmmoText"));
            Do("press Fire2", "wait 0.05");
            // The AK47 fires while the trigger is held, with a bullet out after 0.05 seconds.
            Assert.Equal(1, Active("Bullet(Clone)"));
            Do("wait 0.1", "release Fire2");
            Assert.True(Shown("BulletShell(Clone)"));

            Do("tap Player PlayerController.SetAttack true");
            Assert.True(Shown("MeleeSelected") && Shown("Sword"));
            Do("touch ZombieAttack Player", "wait 0.1");
            // One zombie hit costs 4 HP.
            Assert.Equal("96", Text("HPText"));
            Assert.Contains("PlayerHitNormal", Get<Animator>("Player").Triggers);
            Do("wait 0.3");
            Assert.True(Shown("Blood(Clone)"));
        }

        [Theory]
        [InlineData("Glock18", 1, 12, 11)]
        [InlineData("SMG", 0.5, 30, 27)]
        [InlineData("AWP", 1, 5, 4)]
        [InlineData("Grenade", 1, 3, 2)]
        [InlineData("Flashbomb", 1, 3, 2)]
        [InlineData("M3", 1, 8, 7)]
        [InlineData("Galil", 0.75, 35, 32)]
        [InlineData("Dual 96G", 1.25, 24, 21)]
        [InlineData("Chainsaw", 0.5, 100, 70)]
        [InlineData("M3 Gold", 1, 8, 7)]
        [InlineData("Minigun", 0.75, 150, 147)]
        [InlineData("Lasergun", 0.75, 50, 35)]
        [InlineData("M3 Super 90", 1, 10, 9)]
        [InlineData("Bazooka", 1, 4, 3)]
        [InlineData("AK47", 0.25, 30, 27)]
        [InlineData("M16", 0.3, 30, 27)]
        [InlineData("Little Friend", 1, 6, 5)]
        [InlineData("M41A", 0.25, 40, 37)]
        [InlineData("Flamethrower", 0.75, 100, 97)]
        public void EveryGunSpendsItsAmmoAtItsRate(string gun, float hold, int clip, int left)
        {
            // An automatic gun held for two and a half of its fire periods shoots three times
            Gun(1, gun);
            Level(1, 1);
            Round();
            Do("tap WeaponButton WeaponGuns.SwitchGun", "wait 0.1");
            Assert.Equal(clip.ToString(), Text("AmmoText"));
            Do("press Fire2");
            Wait(hold);
            Do("release Fire2", "wait 0.6");
            // The rounds left give the count spent, for example Dual 96G going from 24 to 21 after
            // 1.25 seconds; Chainsaw and Lasergun lose 30 and 15.
            Assert.Equal(left.ToString(), Text("AmmoText"));
        }

        [Fact]
        public void SniperRifleSlowsThePlayerWhileAimingAndNoLongerAfterItsShot()
        {
            Gun(1, "AWP");
            Level(1, 1);
            Round();
            Transform player = Find("Player").transform;
            // Aiming starts before the walk, so x is read after a slowed second.
            Do("tap WeaponButton WeaponGuns.SwitchGun", "press Fire2", "wait 0.5", "stick 1 0", "wait 1");
            float x = player.position.x;
            Do("release Fire2", "wait 1", "stick 0 0");
            Assert.Equal("4", Text("AmmoText"));
            Assert.False(Get<Animator>("Player").GetBool("Aim"));
            // After the shot the player covers 2 units in a second, his speed without aiming.
            Assert.Equal(x + 2f, player.position.x, 1);
        }

        [Fact]
        public void ThrownGrenadeBlastsZombiesAndAFlashbombBlindsThem()
        {
            Gun(1, "Grenade");
            Gun(2, "Flashbomb");
            Level(1, 1);
            Round();
            Do("wait 1", "tap WeaponButton WeaponGuns.SwitchGun", "press Fire2", "wait 0.55", "release Fire2");
            Assert.True(Shown("Grenade(Clone)"));
            // The grenade blasts only later, when 1.6 more seconds bring the blast that kills a
            // zombie.
            Assert.False(Shown("Blast(Clone)"));
            Do("wait 1.6", "touch Blast(Clone) Zombie(Clone)");
            Assert.Equal(1, Game.enemiesKilled);

            Do("tap WeaponButton WeaponGuns.SwitchGun", "press Fire2", "wait 0.1", "release Fire2", "wait 2.2");
            Assert.True(Shown("FlashEffect(Clone)"));
            Assert.True(Player.flashbombActive);
            Transform zombie = Find("Zombie(Clone)").transform;
            Vector3 at = zombie.position;
            Do("wait 1");
            // A blinded zombie stays still.
            Assert.Equal(at, zombie.position);
            Assert.Contains("ZombieBlind", zombie.GetComponent<Animator>().Triggers);
            Do("wait 2.5");
            // The flash's effect ends within 2.5 more seconds.
            Assert.False(Player.flashbombActive);
        }

        [Fact]
        public void GunOutOfAmmoFiresNothingUntilAnAmmoPickup()
        {
            Level(1, 1);
            Round();
            Do("tap WeaponButton WeaponGuns.SwitchGun");
            // Twelve presses empty the Glock's 12-round clip.
            Do(Times(12, "press Fire2", "wait 0.05", "release Fire2", "wait 0.2"));
            Assert.Equal("0", Text("AmmoText"));
            Do("press Fire2", "wait 0.05");
            Assert.Equal(0, Active("Bullet(Clone)"));
            Assert.Equal("0", Text("AmmoText"));
            Do("release Fire2");

            Do("tap Player PlayerController.SetAttack true");
            // A drop draw of 0 gives an ammo pickup.
            Seed(() => Random.Range(0, 5) == 0);
            Break(Obstacle());
            Do("touch Player AmmoPickup(Clone)", "tap WeaponButton WeaponGuns.SwitchGun", "press Fire2", "wait 0.05", "release Fire2");
            // One shot after the pickup leaves 19.
            Assert.Equal("19", Text("AmmoText"));
        }
    }
}
