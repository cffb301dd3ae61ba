/*
 * Fill walks an object and all its descendants depth first. On each object it first handles the
 * MonoBehaviours from GameManager's assembly, then recurses into the children. For each such
 * script, every public instance field that reads null and is not in leftUnset goes to Blank, which
 * picks a value by type in a fixed order; a null result leaves the field as it was.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;

namespace Example
{
    /// <summary>
    /// Gives each reference field of the game's components that the scene code leaves unset a
    /// blank object of the field's type: a child object named after the field, a blank sprite or
    /// clip, an empty array. Fields the game itself fills, or checks for null, are left alone.
    /// </summary>
    internal static class Blanks
    {
        /// <summary>
        /// Matched by field name alone, so a field of this name is skipped on every script.
        /// </summary>
        private static readonly HashSet<string> leftUnset = new HashSet<string> { "targetEnemy" };

        /// <summary>
        /// One mixer shared by every AudioMixer field Blank fills; the level builder also assigns
        /// it to enemies directly.
        /// </summary>
        public static readonly AudioMixer Mixer = new AudioMixer("Mixer", "Master", "Sfx", "Music");

        public static void Fill(GameObject go)
        {
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            {
                if (script.GetType().Assembly == typeof(GameManager).Assembly)
                {
                    Fill(script);
                }
            }
            // The child list is read after this object's scripts are filled, so children Blank
            // just made are visited too; they carry no game scripts, so nothing is filled under
            // them.
            foreach (Transform child in Children(go))
            {
                Fill(child.gameObject);
            }
        }

        private static List<Transform> Children(GameObject go)
        {
            var children = new List<Transform>();
            for (int i = 0; i < go.transform.childCount; i++)
            {
                children.Add(go.transform.GetChild(i));
            }
            return children;
        }

        private static void Fill(MonoBehaviour script)
        {
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                // Value-type fields never read null, so numbers and structs are never touched; the
                // test is on the boxed reference, so a field holding a destroyed engine object
                // counts as set.
                if (field.GetValue(script) == null && !leftUnset.Contains(field.Name))
                {
                    object blank = Blank(field.FieldType, field.Name, script.gameObject);
                    if (blank != null)
                    {
                        field.SetValue(script, blank);
                    }
                }
            }
        }

        private static object Blank(Type type, string name, GameObject owner)
        {
            if (type == typeof(GameObject))
            {
                return Child(owner, name);
            }
            if (type == typeof(Transform))
            {
                return Child(owner, name).transform;
            }
            // Only component types from Component's own assembly get a child; the game's scripts
            // and other component types fall through to null. Array.Find returns the instance of
            // the field's type, not the child's Transform.
            if (typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(Component).Assembly)
            {
                GameObject child = new GameObject(name, type);
                child.transform.parent = owner.transform;
                child.transform.localPosition = Vector3.zero;
                return Array.Find(child.GetComponents<Component>(), c => type.IsInstanceOfType(c));
            }
            if (type == typeof(Sprite))
            {
                return new Sprite(name);
            }
            if (type == typeof(AudioClip))
            {
                return new AudioClip(name);
            }
            if (type == typeof(AudioMixer))
            {
                return Mixer;
            }
            // E.g. a GameObject[] field gets length 0, so loops over it run no times.
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Activator.CreateInstance(type);
            }
            return null;
        }

        private static GameObject Child(GameObject owner, string name)
        {
            var child = new GameObject(name);
            child.transform.parent = owner.transform;
            child.transform.localPosition = Vector3.zero;
            return child;
        }
    }
}
