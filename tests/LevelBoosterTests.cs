/*
 * Tests boosters during a round. Each booster is put in a slot with a stock and tapped. Its effect
 * is then read through InEffect, alongside the stock preference, its button and the cooldown
 * overlay. Other tests cover Speedboots tapped again mid-boost or with no stock, an equipped
 * booster that was never bought, and hits taken under BodyArmor or IronSuit.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class LevelBoosterTests : LevelPlay
    {
        [Theory]
        [InlineData("BodyArmor", "BodyArmourBooster.BodyArmour", 0.5, 10)]
        [InlineData("MedKit", "HealthBooster.RestoreHealth", 0.5, 1)]
        [InlineData("IntHat", "ExpMultipierBooster.ExpMultiplier", 0.5, 20)]
        [InlineData("Speedboots", "SpeedbootBooster.Speedboots", 0.5, 10)]
        [InlineData("CoinMagnet", "MagnetBooster.ActivateMagnet", 0.5, 15)]
        [InlineData("IronSuit", "IronsuitBooster.IronSuitBooster", 1.6, 20)]
        [InlineData("Swat", "SWATBooster.SwatBooster", 0.5, 5)]
        public void EquippedBoosterWorksUntilItsCooldownEndsAndItsButtonGoesWhenUsedUp(string booster, string tap, float settle, float cooldown)
        {
            // Slot index 1 is the one shown as BoosterSlot2, so slots count from zero. The single
            // use means the stock runs out on the first tap.
            Booster(1, booster, 1);
            Level(1, 1);
            Round();
            Assert.True(Shown("BoosterSlot2") && Shown(booster));
            Assert.False(Shown("BoosterSlot1") || Shown("BoosterSlot3"));
            Assert.Equal(1, Configurations.Instance.boosterData.Count(b => Shown(b.name)));
            // Five hits come before the tap so that full health (MedKit) and zero damage taken
            // (BodyArmor) cannot already hold. InEffect must start out false.
            Do(Times(5, "touch ZombieAttack Player"));
            Assert.False(InEffect(booster));

            Do("tap " + booster + " " + tap);
            // Most boosters are checked 0.5 s after the tap. IronSuit is given 1.6 s before its
            // suit and hidden head are expected.
            Wait(settle);
            Assert.Equal(0, Pref("BOOSTER_" + booster + "_AMOUNT"));
            Assert.True(InEffect(booster));
            // This lands 0.6 s after the cooldown, measured from the tap. For BodyArmor: 0.5 + (10
            // - 0.5 + 0.6) = 10.6 s. A hit then ends MedKit's full-health state as well.
            Wait(cooldown - settle + 0.6f);
            Do("touch ZombieAttack Player");
            Assert.False(InEffect(booster));
            // The stock is spent, so the button must be gone as well.
            Assert.False(Shown(booster));
        }

        private static bool InEffect(string booster)
        {
            switch (booster)
            {
                case "BodyArmor":
                    return Player.playerDamageTake == 0;
                case "MedKit":
                    return Player.playerHealth == Game.playerHP;
                case "IntHat":
                    return Get<ExpMultipierBooster>("IntHat").exp == 2;
                case "Speedboots":
                    return Player.boostSpeed == 2;
                case "CoinMagnet":
                    return Player.magnetBooster;
                case "IronSuit":
                    return Player.robotActive && Shown("Ironsuit") && !Shown("Head");
                default:
                    // Swat and any other name fall here. A shown SwatRocket clone counts as the
                    // effect.
                    return Shown("SwatRocket(Clone)");
            }
        }

        [Fact]
        public void MedKitCooldownHidesAfterItsTimeWhileUsesAreLeft()
        {
            Booster(1, "MedKit", 2);
            Level(1, 1);
            Round();
            // With two uses, the cooldown overlay is still shown 9.8 s after the tap but is gone
            // by 10.2 s. The button stays because one use is left.
            Do("tap MedKit HealthBooster.RestoreHealth", "wait 9.8");
            Assert.True(Shown("MedKitCooldown"));
            Do("wait 0.4");
            Assert.False(Shown("MedKitCooldown"));
            Assert.True(Shown("MedKit"));
        }

        [Fact]
        public void SpeedbootsTappedDuringABoostOrWhenSpentKeepTheirStock()
        {
            Booster(0, "Speedboots", 2);
            Level(1, 1);
            Round();
            // Stock 2 becomes 1: the second tap, one second into the boost, spends nothing. By
            // 10.2 s after the first tap the boost is over (boostSpeed 0). The next pair of taps
            // spends the last use, and the extra tap leaves the stock at 0.
            Do("tap Speedboots SpeedbootBooster.Speedboots", "wait 1", "tap Speedboots SpeedbootBooster.Speedboots");
            Assert.Equal(1, Pref("BOOSTER_Speedboots_AMOUNT"));
            Do("wait 9.2");
            Assert.Equal(0f, Player.boostSpeed);
            Do("tap Speedboots SpeedbootBooster.Speedboots", "wait 1", "tap Speedboots SpeedbootBooster.Speedboots");
            Assert.Equal(0, Pref("BOOSTER_Speedboots_AMOUNT"));
        }

        [Fact]
        public void AnEquippedBoosterNeverBoughtStartsWithItsConfiguredAmount()
        {
            // The shared configuration is changed in place. boosterData[5]'s amount is set back to
            // 0 in finally, even when an assertion fails.
            var boots = Configurations.Instance.boosterData[5];
            try
            {
                boots.amount = 2;
                Configurations.Instance.equipBoosters[0].boosterID = 5;
                Configurations.Instance.equipBoosters[0].boosterName = "Speedboots";
                Level(1, 1);
                Round();
                Assert.True(Shown("BoosterSlot1") && Shown("Speedboots"));
                Do("tap Speedboots SpeedbootBooster.Speedboots");
                // The configured amount of 2 becomes the starting stock, so a single tap leaves 1.
                Assert.Equal(1, Pref("BOOSTER_Speedboots_AMOUNT"));
            }
            finally
            {
                boots.amount = 0;
            }
        }

        [Theory]
        [InlineData("BodyArmor", "BodyArmourBooster.BodyArmour", 10)]
        [InlineData("IronSuit", "IronsuitBooster.IronSuitBooster", 20)]
        public void HitsWhileArmouredOrInTheIronSuitSpareThePlayer(string booster, string tap, float cooldown)
        {
            Booster(0, booster, 2);
            Level(1, 1);
            Round();
            // The tap is given 1.6 s to take effect before the hit is checked 0.1 s later. The
            // player's HP text must still read 100.
            Do("tap " + booster + " " + tap, "wait 1.6", "touch ZombieAttack Player", "wait 0.1");
            Assert.Equal("100", Text("HPText"));
            if (booster == "IronSuit")
            {
                // Under the suit the hit lands on the suit instead: its health must read 99.9, to
                // three decimal places.
                Assert.Equal(99.9f, Get<IronSuit>("Ironsuit").health, 3);
            }

            // After the cooldown the same hit costs the player 4 HP (100 to 96). The button stays
            // because one of the two uses is left.
            Wait(cooldown);
            Do("touch ZombieAttack Player", "wait 0.1");
            Assert.Equal("96", Text("HPText"));
            Assert.True(Shown(booster));
        }
    }
}
