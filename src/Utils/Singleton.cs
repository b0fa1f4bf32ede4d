using UnityEngine;

namespace Utils
{
    /// <summary>
    /// A MonoBehaviour that lives once: getInstance() creates, on first use, a GameObject carrying
    /// the T component and keeps it, so Unity calls its Awake, Start, Update and OnGUI.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        private static T _instance;

        public static T getInstance()
        {
            if (_instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                _instance = go.AddComponent<T>();
            }
            return _instance;
        }
    }
}
