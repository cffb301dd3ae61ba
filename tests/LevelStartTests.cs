/*
 * Plays level 1-1 from its start and checks, at set moments, the mission texts and HUD, the car
 * driving in with the camera tracking it, and the countdown that unlocks the controls and starts
 * the spawner and stopwatch. It then checks that the camera switches to the player and that the
 * parallax layers scroll. Each Do("wait ...") advances simulated time, and the waits add up, so
 * moving one shifts the moment every later check sees.
 */
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

namespace Tests
{
    public class LevelStartTests : LevelPlay
    {
        [Fact]
        public void LevelSetsUpItsMissionsCountsDownDrivesTheCarInAndHandsTheCameraToThePlayer()
        {
            Level(1, 1);
            Transform car = Find("Car").transform, camera = Find("MainCamera").transform, player = Find("Player").transform;
            Assert.Equal("Kill 10 zombies", Text("MainMissionText"));
            Assert.Equal("Finish with 50% health", Text("SuccessMission2"));
            Assert.Equal("Collect 10 coins", Text("FailedMission3"));
            Assert.True(Shown("ZombieCounter"));
            Assert.False(Shown("TimerUI") || Shown("DistanceCounter") || Shown("BlueTicketCounter"));
            Assert.True(Shown("DisableControls"));
            Assert.False(Shown("Head"));
            Assert.Equal("Sky1", Get<SpriteRenderer>("Sky").sprite.name);
            Assert.True(Shown("Rain"));
            // The level starts with four props active in total; only the sum over the four prop
            // kinds is checked, not how many there are of each.
            Assert.Equal(4, Active("Cylinder(Clone)") + Active("TrashCan(Clone)") + Active("LetterBox(Clone)") + Active("Television(Clone)"));

            Do("wait 1");
            Assert.InRange(car.position.x, -20f, 0f);
            // One second in, the camera still follows the car, matching its x to two decimal
            // places.
            Assert.Equal(car.position.x, camera.position.x, 2);
            Assert.Equal(0f, Get<StopwatchTimer>("Stopwatch").seconds);
            Assert.False(Shown("EnemySpawner"));

            Do("wait 2.1");
            Assert.False(Shown("DisableControls"));
            Assert.True(Shown("EnemySpawner"));
            Assert.Equal(Car.CarState.Stop, Car.currentCarState);
            // Total elapsed time is now 3.1 s, and the stopwatch reads 0.01 to 0.2, so it started
            // only shortly before, near when the controls unlocked.
            Assert.InRange(Get<StopwatchTimer>("Stopwatch").seconds, 0.01f, 0.2f);

            Do("wait 2.5");
            Assert.True(Shown("Head"));
            Assert.Same(player.gameObject, Get<CameraFollow>("MainCamera").target);
            Assert.InRange(camera.position.y, -14.14f, -12.45f);
            Assert.Equal(Car.CarState.End, Car.currentCarState);
            // Layer positions are sampled before the player moves, so the parallax check below
            // compares how far each layer moved rather than where it ends up.
            float layer1 = Find("Layer1").transform.position.x, layer3 = Find("Layer3").transform.position.x;
            Do("stick 1 0.1", "wait 6");
            Assert.Equal(player.position.x, camera.position.x, 2);
            Assert.InRange(camera.position.y, -14.14f, -12.45f);
            // Layer1 must end left of where it was, and Layer3 must move left by more than Layer1
            // does.
            Assert.True(Find("Layer3").transform.position.x - layer3 < Find("Layer1").transform.position.x - layer1);
            Assert.True(Find("Layer1").transform.position.x < layer1);
            Assert.Equal(1, Get<SortingGroup>("Car").sortingOrder);
            Assert.Equal("0 / 10", Text("ZombieCounter"));
            Assert.Equal("100", Text("HPText"));
        }
    }
}
