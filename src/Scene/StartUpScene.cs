using UI.Controller;
using UnityEngine;

namespace Scene
{
    /// <summary>
    /// The start-up scene's "Scene" object: it finds the scene's cameras, the UI camera on the
    /// scene's "UICamera" object and the scene camera on the main camera (the UI camera where
    /// there is none), and the UI root ("UIRoot").
    /// </summary>
    public class StartUpScene : MonoBehaviour
    {
        public static Camera _uiCamera;
        public static Camera _sceneCamera;

        void Awake()
        {
            GameSceneManager.uiCameraObj = GameObject.Find("UICamera");
            _uiCamera = GameSceneManager.uiCameraObj.GetComponent<Camera>();
            _sceneCamera = Camera.main != null ? Camera.main : _uiCamera;
            UIManager.uiRoot = GameObject.Find("UIRoot");
        }

        /// <summary>Enters the game: starts the Lua state and its main script.</summary>
        public void StartUp()
        {
            Utils.Singleton<sluaAux.luaSvrManager>.getInstance().StartLua();
        }
    }
}
