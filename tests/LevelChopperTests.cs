/*
 * Plays world 3's first two levels up to the chopper's arrival, checking when it shows, where it
 * hovers, its portal and its lift-off with the player. Each test opens the level through
 * LevelPlay's Level and Round, then drives the game with scripted stick, wait, touch and tap
 * lines. The saved WORLD_2LEVEL_ keys show which of the three missions were met.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LevelChopperTests : LevelPlay
    {
        [Theory]
        [InlineData(1, false, true)]
        [InlineData(2, false, false)]
        public void ChopperComesWhenTheMissionIsMetOpensItsPortalAndLiftsOffWithThePlayer(int level, bool mission2, bool mission3)
        {
            Level(3, level);
            Round();
            Transform chopper = Find("Chopper").transform;
            Assert.False(Shown("Chopper"));
            if (level == 1)
            {
                // Hold out for the 90 seconds while the barriers stand
                Do("wait 84.6");
                Assert.True(Shown("BarrierInfoPanel"));
                Assert.True(Shown("Chopper"));
                Assert.False(Shown("ChopperGfx"));
            }
            else
            {
                // Two big zombies down, the player 20 of the 30 meters away
                Do(Times(12, "touch Sword BigZombie(Clone)"));
                Do("stick 1 0", "wait 10", "stick 0 0");
                Do(Times(12, "touch Sword BigZombie(Clone)"));
                Do("wait 0.1");
                Assert.True(Shown("Chopper") && Shown("ChopperGfx"));
                // In level 2 the chopper is shown but still far below the hover height of about
                // -13.5, which it reaches 3 seconds later.
                Assert.True(chopper.position.y < -20);
            }
            Assert.False(Shown("ChopperPortal"));

            Do("wait 3");
            Assert.InRange(chopper.position.y, -13.6f, -13.4f);
            Assert.True(Shown("ChopperGfx") && Shown("ChopperPortal"));
            Assert.StartsWith("Main mission complete. Get inside UFO to escape", Text("MainMissionText"));
            Do("stick 0 1", "wait 0.5", "stick 0 0");
            Assert.Equal(7, Get<SpriteRenderer>("Fan").sortingOrder);
            Assert.Equal(6, Get<SpriteRenderer>("PortalLight").sortingOrder);

            Do("touch Player ChopperPortal", "wait 0.5");
            Assert.False(Shown("Head") || Shown("ChopperPortal"));
            Assert.True(chopper.position.y > -12);
            Assert.True(Shown("SuccessPanel"));
            // World 3 is index 2 and level n is index n - 1, so level 1 writes
            // WORLD_2LEVEL_0MISSION_0.
            Assert.True(Saved("WORLD_2LEVEL_" + (level - 1) + "MISSION_0"));
            Assert.Equal(mission2, Saved("WORLD_2LEVEL_" + (level - 1) + "MISSION_1"));
            Assert.Equal(mission3, Saved("WORLD_2LEVEL_" + (level - 1) + "MISSION_2"));
        }

        [Fact]
        public void PlayerControllerLiftsTheChopperOneStepEachCallUpToItsHeight()
        {
            Level(3, 1);
            Round();
            Transform chopper = Find("Chopper").transform;
            Player.chopper = chopper.gameObject;
            Do("tap Player PlayerController.ChopperUp");
            // One tap raises the chopper to 5/60, checked to three decimals.
            Assert.Equal(5f / 60, chopper.position.y, 3);
            chopper.position = new Vector3(chopper.position.x, 11.5f, 0);
            Do("tap Player PlayerController.ChopperUp");
            // Set to 11.5, the chopper stays there after a further tap, so the lift stops at that
            // height.
            Assert.Equal(11.5f, chopper.position.y, 3);
        }
    }
}
