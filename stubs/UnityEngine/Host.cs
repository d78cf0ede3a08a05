// Stand-in for the Unity player itself: the host program registers scenes and assets, boots and runs frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static void RegisterScene(string name, Action build) => Engine.Scenes[name] = build;

        public static void RegisterResource(string path, params Object[] assets) => Resources.Table[path] = assets;

        public static GameObject Asset(Func<GameObject> build)
        {
            Engine.AssetDepth++;
            try { return build(); }
            finally { Engine.AssetDepth--; }
        }

        public static void Boot(string firstScene, Assembly game)
        {
            if (Engine.Scenes.ContainsKey(firstScene)) Engine.LoadSingleNow(firstScene);
            else Engine.LoadScene(firstScene, false);
            foreach (Type t in game.GetTypes())
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false)) Engine.Call(m, null);
        }

        public static void Frame() => Engine.Frame();

        public static void SetTouch(float x, float y, TouchPhase phase)
        {
            Input.touch = new Touch { fingerId = 0, position = new Vector2(x, y), phase = phase };
            Input.touching = true;
        }

        public static void ClearTouch() => Input.touching = false;

        public static void SetAcceleration(Vector3 a) => Input.acceleration = a;

        public static void Quit() => Engine.Quit();

        public static IEnumerable<string> LoadedScenes => Engine.Loaded.ToArray();

        public static IEnumerable<GameObject> LiveObjects
        {
            get
            {
                List<GameObject> list = new List<GameObject>();
                foreach (GameObject g in Engine.Objects) if (!g.IsDestroyed) list.Add(g);
                return list;
            }
        }
    }
}
