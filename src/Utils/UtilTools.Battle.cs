using DG.Tweening;
using UnityEngine;

namespace Utils
{
    public partial class UtilTools
    {
        /// <summary>
        /// Points every sprite renderer under tf at the shader of the same name found here, as
        /// assets loaded from bundles need.
        /// </summary>
        public static void ResetSpriteRenderShader(Transform tf)
        {
            foreach (SpriteRenderer render in tf.GetComponentsInChildren<SpriteRenderer>(true))
            {
                if (render.material != null && render.material.shader != null)
                {
                    render.material.shader = Shader.Find(render.material.shader.name);
                }
            }
        }

        /// <summary>Fades the sprite renderer on tf to endAlpha; ease is a DOTween Ease value.</summary>
        public static Tweener DoSpriteRendererFadeWithReturn(Transform tf, float endAlpha, float duration, int ease)
        {
            return tf.GetComponent<SpriteRenderer>().DOFade(endAlpha, duration).SetEase((Ease)ease);
        }

        /// <summary>Moves tf along the local-space way points; ease is a DOTween Ease value.</summary>
        public static Tweener DoLocalPathWithReturn(Transform tf, Vector3[] path, float duration, int ease)
        {
            return tf.DOLocalPath(path, duration).SetEase((Ease)ease);
        }

        /// <summary>Milliseconds since the game started.</summary>
        public static double GetMilliseconds()
        {
            return Time.realtimeSinceStartup * 1000.0;
        }

        public static Vector3[] GetVector3Array(Vector3 point)
        {
            return new Vector3[] { point };
        }

        /// <summary>The points with one more at the end.</summary>
        public static Vector3[] GetVector3Array(Vector3 point, Vector3[] points)
        {
            Vector3[] result = new Vector3[points.Length + 1];
            points.CopyTo(result, 0);
            result[points.Length] = point;
            return result;
        }
    }
}
