/*
 * Breaks the level's street objects and checks what is left. Boxes and items lose HP under sword
 * hits, spawn pickups and disappear, while TNT blasts at its own spot and kills zombies caught in
 * the blast. The car driving off breaks boxes and items by touch and switches off their colliders.
 * In world 3, zombie hits wear a barrier down through three sprites, and the player standing near
 * it repairs it back to full.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LevelObstacleTests : LevelPlay
    {
        [Fact]
        public void BoxesItemsAndTntBreakUnderHitsLeavingPickupsOrABlast()
        {
            Level(1, 3);
            Round();
            // The first object carrying BoxDestroy is taken as the box.
            GameObject box = Host.Objects.First(o => o.GetComponent<BoxDestroy>() != null);
            Do("touch Sword " + box.name);
            Assert.True(box.GetComponent<BoxDestroy>().boxSlider.gameObject.activeSelf);
            Assert.Equal(25f, box.GetComponent<BoxDestroy>().boxSlider.value);
            Do("touch Sword " + box.name);
            Assert.Equal(1, Game.obstaclesDestroyed);
            Assert.False(box.GetComponent<SpriteRenderer>().enabled);
            Assert.True(box.GetComponent<BoxDestroy>().pickUPSpawner.activeSelf);
            Do("wait 1.1");
            // A destroyed Unity object compares false, so this checks the box is gone 1.1 seconds
            // after breaking.
            Assert.False(box);

            GameObject item = Host.Objects.First(o => o.GetComponent<ItemDestroy>() != null);
            Do(Times(2, "touch Sword " + item.name));
            // Two hits leave the item at 10 and uncounted; the third breaks it.
            Assert.Equal(10f, item.GetComponent<ItemDestroy>().slider.value);
            Assert.Equal(1, Game.obstaclesDestroyed);
            Do("touch Sword " + item.name);
            Assert.Equal(2, Game.obstaclesDestroyed);
            Assert.True(item.GetComponent<ItemDestroy>().pickUpSpawner.activeSelf);

            GameObject tnt = Find("TNTBox(Clone)");
            Do("touch Sword TNTBox(Clone)", "wait 0.1");
            // One hit does not set the TNT off yet, though its HP bar shows.
            Assert.Equal(0, Game.tNTBoxesDestroyed);
            Assert.True(tnt.GetComponent<TNT>().hpBar.gameObject.activeSelf);
            Do("touch Sword TNTBox(Clone)", "wait 0.1");
            Assert.Equal("1/3", Text("TntCounter"));
            Assert.False(tnt.GetComponent<SpriteRenderer>().enabled);
            Assert.Equal(tnt.transform.position, Find("Blast(Clone)").transform.position);
            Do("touch Blast(Clone) Zombie(Clone)");
            Assert.Equal(1, Game.enemiesKilled);
            // 3.6 seconds after the blast, both the TNT and the blast are gone.
            Do("wait 3.6");
            Assert.False(tnt);
            Assert.False(Shown("Blast(Clone)"));
        }

        [Fact]
        public void TheCarDrivingOffSmashesBoxesAndItemsForGood()
        {
            Level(1, 3);
            Round();
            // Clearing all three TNT meets level 1-3's main mission, which opens the car portal.
            for (int i = 0; i < 3; i++)
            {
                Do(Times(2, "touch Sword TNTBox(Clone)"));
                Do("wait 3.7");
            }
            Do("touch Player CarPortal", "wait 0.1");
            GameObject box = Host.Objects.First(o => o.GetComponent<BoxDestroy>() != null);
            GameObject item = Host.Objects.First(o => o.GetComponent<ItemDestroy>() != null);
            Do("touch Car " + box.name, "touch Car " + item.name);
            // The two car hits leave the break count at 1.
            Assert.Equal(1, Game.obstaclesDestroyed);
            Assert.True(item.GetComponent<ItemDestroy>().pickUpSpawner.activeSelf);
            Assert.All(new[] { box, item }, o => Assert.False(o.GetComponent<BoxCollider2D>().enabled || o.GetComponent<SpriteRenderer>().enabled));
            // Try returns the runner's message instead of failing; the sword cannot reach an
            // object whose collider is off.
            Assert.Equal("no contact: a collider is off", Try("touch Sword " + item.name).Trim());
        }

        [Fact]
        public void BarriersLoseHpToZombieAttacksAndThePlayerStandingByRepairsThem()
        {
            Level(3, 1);
            Round();
            Barrier barrier = Get<Barrier>("Barrier2");
            Do("touch ZombieAttack Barrier2", "wait 0.1");
            // Each zombie attack takes 5 HP.
            Assert.Equal(95f, barrier.hp);
            Assert.True(barrier.hpBar.gameObject.activeSelf);
            Assert.Contains("Hit", barrier.GetComponent<Animator>().Triggers);
            Assert.Equal("repairedBarrierImage", barrier.GetComponent<SpriteRenderer>().sprite.name);
            Do(Times(5, "touch ZombieAttack Barrier2"));
            Do("wait 0.1");
            // After six hits, at 70 HP, the barrier shows the damaged sprite; after eleven, at 45,
            // it shows the destroyed one.
            Assert.Equal("damagedBarrierImage", barrier.GetComponent<SpriteRenderer>().sprite.name);
            Do(Times(5, "touch ZombieAttack Barrier2"));
            Do("wait 0.1");
            Assert.Equal(45f, barrier.hp);
            Assert.Equal("destroyedBarrierImage", barrier.GetComponent<SpriteRenderer>().sprite.name);

            // Walking down-right for 2 seconds puts the player by the barrier, which regains HP
            // while he stands there.
            Do("stick 1 -0.25", "wait 2", "stick 0 0");
            Assert.InRange(barrier.hp, 55f, 65f);
            Do("wait 2");
            // HP rises about 10 per second, and the repaired sprite is back within the 75 to 85
            // range.
            Assert.InRange(barrier.hp, 75f, 85f);
            Assert.Equal("repairedBarrierImage", barrier.GetComponent<SpriteRenderer>().sprite.name);
            Do("wait 3");
            Assert.Equal(100f, barrier.hp);
            Assert.False(barrier.hpBar.gameObject.activeSelf);

            Do("touch Car Barrier2");
            // A car touch drops the barrier to 20 HP, which still does not fail the level.
            Assert.Equal(20f, barrier.hp);
            Assert.False(Shown("FailedPanel"));
        }
    }
}
