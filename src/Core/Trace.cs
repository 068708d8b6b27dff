/*
 * Static logging helpers that hand each message unchanged to Unity's Debug.Log or Debug.LogError.
 */
using UnityEngine;

namespace Game.Core
{
    public static class Trace
    {
        public static void Log(string msg)
        {
            Debug.Log(msg);
        }

        public static void LogError(string msg)
        {
            Debug.LogError(msg);
        }
    }
}
