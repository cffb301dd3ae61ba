// Stand-in for the Unity engine (not Unity's code): the built-in components that the game's scripts
// use, with only the members they call. Nothing is drawn or heard; the values are kept so that
// they can be read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A blank placeholder image with a name.
    /// </summary>
    public sealed class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Plays nothing: isPlaying is true from Play until Stop.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The enabled camera on the first active object tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        /// <summary>
        /// Screen and world coordinates are the same here.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    /// <summary>
    /// Keeps its parameters so they can be read back. An animation clip's events are given by the
    /// scene with AddEvent: a trigger that is set calls the named method on the object's scripts
    /// after the delay; a null trigger is the clip that plays when the animator is enabled.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly List<string> triggers = new List<string>();
        private readonly List<ClipEvent> events = new List<ClipEvent>();

        private sealed class ClipEvent
        {
            public string trigger;
            public float delay;
            public string method;
        }

        public void AddEvent(string trigger, float delay, string method)
        {
            events.Add(new ClipEvent { trigger = trigger, delay = delay, method = method });
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            Play(name);
        }

        /// <summary>
        /// The triggers set so far, oldest first.
        /// </summary>
        public IReadOnlyList<string> Triggers
        {
            get { return triggers; }
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            return floats.TryGetValue(name, out float value) ? value : 0f;
        }

        internal override void EngineEnable()
        {
            Play(null);
        }

        private void Play(string trigger)
        {
            if (!isOn)
            {
                return;
            }
            foreach (ClipEvent e in events.Where(e => e.trigger == trigger))
            {
                Engine.Schedule(this, e.delay, -1f, () =>
                {
                    foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToArray())
                    {
                        Engine.Call(script, e.method);
                    }
                });
            }
        }
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    /// <summary>
    /// Moves its object by its velocity every frame; an impulse changes the velocity at once.
    /// There is no gravity in this top-down street.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        /// <summary>
        /// For a body of mass 1: an impulse adds the force to the velocity, a force its share of
        /// the frame.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += force * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// With no direction to sweep in, the enabled colliders on active objects within the radius,
        /// nearest first.
        /// </summary>
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction)
        {
            return Engine.Live()
                .Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<Collider2D>())
                .Where(c => c.enabled && !c.destroyed && Vector2.Distance(origin, c.transform.position) <= radius)
                .OrderBy(c => Vector2.Distance(origin, c.transform.position))
                .Select(c => new RaycastHit2D { collider = c })
                .ToArray();
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The point relative to the rectangle's corner at its position.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
    }
}

namespace UnityEngine.Audio
{
    public sealed class AudioMixerGroup : Object
    {
        public AudioMixerGroup(string name)
        {
            this.name = name;
        }
    }

    public sealed class AudioMixer : Object
    {
        private readonly AudioMixerGroup[] groups;

        public AudioMixer(string name, params string[] groupNames)
        {
            this.name = name;
            groups = groupNames.Select(n => new AudioMixerGroup(n)).ToArray();
        }

        /// <summary>
        /// The groups whose names contain the path.
        /// </summary>
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            return groups.Where(g => g.name.Contains(subPath)).ToArray();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;
    }

    public class Image : Graphic
    {
        private float fill = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    /// <summary>
    /// The value is held between minValue and maxValue.
    /// </summary>
    public class Slider : MonoBehaviour
    {
        private float min, max = 1f, current;

        public float minValue
        {
            get { return min; }
            set { min = value; this.value = current; }
        }

        public float maxValue
        {
            get { return max; }
            set { max = value; this.value = current; }
        }

        public float value
        {
            get { return current; }
            set { current = Math.Max(min, Math.Min(max, value)); }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public float horizontalNormalizedPosition { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public Camera pressEventCamera { get; set; }
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    using UnityEngine;

    /// <summary>
    /// Virtual buttons and axes that whoever plays the user sets; the game reads them here and
    /// through Input.
    /// </summary>
    public static class CrossPlatformInputManager
    {
        public static bool GetButton(string name)
        {
            return Input.GetButton(name);
        }

        public static bool GetButtonDown(string name)
        {
            return Input.GetButtonDown(name);
        }

        public static bool GetButtonUp(string name)
        {
            return Input.GetButtonUp(name);
        }

        public static void SetButtonDown(string name)
        {
            Input.pendingDown.Add(name);
            Input.heldNext.Add(name);
        }

        public static void SetButtonUp(string name)
        {
            Input.pendingUp.Add(name);
            Input.heldNext.Remove(name);
        }

        public static void SetAxis(string name, float value)
        {
            Input.axes[name] = value;
        }
    }
}
