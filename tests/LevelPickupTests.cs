/*
 * Plays level 1-2 through each pickup in turn: coins, a dropped coin pulled by the magnet booster,
 * a casino chip, health, ammo, a bonus gun and a blue ticket. Seed fixes which drop a kill or a
 * broken obstacle gives before each step.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LevelPickupTests : LevelPlay
    {
        [Fact]
        public void PickupsGiveCoinsPulledByTheMagnetHealthAmmoABonusGunBlueTicketsAndCasinoChips()
        {
            Booster(0, "CoinMagnet", 1);
            Level(1, 2, coins: 20);
            Round();
            Do("touch Player Coin(Clone)", "wait 0.1");
            // The 20 starting coins plus 5 from the coin make 25.
            Assert.Equal(25, Pref("PlayerCoins"));
            Assert.Equal("25", Text("CoinsText"));
            Assert.True(Shown("CoinEffect(Clone)"));
            Do("wait 1");
            Assert.False(Shown("CoinEffect(Clone)"));

            // Replays the drop's two draws: over 20 out of 100 gives a coin, while 20 or less
            // gives the casino chip below.
            Seed(() => Random.Range(0, 2) >= 0 && Random.Range(0, 100) > 20);
            Do("touch Car Zombie(Clone)", "stick 1 0", "wait 2", "stick 0 0");
            Transform coin = Find("DropCoin(Clone)").transform, player = Find("Player").transform;
            Vector3 dropped = coin.position;
            Do("wait 0.5");
            // The dropped coin does not move until the magnet is on.
            Assert.Equal(dropped, coin.position);
            Do("tap CoinMagnet MagnetBooster.ActivateMagnet", "wait 0.5");
            Assert.Equal(player.position, coin.position);
            Do("touch Player DropCoin(Clone)");
            // A dropped coin is worth 1.
            Assert.Equal(26, Pref("PlayerCoins"));
            Do("wait 3.2");
            Seed(() => Random.Range(0, 2) >= 0 && Random.Range(0, 100) <= 20);
            Do("touch Car Zombie(Clone)", "touch Player CasinoChip(Clone)", "wait 0.1");
            Assert.Equal(1, Pref("FreeSpins"));
            Assert.False(Shown("CasinoChip(Clone)"));

            Do(Times(5, "touch ZombieAttack Player"));
            // The drop draw out of 5 picks the pickup: 1 gives health, 0 ammo and 3 a bonus gun.
            Seed(() => Random.Range(0, 5) == 1);
            Break(Obstacle());
            Do("touch Player HealthPickup(Clone)", "wait 0.1");
            Assert.Equal("100", Text("HPText"));

            Seed(() => Random.Range(0, 5) == 0);
            Break(Obstacle());
            Do("touch Player AmmoPickup(Clone)");
            Assert.Equal(32, Player.bulletAmount);
            Assert.Equal(23, Player.grenadeAmount);

            Seed(() => Random.Range(0, 5) == 3);
            Break(Obstacle());
            string gun = Configurations.Instance.gunData[Get<PickUpGun>("BonusGun(Clone)").gunId].name;
            Do("touch Player BonusGun(Clone)", "wait 0.1");
            Assert.False(Shown("BonusGun(Clone)"));
            // Four switches cycle to the bonus gun.
            Do(Times(4, "tap WeaponButton WeaponGuns.SwitchGun"));
            Assert.Equal(gun, Get<WeaponGuns>("WeaponButton")._activeGun);

            // Switches back to melee so the sword can hit the slot machine.
            Do("tap Player PlayerController.SetAttack true");
            Do(Times(3, "touch Sword SlotMachine(Clone)"));
            Do("touch Player BlueTicket", "wait 0.1");
            Assert.Equal("1/3", Text("BlueTicketCounter"));
            Assert.False(Shown("BlueTicket"));
        }
    }
}
