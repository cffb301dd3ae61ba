/*
 * Registers the game's four scenes by build index and name and supplies the small builders every
 * scene uses. A scene build clears the root list, runs its builder, then passes each recorded root
 * to Blanks.Fill; Obj records each object made without a parent, so objects made through Obj
 * during a build sit under some recorded root. Make, Many, Sprites and Stars are shorthands over
 * Obj and AddComponent, and Prefab builds a template the same way through Host.Prefab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The game's scenes, built in code from its real components with the values a scene file
    /// would hold, and registered by build index and name as a build's settings would be.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>
        /// Menu makes one Sound per name here, each with a clip of that name.
        /// </summary>
        public static readonly string[] SoundNames =
        {
            "AK47", "Buy", "Chainsaw", "Chopper", "Click", "Collect", "Dual", "Flamethrower", "Flashbomb", "Galil", "Glock18",
            "Heal", "Ironman", "Laser", "LaserDeath", "Lose", "M3", "M41A", "Magnet", "MeleeAttack", "MeleeAttack2", "Minigun",
            "ObstacleDestroy", "OutAmmo", "PlayerDeath", "PlayerHurt", "Reload", "SMG", "SlotLose", "SlotWin", "SlotsStop",
            "Sniper", "Speedboots", "WeaponSwitch", "Win", "ZombieAttack", "ZombieAttack2", "ZombieAttack3", "ZombieAttack4",
            "ZombieBreathe1", "ZombieBreathe2", "ZombieBreathe3", "ZombieDeath", "ZombieRise"
        };

        /// <summary>
        /// Order matters: Menu builds friend buttons and backup characters from this list in the
        /// same order.
        /// </summary>
        public static readonly string[] Friends = { "Rock", "T101", "Ninja", "Caveman" };

        /// <summary>
        /// Parentless objects made by Obj during the current build; Scene clears it first, so it
        /// holds only the latest scene's roots.
        /// </summary>
        private static readonly List<GameObject> roots = new List<GameObject>();

        public static void Register()
        {
            // World and Chopper share the Level builder and differ only in the flag it receives.
            Host.AddScene(0, "Loading", () => Scene(Loading));
            Host.AddScene(1, "MainMenu", () => Scene(Menu));
            Host.AddScene(2, "World", () => Scene(() => Level(false)));
            Host.AddScene(3, "Chopper", () => Scene(() => Level(true)));
        }

        /// <summary>
        /// An object's name in the scene: the game's name without spaces.
        /// </summary>
        public static string Name(string name)
        {
            return name.Replace(" ", string.Empty);
        }

        private static void Scene(Action build)
        {
            roots.Clear();
            build();
            // Loops over a snapshot, so roots added while filling are neither visited nor able to
            // break the enumeration.
            foreach (GameObject root in roots.ToArray())
            {
                Blanks.Fill(root);
            }
        }

        private static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null, bool rect = false)
        {
            GameObject go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            if (parent != null)
            {
                // Children are placed at their parent's origin and are never recorded as roots.
                go.transform.parent = parent.transform;
                go.transform.localPosition = Vector3.zero;
            }
            else
            {
                roots.Add(go);
            }
            if (tag != null)
            {
                go.tag = tag;
            }
            go.SetActive(active);
            return go;
        }

        private static GameObject At(GameObject go, float x, float y)
        {
            go.transform.position = new Vector3(x, y, 0);
            return go;
        }

        private static T Add<T>(GameObject go) where T : Component
        {
            return go.AddComponent<T>();
        }

        private static T Make<T>(string name, GameObject parent = null, bool active = true, string tag = null) where T : Component
        {
            return Add<T>(Obj(name, parent, active, tag));
        }

        private static T[] Many<T>(string prefix, int count, GameObject parent) where T : Component
        {
            // Suffixes start at 1: Many<Image>("Star", 3, p) makes Star1, Star2 and Star3.
            return Enumerable.Range(1, count).Select(i => Make<T>(prefix + i, parent)).ToArray();
        }

        private static Sprite[] Sprites(params string[] names)
        {
            return names.Select(n => new Sprite(n)).ToArray();
        }

        private static Sprite[] Stars()
        {
            // Index 0 is the empty star and index 1 the full one.
            return Sprites("StarEmpty", "StarFull");
        }

        private static GameObject Prefab(string name, string tag, Action<GameObject> build)
        {
            return Host.Prefab(name, root =>
            {
                // The tag is set before build runs, and Fill runs on the template root after it.
                if (tag != null)
                {
                    root.tag = tag;
                }
                build(root);
                Blanks.Fill(root);
            });
        }

        private static void Loading()
        {
            var loader = Make<LevelLoader>("LevelLoader");
            // The loading scene holds only a LevelLoader root with its slider child.
            loader.loadingBar = Make<Slider>("LoadingBar", loader.gameObject);
        }
    }
}
