using UnityEngine;

namespace object_c
{
    /// <summary>The iOS side of the program.</summary>
    public class ObjectCInterface
    {
        public static void openURL(string url)
        {
            Application.OpenURL(url);
        }
    }
}
