// Stand-in for UnityEngine's Resources: assets registered by the host, the same object every time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object[]> Table = new Dictionary<string, Object[]>(StringComparer.OrdinalIgnoreCase);

        public static Object Load(string path) => Table.TryGetValue(path, out Object[] a) && a.Length > 0 ? a[0] : null;

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> list = new List<T>();
            if (Table.TryGetValue(path, out Object[] a)) foreach (Object o in a) if (o is T t) list.Add(t);
            return list.ToArray();
        }

        /// <summary>
        /// This frees nothing, while Unity unloads assets that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }
}
