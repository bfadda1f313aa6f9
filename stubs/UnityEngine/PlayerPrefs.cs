/* Stand-in for UnityEngine.PlayerPrefs: saved settings, kept in memory. */
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// EngineLoop.Reset empties these; Unity's saved values outlast the program.
        /// </summary>
        internal static Dictionary<string, int> s_values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return s_values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            s_values[key] = value;
        }
    }
}
