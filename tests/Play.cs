using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts the game afresh, as the example does, with its own save folder, and acts
    /// through the example's commands. No script may throw on the way.
    /// </summary>
    public abstract class Play : IDisposable
    {
        private readonly StringWriter said = new StringWriter();
        private readonly Commands commands;
        protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected Play()
        {
            Host.Reset(SaveFolder);
            Host.Log = TextWriter.Null;
            Scenes.Register();
            foreach (equippedBoosters slot in Configurations.Instance.equipBoosters)
            {
                slot.boosterID = -1;
                slot.boosterName = string.Empty;
            }
            Store.InAppStore.AnswerPaid(false);
            commands = new Commands(said);
            Host.Start(0);
        }

        /// <summary>
        /// Runs commands, one a line, and returns what they printed; none may answer an error.
        /// </summary>
        protected string Do(params string[] lines)
        {
            string answer = Try(lines);
            Assert.DoesNotContain("error:", answer);
            return answer;
        }

        /// <summary>
        /// Runs commands that may find nothing to act on, such as a hit on a zombie that is gone.
        /// </summary>
        protected string Try(params string[] lines)
        {
            said.GetStringBuilder().Clear();
            foreach (string line in lines)
            {
                commands.Run(line);
            }
            Assert.Empty(Host.Errors);
            return said.ToString();
        }

        protected static GameObject Find(string name)
        {
            return Commands.Find(name, true);
        }

        protected static T Get<T>(string name)
        {
            return Find(name).GetComponent<T>();
        }

        protected static string Text(string name)
        {
            return Get<UnityEngine.UI.Text>(name).text;
        }

        protected static bool Shown(string name)
        {
            return Host.Objects.Any(o => o.name == name && o.activeInHierarchy);
        }

        protected static int Pref(string key)
        {
            return PlayerPrefs.GetInt(key);
        }

        protected void Menu(int coins = 0, int cash = 0)
        {
            PlayerPrefs.SetInt("PlayerCoins", coins);
            PlayerPrefs.SetInt("PlayerCash", cash);
            Do("wait 1");
        }

        public void Dispose()
        {
            Assert.Empty(Host.Errors);
            Host.Reset();
            if (Directory.Exists(SaveFolder))
            {
                Directory.Delete(SaveFolder, true);
            }
        }
    }
}
