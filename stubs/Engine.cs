// Stand-in for the Unity engine's own loop, so that the game's scripts run outside the engine: the
// object lifecycle, copies of hierarchies, destruction, the frame loop that the host steps, and time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static int Building;

        /// <summary>Wakes, enables or disables the scripts of an object (and its children) after a change.</summary>
        internal static void Refresh(GameObject target, bool children)
        {
            if (Building > 0 || target._destroyed) return;
            var tempActive = target.activeInHierarchy;
            foreach (var tempScript in target._components.OfType<MonoBehaviour>().ToArray())
            {
                if (tempScript._destroyed) continue;
                if (tempActive && !tempScript._awoken)
                {
                    tempScript._awoken = true;
                    tempScript.Call("Awake");
                }

                var tempShouldRun = target.activeInHierarchy && tempScript.enabled && !tempScript._destroyed;
                if (tempShouldRun == tempScript._onEnabled) continue;
                tempScript._onEnabled = tempShouldRun;
                tempScript.Call(tempShouldRun ? "OnEnable" : "OnDisable");
            }

            if (!children) return;
            foreach (var tempChild in target.transform._children.ToArray()) Refresh(tempChild.gameObject, true);
        }

        internal static void WakeAll()
        {
            foreach (var tempObject in Objects.ToArray()) Refresh(tempObject, false);
        }

        /// <summary>Copies a hierarchy with its components and their serialized fields, then wakes the copy.</summary>
        internal static GameObject Copy(GameObject original, Transform parent, Vector3? position, Action<GameObject> beforeWake)
        {
            var tempMap = new Dictionary<Object, Object>();
            var tempCopy = CopyTree(original, tempMap);
            tempCopy.name = original.name + "(Clone)";
            foreach (var tempPair in tempMap.Where(item => item.Key is Component).ToArray())
                CopyFields(tempPair.Key, tempPair.Value, tempMap);
            tempCopy.transform.Attach(parent);
            if (position.HasValue) tempCopy.transform.position = position.Value;
            beforeWake?.Invoke(tempCopy);
            Refresh(tempCopy, true);
            return tempCopy;
        }

        private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            var tempCopy = new GameObject(original.name) { _activeSelf = original._activeSelf };
            map[original] = tempCopy;
            map[original.transform] = tempCopy.transform;
            foreach (var tempComponent in original._components.Skip(1))
                map[tempComponent] = tempCopy.Attach((Component)Activator.CreateInstance(tempComponent.GetType()));
            foreach (var tempChild in original.transform._children)
                CopyTree(tempChild.gameObject, map).transform.Attach(tempCopy.transform);
            return tempCopy;
        }

        /// <summary>Public and [SerializeField] fields, with references inside the copied hierarchy pointed at the copies.</summary>
        private static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            for (var tempType = source.GetType(); tempType != typeof(Component); tempType = tempType.BaseType)
            {
                foreach (var tempField in tempType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!tempField.IsPublic && tempField.GetCustomAttribute<SerializeField>() == null) continue;
                    var tempValue = tempField.GetValue(source);
                    // Only a direct Object reference is remapped; any other value is set as it
                    // stands, so a list or array field ends up shared by the original and the
                    // copy, whereas Unity's Instantiate gives the copy its own serialized list.
                    if (tempValue is Object tempReference && map.TryGetValue(tempReference, out var tempMapped)) tempValue = tempMapped;
                    tempField.SetValue(target, tempValue);
                }
            }
        }

        /// <summary>
        /// Takes effect at once, children and scripts included, with OnDisable and OnDestroy called
        /// before this returns; Unity's Object.Destroy instead waits until the end of the current
        /// frame.
        /// </summary>
        internal static void Destroy(Object target)
        {
            if (!target) return;
            if (target is Component tempComponent)
            {
                Kill(tempComponent);
                tempComponent.gameObject._components.Remove(tempComponent);
                return;
            }

            var tempObject = (GameObject)target;
            foreach (var tempChild in tempObject.transform._children.ToArray()) Destroy(tempChild.gameObject);
            foreach (var tempScript in tempObject._components.ToArray()) Kill(tempScript);
            tempObject._destroyed = true;
            tempObject.transform.parent?._children.Remove(tempObject.transform);
            Objects.Remove(tempObject);
        }

        private static void Kill(Component component)
        {
            if (component is MonoBehaviour tempScript)
            {
                if (tempScript._onEnabled)
                {
                    tempScript._onEnabled = false;
                    tempScript.Call("OnDisable");
                }

                if (tempScript._awoken) tempScript.Call("OnDestroy");
            }

            component._destroyed = true;
        }
    }

    /// <summary>The frame loop that the host steps: Start, then Update, then the tweens, then a pending scene load.</summary>
    public static class EngineLoop
    {
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var tempScripts = Engine.Objects.ToArray().SelectMany(item => item._components).OfType<MonoBehaviour>().ToArray();
            foreach (var tempScript in tempScripts.Where(item => item._onEnabled && !item._started))
            {
                if (!tempScript._onEnabled) continue;
                tempScript._started = true;
                tempScript.Call("Start");
            }

            foreach (var tempScript in tempScripts.Where(item => item._started))
                if (tempScript._onEnabled) tempScript.Call("Update");

            DOTween.Update(deltaTime);
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>Destroys every object, kept ones included, and stops every tween: a fresh start.</summary>
        public static void Reset()
        {
            foreach (var tempObject in Engine.Objects.Where(item => !item.transform.parent).ToArray()) Engine.Destroy(tempObject);
            DOTween.KillAll();
            InputSystem.InputSystem.Clear();
            SceneManagement.SceneManager.Clear();
            Engine.Building = 0;
            Time.time = 0f;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Application
    {
        /// <summary>Set by the host from the game's version, as Unity reads it from the player settings.</summary>
        public static string version { get; set; } = "";
    }

    public static class Debug
    {
        public static void LogWarning(object message) => Console.WriteLine("warning: " + message);
    }
}
