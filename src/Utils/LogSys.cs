/*
 * Thin wrappers that pass messages straight to Unity's Debug console.
 */
using UnityEngine;

namespace Utils
{
    public static class LogSys
    {
        public static void Log(string msg) { Debug.Log(msg); }
        public static void LogWarning(string msg) { Debug.LogWarning(msg); }
    }
}
