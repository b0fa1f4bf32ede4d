using UnityEngine;

namespace PellaViaGame_ExtensionMethod
{
    public static class ExtensionMethod
    {
        /// <summary>The T on the child at path, or null.</summary>
        public static T Find<T>(this Transform transform, string path) where T : Component
        {
            Transform child = transform.Find(path);
            return child == null ? null : child.GetComponent<T>();
        }
    }
}
