/*
 * Checks how a level ends. Meeting the main mission brings the car portal, and entering it saves
 * stars, coins, experience and unlocks. Death or a fallen barrier brings the failed panel instead.
 * Other tests cover pausing, retrying, the once-per-mission star count, and level-ups with their
 * lasting health bonus. Mission results are read back from WORLD_{w}LEVEL_{l}MISSION_{m} keys with
 * zero-based indexes, and PlayToTheGoal holds one scripted route per level, chosen by world * 10 +
 * level.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LevelEndTests : LevelPlay
    {
        [Fact]
        public void MetMainMissionCallsTheCarAndEscapingSavesStarsUnlockRewardAndTheFriendsCooldown()
        {
            // A friend in the slot makes escaping start a cooldown under RockCooldownTime and
            // empty the slot, as the asserts below show.
            PlayerPrefs.SetString("FriendSlot", "Rock");
            Level(1, 1, coins: 100);
            Round();
            // Nine kills leave the portal hidden; the tenth meets the mission.
            KillZombies(9);
            Assert.False(Shown("CarPortal"));

            KillZombies(1);
            Do("wait 0.1");
            Assert.True(Shown("CarPortal"));
            Assert.Equal("Main mission completed! Get inside back of car to escape!!", Text("MainMissionText"));
            Assert.True(Shown("RightArrow"));

            Do("touch Player CarPortal", "wait 1.1");
            Assert.False(Shown("Head"));
            Assert.Equal(Car.CarState.Go, Car.currentCarState);
            Assert.True(Shown("SuccessPanel"));
            Assert.True(Game.paused);
            // Starting from 100 coins, the 50 reward gives the 150 checked in PlayerCoins and
            // later on the menu.
            Assert.Equal("50", Text("SuccessCoins"));
            Assert.Equal("30", Text("SuccessExp"));
            Assert.Equal("StarFull StarFull StarEmpty", string.Join(" ", Get<Image>("SuccessStar1").sprite.name,
                Get<Image>("SuccessStar2").sprite.name, Get<Image>("SuccessStar3").sprite.name));
            Assert.Equal(150, Pref("PlayerCoins"));
            Assert.Equal(2, Pref("TotalStars"));
            Assert.True(Saved("WORLD_0LEVEL_0MISSION_0") && Saved("WORLD_0LEVEL_0MISSION_1"));
            Assert.False(Saved("WORLD_0LEVEL_0MISSION_2"));
            Assert.True(PlayerPrefs.HasKey("RockCooldownTime"));
            Assert.Equal("", PlayerPrefs.GetString("FriendSlot"));

            // After NextLevel, MenuUI's screen 1 shows the level items, where only the next level
            // has been unlocked.
            Do("tap GameManager GameManager.NextLevel", "wait 1", "tap MenuUI MenuUI.ShowScreen 1", "wait 1");
            Assert.True(Get<LevelItem>("Level1-2").isUnlocked);
            Assert.False(Get<LevelItem>("Level1-3").isUnlocked);
            Assert.Equal("150", Text("playerCoinText"));
        }

        [Theory]
        [InlineData(1, 2, "BlueTicketCounter", "3/3", false, true)]
        [InlineData(1, 3, "TntCounter", "3/3", true, true)]
        [InlineData(2, 1, "TimerUI", null, false, true)]
        [InlineData(2, 2, "DistanceCounter", "100", false, false)]
        [InlineData(2, 3, "DistanceCounter", "50", false, true)]
        public void MainMissionGoalCallsTheCarAndASideMissionStarsOnlyWhenMet(int world, int level, string counter, string done, bool mission2, bool mission3)
        {
            Level(world, level);
            Round();
            Assert.True(Shown(counter));
            // Exactly one of the five goal counters is active in each level.
            Assert.Equal(1, Active("ZombieCounter") + Active("TimerUI") + Active("DistanceCounter") + Active("BlueTicketCounter") + Active("TntCounter"));
            Assert.False(Shown("CarPortal"));

            // Packs world and level into one number, so world 2 level 3 becomes 23 in
            // PlayToTheGoal's switch.
            PlayToTheGoal(world * 10 + level);
            Assert.True(Shown("CarPortal"));
            // TimerUI has no count to read, so its null skips the text check.
            Assert.Equal(done, done == null ? null : Text(counter));

            Do("touch Player CarPortal");
            string key = string.Format("WORLD_{0}LEVEL_{1}MISSION_", world - 1, level - 1);
            Assert.True(Saved(key + 0));
            Assert.Equal(mission2, Saved(key + 1));
            Assert.Equal(mission3, Saved(key + 2));
        }

        private void PlayToTheGoal(int worldAndLevel)
        {
            // A value with no case, such as 11, runs only the closing wait.
            switch (worldAndLevel)
            {
                case 12:
                    // Five zombies down with the bat, but the M3 left unused
                    KillZombies(5);
                    for (int i = 0; i < 3; i++)
                    {
                        // Three sword hits on the slot machine drop a blue ticket; three rounds
                        // fill the counter to 3/3.
                        Do(Times(3, "touch Sword SlotMachine(Clone)"));
                        Do("touch Player BlueTicket", "wait 1.1");
                    }
                    break;
                case 13:
                    // Three obstacles down, well within the time
                    for (int i = 0; i < 3; i++)
                    {
                        Break(Obstacle());
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        // Two hits set each TNT off, and 3.7 seconds let it go before the next
                        // one.
                        Do(Times(2, "touch Sword TNTBox(Clone)"));
                        Do("wait 3.7");
                    }
                    break;
                case 21:
                    // No zombie killed and no hit taken
                    Do("wait 55");
                    break;
                case 22:
                    // Walking past the street's coins without taking them
                    Do("stick 1 0", "wait 51");
                    break;
                case 23:
                    // Grandpa hit eleven times on his way: 45 health
                    Do(Times(11, "touch ZombieAttack Grandpa"));
                    Do("wait 50");
                    break;
            }
            // Gives the car portal a moment to show before the caller checks it.
            Do("wait 0.1");
        }

        [Fact]
        public void StarsCountOncePerMissionAcrossReplays()
        {
            Level(2, 1);
            Round();
            // Taking 18 hits loses the no-hit side mission, so only the main mission's star is
            // counted.
            Do(Times(18, "touch ZombieAttack Player"));
            Do("wait 55", "touch Player CarPortal");
            Assert.Equal(1, Pref("TotalStars"));
            Assert.False(Saved("WORLD_1LEVEL_0MISSION_2"));

            Do("tap GameManager GameManager.RetryLevel", "wait 0.1");
            Round();
            Do("wait 55", "touch Player CarPortal");
            Assert.True(Saved("WORLD_1LEVEL_0MISSION_2"));
            // The replay adds only mission 2's star; the main mission met again does not count
            // twice, so the total is 2, not 3.
            Assert.Equal(2, Pref("TotalStars"));
        }

        [Theory]
        [InlineData(1, 1, "Player", 25)]
        [InlineData(2, 3, "Grandpa", 20)]
        [InlineData(3, 1, "Barrier2", 20)]
        public void DeathOrAFallenBarrierFailsTheLevelAndRetryStartsItAgain(int world, int level, string hit, int hits)
        {
            Level(world, level);
            Round();
            // 25 hits kill the player; 20 bring down Grandpa or the barrier.
            Do(Times(hits, "touch ZombieAttack " + hit));
            Assert.False(Shown("FailedPanel"));
            // The failed panel comes only after about 3 seconds.
            Do("wait 3.1");
            Assert.True(Shown("FailedPanel"));
            Assert.False(Shown("MobileControls"));
            // Failed once: no later call opens the closed panel again
            Do("tap FailedPanel GameObject.SetActive false", "wait 0.5");
            Assert.False(Shown("FailedPanel"));
            Assert.Equal("StarEmpty", Get<Image>("FailedStar1").sprite.name);
            Assert.Equal(0, Pref("TotalStars"));
            Do("wait 2");
            Assert.True(Game.paused);
            // PlayerDeath counts only the player's own death, not Grandpa's or a barrier's fall.
            Assert.Equal(hit == "Player" ? 1 : 0, Pref("PlayerDeath"));

            Do("tap GameManager GameManager.RetryLevel", "wait 0.1");
            Assert.False(Shown("FailedPanel"));
            Assert.True(Shown("DisableControls"));
            Round();
            // The retried level starts again at 100 HP.
            Assert.Equal("100", Text("HPText"));
        }

        [Fact]
        public void PauseFreezesTheLevelUntilResumed()
        {
            Level(2, 1);
            Round();
            // Escape opens the pause screen; the second escape below closes it.
            Do("key escape", "wait 2");
            Assert.True(Shown("PauseScreen"));
            Assert.False(Shown("MobileControls"));
            string time = Text("TimerSeconds");
            Vector3 zombie = Find("Zombie(Clone)").transform.position;
            Do("wait 2");
            Assert.Equal(time, Text("TimerSeconds"));
            // While paused, the timer text and a zombie's position stay the same for 2 seconds.
            Assert.Equal(zombie, Find("Zombie(Clone)").transform.position);

            Do("key escape", "wait 2");
            Assert.False(Shown("PauseScreen"));
            Assert.NotEqual(time, Text("TimerSeconds"));

            Do("tap GameManager GameManager.PauseGame", "wait 1");
            Assert.Equal(0f, Time.timeScale);
            Do("tap GameManager GameManager.ResumeGame", "wait 1");
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Shown("MobileControls"));

            // Retry from the pause screen loads MainMenu and puts the time scale back to 1.
            Do("tap GameManager GameManager.PauseGame", "tap GameManager GameManager.Retry", "wait 1");
            Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void LevelUpsComeAtDoublingXpAndTheirHealthBonusStays()
        {
            Level(1, 1);
            Round();
            // Kills by the car count like sword kills; four of them give level 1.
            KillZombies(3, "Car");
            Assert.Equal(0, Game.playerLevel);
            KillZombies(1, "Car");
            Do("wait 0.1");
            Assert.Equal(1, Pref("PlayerLevel"));
            Assert.Equal(20, Pref("ToNextLevel"));
            // Each level adds 5 HP: 105 at level 1, and a PlayerHPBonus of 10 at level 2.
            Assert.Equal("105", Text("HPText"));
            Assert.True(Shown("LevelUpEffect(Clone)"));

            KillZombies(2, "Car");
            Do("wait 0.1");
            Assert.Equal(1, Pref("PlayerLevel"));
            KillZombies(1, "Car");
            Do("wait 0.1");
            Assert.Equal(2, Pref("PlayerLevel"));
            // The experience needed doubles, from 20 after level 1 to 40 after level 2; three more
            // kills reach level 2.
            Assert.Equal(40, Pref("ToNextLevel"));
            Assert.Equal(10, Pref("PlayerHPBonus"));

            Do("tap GameManager GameManager.RetryLevel", "wait 0.1");
            Round();
            // The bonus outlives a retry, so max HP starts at 100 + 10.
            Assert.Equal("110", Text("HPText"));
            Assert.Equal(110f, Get<Slider>("HPBar").maxValue);
        }
    }
}
