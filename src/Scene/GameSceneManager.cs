using UnityEngine;

namespace Scene
{
    public class GameSceneManager
    {
        /// <summary>The UI camera's object (it carries the CameraAjustor).</summary>
        public static GameObject uiCameraObj;
    }
}
