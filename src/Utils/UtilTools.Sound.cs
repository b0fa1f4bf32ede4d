using UnityEngine;

namespace Utils
{
    public partial class UtilTools
    {
        /// <summary>
        /// Loads the clip at path (under Resources) and plays it once, or looping, on an object of its
        /// own. Without looping the object goes away after the delay and times the clip's length.
        /// </summary>
        public static void PlaySoundEffect(string path, float volume = 1f, bool loop = false, float pitch = 1f, Transform parent = null, int times = 1, float delay = 0f)
        {
            AudioClip clip = Resources.Load<AudioClip>(path);
            if (clip == null)
            {
                Debug.LogError("no sound " + path);
                return;
            }
            GameObject go = new GameObject("SoundEffect");
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = Mathf.Clamp01(volume);
            source.pitch = pitch;
            source.loop = loop;
            source.PlayDelayed(delay);
            if (!loop)
            {
                Object.Destroy(go, delay + clip.length * times);
            }
        }
    }
}
