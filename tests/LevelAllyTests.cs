/*
 * Tests the backup friends in play. A chosen friend is the only one shown, fires its own kind of
 * shot at a zombie at a set time, and loses health to zombie hits. After twenty hits its slot is
 * cleared, a cooldown key is stored and it leaves. A second test gives Rock no flashbombs and
 * checks that it never blinds a zombie.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LevelAllyTests : LevelPlay
    {
        [Theory]
        [InlineData("Rock", "Flashbomb(Clone)", 13)]
        [InlineData("Ninja", "Bullet(Clone)", 8)]
        [InlineData("Caveman", "Bullet(Clone)", 8)]
        [InlineData("T101", "Bullet(Clone)", 8)]
        public void ChosenBackupFriendShootsAtTheZombiesUntilItFalls(string friend, string shot, float at)
        {
            // The friend looks for a zombie every five seconds from the round's start, and fires
            // at it at its own rate
            PlayerPrefs.SetString("FriendSlot", friend);
            Level(3, 1);
            Assert.Equal(new[] { friend }, Scenes.Friends.Where(Shown));
            // The shot is checked on each side of `at`: none after waiting `at` - 0.2 seconds, and
            // one 0.3 seconds later. For Rock that means nothing by 12.8 s and a Flashbomb clone
            // by 13.1 s.
            Wait(at - 0.2f);
            Assert.False(Shown(shot));
            Do("wait 0.3");
            Assert.True(Shown(shot));
            // T101 is read through SupportCharacterT; the other three share SupportCharacter. Both
            // expose targetEnemy and hpBar.
            GameObject target = friend == "T101" ? Get<SupportCharacterT>(friend).targetEnemy : Get<SupportCharacter>(friend).targetEnemy;
            Assert.Equal("Zombie(Clone)", target.name);

            // A single zombie hit brings up the friend's health bar, which must then read 95.
            Do("touch ZombieAttack " + friend);
            Assert.True(Shown("hpBar"));
            Assert.Equal(95f, (friend == "T101" ? Get<SupportCharacterT>(friend).hpBar : Get<SupportCharacter>(friend).hpBar).value);
            // Nineteen more hits make twenty in all. By then the FriendSlot preference must be
            // empty and a cooldown key named after the friend must exist.
            Do(Times(19, "touch ZombieAttack " + friend));
            Assert.Equal("", PlayerPrefs.GetString("FriendSlot"));
            Assert.True(PlayerPrefs.HasKey(friend + "CooldownTime"));
            // The friend must no longer be shown 2.6 seconds after the last hit.
            Do("wait 2.6");
            Assert.False(Shown(friend));
        }

        [Fact]
        public void RockOutOfFlashbombsBlindsNoZombie()
        {
            PlayerPrefs.SetString("FriendSlot", "Rock");
            Level(1, 1);
            Round();
            SupportCharacter rock = Get<SupportCharacter>("Rock");
            // Ammo is emptied only after the round has started, so any flashbomb would have to be
            // thrown with none left.
            rock.ammoAmount = 0;
            // Walking off makes Rock chase its zombie through its throwing range
            Do("stick 1 0");
            // The check runs every 0.1 s for sixty steps (six seconds), so a flashbomb that is
            // active only briefly would still fail the test.
            for (int i = 0; i < 60; i++)
            {
                Do("wait 0.1");
                Assert.False(Player.flashbombActive);
            }
            // ammoFireTime must have risen above zero during the walk, yet no Flashbomb clone may
            // be shown at the end.
            Assert.True(rock.ammoFireTime > 0);
            Assert.False(Shown("Flashbomb(Clone)"));
        }
    }
}
