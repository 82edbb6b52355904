// Stand-in for Unity's UnityEngine.SceneManagement, so that the game's scripts run outside the
// engine. The host hands in one builder a scene, in build order, as the editor's scene files would be.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        private static int _activeIndex = -1;
        private static int? _pendingIndex;

        /// <summary>Set by the host: builder i makes scene i's objects, with their fields set, not yet awake.</summary>
        public static List<Action> SceneBuilders { get; } = new List<Action>();

        public static Scene GetActiveScene() => new Scene { buildIndex = _activeIndex };

        /// <summary>As in Unity, the load happens at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => _pendingIndex = sceneBuildIndex;

        internal static void LoadPending()
        {
            if (!_pendingIndex.HasValue) return;
            _activeIndex = _pendingIndex.Value;
            _pendingIndex = null;
            foreach (var tempObject in Engine.Objects.Where(item => !item.transform.parent && !item._keepOnLoad).ToArray())
                Object.Destroy(tempObject);
            Engine.Building++;
            try { SceneBuilders[_activeIndex](); }
            finally { Engine.Building--; }
            Engine.WakeAll();
        }

        internal static void Clear()
        {
            _activeIndex = -1;
            _pendingIndex = null;
        }
    }
}
