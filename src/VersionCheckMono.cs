/*
 * Drives the start-up screen that checks the game version, downloads resource updates or a new
 * install package, and then hands control to the start-up scene. Awake caches the panel widgets,
 * and Start asks SDKManager to load its URL XML. When that succeeds, Init creates a VersionData,
 * and Update polls its VersionTypeToUpdate every frame. Each change of state, and every frame
 * while a download runs, is drawn by UpdateUIByState. The OK button moves the flow on: it starts a
 * download, opens a download page, retries an install or restarts a failed check. The
 * package-download listener overrides only record progress and result flags, which UpdateUIByState
 * reads on later frames.
 */
using assetloader;
using asset;
using PellaViaGame_ExtensionMethod;
using Scene;
using sdk;
using System.Collections;
using System.IO;
using UI.Controller;
using UnityEngine;
using UnityEngine.UI;
using EventManager;
using network.protobuf;

/// <summary>
/// Acts as the listener for the install-package download, so the abstract HTTP callbacks below feed
/// the same flags the UI reads.
/// </summary>
public class VersionCheckMono : Utils.PellaViaGame_AsyncHttpResponseListner
{
    private Transform tfBoxLoading;
    private Transform tfBoxChecking;
    private Text loadingTip;
    private GameObject loadingCheckTipPanel;
    private Text loadingCheckTip;
    private Text checkingTip;
    private GameObject serverTip;
    private Transform tfSlider;
    private Transform tfOKButton;
    private Text OKButtonText;
    private Slider sliderProgress;

    private Transform _healthTips;
    private bool _needCheckVersion;
    private bool _isDownloading;
    private float _totalSize;
    /// <summary>
    /// State last drawn by Update; compared with the polled state so redraws happen only on a
    /// change or during a download.
    /// </summary>
    private VersionData.VersionType _eCurType;
    /// <summary>
    /// Updated only after UpdateUIByState returns, so inside that method it still holds the
    /// previous state.
    /// </summary>
    private VersionData.VersionType _eLastType;
    private VersionData _versionData;
    private bool _bLoadSDKManagerXML;

    private Text versionShowLb;

    private GameObject loadingBox;
    private Slider loadingBoxSlider;
    private Text _loadingBoxTip;

    /// <summary>
    /// Starts at 1 so the progress ratio loadedPackageSize / totalPackageSize has a non-zero
    /// divisor before the first progress report.
    /// </summary>
    private float totalPackageSize = 1.0F;
    private float loadedPackageSize;
    private bool _bLoadPackageComplete;
    private bool _bLoadPackageFailed;
    private string _strLoadPackageFailed_code = string.Empty;
    private string _strLoadPackageFailed_msg = string.Empty;
    private bool _bUnpackingResource;
    private bool _bUnpackingStarted;
    /// <summary>
    /// Starts true so the install-retry branch in OnClickOKButton and the install prompt stay off
    /// until a finished download reports a failed install.
    /// </summary>
    private bool _bInstallSuccess = true;
    private string _strDownloadAPKPath = string.Empty;

    private StartUpScene startUpMono;

    public override void onStartAbstract()
    {

    }

    /// <summary>
    /// Converts the byte counts to megabytes by dividing twice by 1024; for example 5242880 bytes
    /// gives 5.0.
    /// </summary>
    public override void onProgressAbstract(long currentSize, long totalSize)
    {
        loadedPackageSize = currentSize / 1024.0F;
        loadedPackageSize /= 1024.0F;

        totalPackageSize = totalSize / 1024.0F;
        totalPackageSize /= 1024.0F;
    }

    /// <summary>
    /// Marks the package as downloaded and starts the APK install at once. The returned success
    /// flag is kept so a failed install can be retried from the OK button with the same saved path.
    /// </summary>
    public override void onSuccessAbstract(string statusCode, string filePath, string msg)
    {
        _bLoadPackageComplete = true;
        // If the JARUtilTools component is missing, the path is not stored and _bInstallSuccess
        // keeps its previous value.
        JARUtilTools jarTools = GameSceneManager.uiCameraObj.GetComponent<JARUtilTools>();
        if (jarTools != null)
        {
            _strDownloadAPKPath = filePath;
            _bInstallSuccess = jarTools.startInstallAPK(_strDownloadAPKPath);
        }
    }

    /// <summary>
    /// Only records the failure. The UTYPE_TO_UPDATE_VERSION branch shows the message and code on a
    /// later redraw and clears _isDownloading there.
    /// </summary>
    public override void onFailureAbstract(string statusCode, string msg)
    {
        _bLoadPackageFailed = true;
        _strLoadPackageFailed_code = statusCode;
        _strLoadPackageFailed_msg = msg;
    }

    public override void onFinishAbstract()
    {

    }

    public override void onRetryAbstract()
    {

    }

    /// <summary>
    /// Each lookup here assumes the child exists, because Find or GetComponent returning null makes
    /// the next member access throw, so renaming objects in the prefab breaks this method.
    /// </summary>
    private void Awake()
    {
        // checking panel
        tfBoxChecking = this.transform.Find("Container/BoxChecking");
        checkingTip = tfBoxChecking.Find("Tip").GetComponent<Text>();
        _healthTips = this.transform.Find("Background");
        // downloading panel
        tfBoxLoading = transform.Find("Container/BoxLoading");
        loadingTip = tfBoxLoading.Find("Tip").GetComponent<Text>();
        loadingCheckTipPanel = tfBoxLoading.Find("CheckTip").gameObject;
        loadingCheckTip = tfBoxLoading.Find("CheckTip/Text").GetComponent<Text>();
        tfSlider = transform.Find("Container/BoxLoading/slider");
        sliderProgress = tfSlider.GetComponent<Slider>();
        tfOKButton = transform.Find("Container/BoxLoading/OKButton");
        OKButtonText = tfOKButton.Find("Text").GetComponent<Text>();
        OKButtonText.text = "确定";
        // Every panel shares this one button; OnClickOKButton decides what a press means from the
        // current flags and state.
        ButtonEventListener.Get(tfOKButton.gameObject).onClick = OnClickOKButton;

        versionShowLb = transform.Find<Text>("versionShowLb");
        versionShowLb.text = string.Format ("v{0}.{1}", ClientDefine.LOCAL_PROGRAM_VERSION, VersionData.GetLocalVersion ());

        loadingBox = transform.Find("Loading/BoxLoading").gameObject;
        loadingBoxSlider = transform.Find<Slider>("Loading/BoxLoading/slider");
        _loadingBoxTip = transform.Find<Text>("Loading/BoxLoading/Tip");

        serverTip = transform.Find("Container/ServerListTip").gameObject;
        serverTip.SetActive(true);

        // Paired with the unregister in OnDestroy so the event system does not keep calling a
        // destroyed object.
        EventSystem.RegisterEvent(EventID.SHOW_LOGIN_BTN, ShowLoginBtn);
    }

    /// <summary>
    /// Hides the download box, shows the checking tip and requests the SDK XML, then caches the
    /// StartUpScene from the object named Scene. If no such object exists, startUpMono stays null
    /// and the later StartUp calls are skipped.
    /// </summary>
    private void StartLoadSDKManagerXml()
    {
        tfBoxLoading.gameObject.SetActive(false);
        SetServerListTip("版本检测...");
        LoadSDKManagerXml();
        GameObject startUpGameobject = GameObject.Find("Scene");
        if (startUpGameobject)
        {
            startUpMono = startUpGameobject.GetComponent<StartUpScene>();
        }
    }
    void Start()
    {
        StartLoadSDKManagerXml();
    }
    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void OnDestroy()
    {
        EventSystem.UnRegisterEvent(EventID.SHOW_LOGIN_BTN, ShowLoginBtn);
    }

    /// <summary>
    /// Shows sTip in the loading box, with an optional progress bar at value process. The bar is
    /// hidden again when process reaches 100 percent once floored, so 0.995 keeps it visible and
    /// 1.0 hides it. An empty or null tip hides the whole loading box.
    /// </summary>
    public void SetServerListTip(string sTip, bool isShowProgress = false, float process = 0f)
    {
        Transform loadingBoxTransform = null;
        // serverTip is looked up again only when it is null; if the child cannot be found, the
        // text and slider are left untouched but the box visibility is still set below.
        if (serverTip == null)
        {
            loadingBoxTransform = transform.Find("Container/ServerListTip");
        }
            
        if (loadingBoxTransform != null)
        {
            serverTip = loadingBoxTransform.gameObject;
        }
           
        if (serverTip)
        {
            _loadingBoxTip.text = sTip;
            loadingBoxSlider.gameObject.SetActive(isShowProgress);
            loadingBoxSlider.value = process;
            if (isShowProgress && Mathf.FloorToInt(process * 100.0F) == 100)
            {
                loadingBoxSlider.gameObject.SetActive(false);
            }
        }
        loadingBox.SetActive(!string.IsNullOrEmpty(sTip));
    }

    /// <summary>
    /// The callback is set before any load request so a fast reply is not lost. When the SDK must
    /// finish initialising first, LoadUrlXml is not called here at all.
    /// </summary>
    private void LoadSDKManagerXml()
    {
        Utils.Singleton<SDKManager>.getInstance().loadCallback = LoadSDKManagerXmlCallback;
        if (!SDKManager.needWaitForSDKInitComplete_ToCheckVersion())
        {
            Utils.Singleton<SDKManager>.getInstance().LoadUrlXml();
        }
        versionShowLb.text = string.Format("版本号:{0}.{1}", ClientDefine.LOCAL_PROGRAM_VERSION, VersionData.GetLocalVersion ());
    }

    /// <summary>
    /// On success, version checking begins and the Baidu SDK is initialised. On failure, the error
    /// panel shows errorCode, and because _bLoadSDKManagerXML stays false, the OK button reruns
    /// Start to request the XML again.
    /// </summary>
    private void LoadSDKManagerXmlCallback(bool result, int errorCode)
    {
        if (result)
        {
            _bLoadSDKManagerXML = true;
            StartCheckVersion();
            Utils.Singleton<BaiDuSDK>.getInstance().Init();
        }
        else
        {
            SetServerListTip("");
            tfBoxChecking.gameObject.SetActive(false);
            tfBoxLoading.gameObject.SetActive(true);
            loadingTip.text = string.Empty;
            loadingCheckTipPanel.SetActive(true);
            loadingCheckTip.text = string.Format("检测版本中断，请稍后继续({0})。", errorCode);
            tfOKButton.gameObject.SetActive(true);
            tfSlider.gameObject.SetActive(false);
            OKButtonText.text = "确   定";
        }
    }

    private void StartCheckVersion()
    {
        // When checking is switched off, the flow skips straight to the announcement state after
        // one second; Update also returns early under the same flag, so no VersionData polling
        // happens.
        if (ApplicationMgr._DoNotCheckVersion)
        {
            Invoke("DonotCheckVersion", 1.0F);
        }
        else
        {
            Init();
        }

    }

    void DonotCheckVersion()
    {
        UpdateUIByState(VersionData.VersionType.UTYPE_TO_ANNOUNCEMENT);
    }

    /// <summary>
    /// Coroutine that waits two seconds and then clears the static HealthTips flag, but only if the
    /// background object is still active at that moment.
    /// </summary>
    IEnumerator hideHealthTips()
    {
        yield return new WaitForSeconds(2);
        if (_healthTips != null && _healthTips.gameObject.activeSelf)
            VersionData.HealthTips = false;
    }

    /// <summary>
    /// Nothing is drawn until Init has created _versionData and set _needCheckVersion.
    /// </summary>
    void Update()
    {
        if (ApplicationMgr._DoNotCheckVersion)
        {
            return;
        }
        if (_needCheckVersion == false || _versionData == null)
        {
            return;
        }

        VersionData.VersionType eNewState = _versionData.VersionTypeToUpdate;
        if (eNewState != _eCurType)
        {
            _eCurType = eNewState;
            UpdateUIByState(eNewState);
            _eLastType = eNewState;
        }
        else if ((_eCurType == VersionData.VersionType.UTYPE_TO_DOWNLOADING) && _isDownloading)
        {
            UpdateUIByState(_eCurType);
        }
        else if ((_eCurType == VersionData.VersionType.UTYPE_TO_UPDATE_VERSION) && _isDownloading)
        {
            UpdateUIByState(_eCurType);
        }
    }
   /// <summary>
   /// Shows the widgets for one state. For the two download states, the result also depends on
   /// _isDownloading and on the package flags set by the listener callbacks.
   /// </summary>
   private void UpdateUIByState(VersionData.VersionType eType)
    {
        switch (eType)
        {
            case VersionData.VersionType.UTYPE_CHECKING:
                tfBoxChecking.gameObject.SetActive(true);
                tfBoxLoading.gameObject.SetActive(false);
                break;
            case VersionData.VersionType.UTYPE_TO_ANNOUNCEMENT:
                tfBoxChecking.gameObject.SetActive(false);
                tfBoxLoading.gameObject.SetActive(false);
                // Reaching the announcement state straight from a resource download shows a
                // completion screen first; any other route calls StartUp immediately.
                if (_eLastType == VersionData.VersionType.UTYPE_TO_DOWNLOADING)
                {
                    tfBoxLoading.gameObject.SetActive(true);
                    loadingTip.text = "资源更新完成";
                    loadingCheckTipPanel.SetActive(false);
                    sliderProgress.value = 1.0F;
                    versionShowLb.text = string.Format ("版本号:{0}.{1}", ClientDefine.LOCAL_PROGRAM_VERSION, VersionData.GetLocalVersion ());
                    
                    // When a logout flag is set, the process is ended and the asset, config, game
                    // data, message and event managers are cleared before continuing.
                    if (network.protobuf.ClientNetwork._bLoginOut)
                    {
                        ApplicationMgr.KillSelf();
                        Utils.Singleton<AssetManager>.getInstance().ClearAll();
                        Utils.Singleton<ConfigDataMgr>.getInstance().ClearAll();
                        GameDataMgr.ClearAll();
                        MsgCallManager.RemoveAllCallback();
                        MsgCallManager.Dispose();
                        EventManager.EventSystem.Dispose();
                    }
                    // The half-second delay leaves the completion screen visible before
                    // OnUpdateVersionComplete hides it and starts the scene.
                    Invoke("OnUpdateVersionComplete", 0.5F);
                }
                else
                {
                    if (startUpMono)
                    {
                        startUpMono.StartUp();
                    }
                }
                break;
            case VersionData.VersionType.UTYPE_TO_DOWNLOADING:
                tfBoxChecking.gameObject.SetActive(false);
                tfBoxLoading.gameObject.SetActive(true);
                SetServerListTip("");
                // Before a download starts, a network type of 1 starts the download at once by
                // simulating an OK press; any other type shows a confirmation prompt with the
                // update size.
                if (!_isDownloading)
                {
                    if (UtilTools.GetCurrentNetworkType() == 1)
                    {
                        tfBoxChecking.gameObject.SetActive(false);
                        tfBoxLoading.gameObject.SetActive(true);
                        tfOKButton.gameObject.SetActive(true);
                        tfSlider.gameObject.SetActive(false);
                        OnClickOKButton(null, 0, string.Empty);
                    }
                    else
                    {
                        tfBoxChecking.gameObject.SetActive(false);
                        tfBoxLoading.gameObject.SetActive(true);
                        loadingTip.text = string.Empty;
                        loadingCheckTipPanel.SetActive(true);
                        loadingCheckTip.text = string.Format("当前非WIFI网络环境，是否下载更新包({0})？", GetVersionDataSize());
                        tfOKButton.gameObject.SetActive(true);
                        tfSlider.gameObject.SetActive(false);
                        OKButtonText.text = "确   定";
                    }
                }
                else
                {
                    // GetVersionDataSize runs after GetLoadedSize in this format call, so on the
                    // first drawn frame GetLoadedSize can still see a zero _totalSize and return
                    // its fallback text.
                    loadingTip.text = string.Format("下载资源包(编号{0}):  {1}/{2}", GetDownloadingVersion(), GetLoadedSize(), GetVersionDataSize());
                    loadingCheckTipPanel.SetActive(false);
                    sliderProgress.value = _versionData.GetUpdatePercent();
                    tfOKButton.gameObject.SetActive(false);
                    tfSlider.gameObject.SetActive(true);
                }
                OKButtonText.text = "更   新";
                break;
            case VersionData.VersionType.UTYPE_TO_UPDATE_VERSION:
                SetServerListTip("");
                if (!_isDownloading)
                {
                    // A web page link takes precedence over a direct package URL. With neither,
                    // the game continues into the announcement state with a tip flag set, and the
                    // return skips the final break.
                    if (!string.IsNullOrEmpty(SDKManager.PackageDownloadWeb))
                    {
                        tfBoxChecking.gameObject.SetActive(false);
                        tfBoxLoading.gameObject.SetActive(true);
                        loadingTip.text = string.Empty;
                        loadingCheckTipPanel.SetActive(true);
                        loadingCheckTip.text = "有新版本发布，快去下载吧";
                        tfOKButton.gameObject.SetActive(true);
                        tfSlider.gameObject.SetActive(false);
                        OKButtonText.text = "更   新";
                    }
                    else if (!string.IsNullOrEmpty(SDKManager.PackageDownloadUrl))
                    {
                        if (UtilTools.GetCurrentNetworkType() == 1)
                        {
                            tfBoxChecking.gameObject.SetActive(false);
                            tfBoxLoading.gameObject.SetActive(true);
                            tfOKButton.gameObject.SetActive(true);
                            tfSlider.gameObject.SetActive(false);
                            OnClickOKButton(null, 0, string.Empty);
                        }
                        else
                        {
                            tfBoxChecking.gameObject.SetActive(false);
                            tfBoxLoading.gameObject.SetActive(true);
                            loadingTip.text = string.Empty;
                            loadingCheckTipPanel.SetActive(true);
                            loadingCheckTip.text = string.Format("当前非WIFI网络环境，是否下载版本包({0}M)？", VersionData._strPackageSize);
                            tfOKButton.gameObject.SetActive(true);
                            tfSlider.gameObject.SetActive(false);
                            OKButtonText.text = "确   定";
                        }
                    }
                    else
                    {
                        VersionData.ShowTipWhenInToGame = true;
                        UpdateUIByState(VersionData.VersionType.UTYPE_TO_ANNOUNCEMENT);
                        return;
                    }
                }
                else
                {
                    // A failure clears _isDownloading, so Update stops redrawing each frame, and
                    // the next OK press starts the download again.
                    if (_bLoadPackageFailed)
                    {
                        _isDownloading = false;
                        tfBoxChecking.gameObject.SetActive(false);
                        tfBoxLoading.gameObject.SetActive(true);
                        loadingTip.text = string.Empty;
                        loadingCheckTipPanel.SetActive(true);
                        loadingCheckTip.text = string.Format("{0}(错误码：{1})", _strLoadPackageFailed_msg, _strLoadPackageFailed_code);
                        tfOKButton.gameObject.SetActive(true);
                        tfSlider.gameObject.SetActive(false);
                        OKButtonText.text = "重新下载";
                        return;
                    }
                    // After a complete download, a failed install shows an install button; a
                    // successful one keeps showing the progress bar while installing.
                    if (_bLoadPackageComplete)
                    {
                        if (!_bInstallSuccess)
                        {
                            tfBoxChecking.gameObject.SetActive(false);
                            tfBoxLoading.gameObject.SetActive(true);
                            loadingTip.text = string.Empty;
                            loadingCheckTipPanel.SetActive(true);
                            loadingCheckTip.text = "下载完成，继续安装";
                            tfOKButton.gameObject.SetActive(true);
                            OKButtonText.text = "安   装";
                            tfSlider.gameObject.SetActive(false);
                        }
                        else
                        {
                            tfOKButton.gameObject.SetActive(false);
                            tfSlider.gameObject.SetActive(true);
                            loadingTip.text = "下载版本包完成，正在安装...";
                            loadingCheckTipPanel.SetActive(false);
                            sliderProgress.value = (loadedPackageSize / totalPackageSize);
                        }
                    }
                    else
                    {
                        tfOKButton.gameObject.SetActive(false);
                        tfSlider.gameObject.SetActive(true);
                        // Sizes come from onProgressAbstract in megabytes; for example, 12.5 of 50
                        // shows 12.50M / 50.00M and sets the slider to 0.25.
                        loadingTip.text = string.Format("下载版本包({0}):  {1:F}M / {2:F}M", VersionData._toLoadProgramVersion, loadedPackageSize, totalPackageSize);
                        sliderProgress.value = (loadedPackageSize / totalPackageSize);
                        loadingCheckTipPanel.SetActive(false);
                    }
                }
                break;
            
            case VersionData.VersionType.UTYPE_ERROR:
                SetServerListTip("");

                // The error code is printed as its enum value inside the retry message, and the OK
                // button then takes the UTYPE_ERROR retry branch.
                VersionData.ErrorCode error = _versionData.ErrorCodeData;
                tfBoxChecking.gameObject.SetActive(false);
                tfBoxLoading.gameObject.SetActive(true);
                loadingTip.text = string.Empty;
                loadingCheckTipPanel.SetActive(true);
                loadingCheckTip.text = string.Format("检测版本中断，请稍后重试。({0})", error);
                tfOKButton.gameObject.SetActive(true);
                tfSlider.gameObject.SetActive(false);
                OKButtonText.text = "确定";
                break;
        }
    }

    private void OnUpdateVersionComplete()
    {
        tfBoxLoading.gameObject.SetActive(false);
        if (startUpMono)
        {
            startUpMono.StartUp();
        }
    }

    public void DelayToHideVersionUpdate()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Does nothing once VersionData reports the version as already checked. Otherwise a fresh
    /// VersionData is created and polling is turned on, so Update starts reading its state on the
    /// next frame.
    /// </summary>
    public void Init()
    {
        if (VersionData._versionChecked)
        {
            return;
        }

        _versionData = new VersionData();
        tfBoxChecking.gameObject.SetActive(true);
        tfBoxLoading.gameObject.SetActive(false);
        _needCheckVersion = true;
    }

    /// <summary>
    /// Decides what a press means from the flags and the polled state. An install retry is checked
    /// first, then a missing SDK XML, and only then the current version state.
    /// </summary>
    void OnClickOKButton(GameObject go, int iParam, string sParam)
    {
        // Retries the install from the saved APK path without downloading again.
        if (_bLoadPackageComplete && !_bInstallSuccess)
        {
            JARUtilTools jarTools = GameSceneManager.uiCameraObj.GetComponent<JARUtilTools>();
            if (jarTools != null)
            {
            _bInstallSuccess = jarTools.startInstallAPK(_strDownloadAPKPath);
            }
            return;
        }
        if (!_bLoadSDKManagerXML)
        {
            Start();
            return;
        }

        // Reads the state straight from VersionData rather than _eCurType, so the press follows
        // the latest state even if no frame has redrawn yet.
        VersionData.VersionType eState = _versionData.VersionTypeToUpdate;
        if (eState == VersionData.VersionType.UTYPE_TO_DOWNLOADING)
        {
            _versionData.StartUpdateVersion();
            _isDownloading = true;
        }
        else if (eState == VersionData.VersionType.UTYPE_TO_UPDATE_VERSION)
        {
            // The store build opens the web page through the native interface; other builds with a
            // page open it in the system browser.
            if (SDKManager.isAppStoreVersion())
            {
                object_c.ObjectCInterface.openURL(SDKManager.PackageDownloadWeb);
            }
            else if (!string.IsNullOrEmpty(SDKManager.PackageDownloadWeb))
            {
                //网页下载
                Application.OpenURL(SDKManager.PackageDownloadWeb);
            }
            else if (!string.IsNullOrEmpty(SDKManager.PackageDownloadUrl))
            {
            // Clears any earlier failure so a retried download is not shown as failed again on the
            // next redraw.
            _bLoadPackageFailed = false;
            JARUtilTools jarTools = GameSceneManager.uiCameraObj.GetComponent<JARUtilTools>();
            if (jarTools != null)
            {
                string strFileName = Path.GetFileName(SDKManager.PackageDownloadUrl);

                // The file name is the last path segment of the download URL, and this object's
                // name is passed along with it. _isDownloading is set only when the component
                // exists.
                jarTools.asyncHttpDownloadFile(SDKManager.PackageDownloadUrl, false, string.Empty, strFileName, 1000, this.transform.name);
                _isDownloading = true;
            }
            }
        }
        else if (eState == VersionData.VersionType.UTYPE_ERROR)
        {
            // A retry is a fresh check: the panel starts from checking, and nothing downloads before it is asked for.
            _eCurType = VersionData.VersionType.UTYPE_CHECKING;
            _isDownloading = false;
            Init();
        }
    }

    /// <summary>
    /// Turns the update percentage into a size string using the total cached by GetVersionDataSize.
    /// For example, 0.5 of 300 gives 150, shown as 0.15M, while 0.5 of 150 gives 75, shown as
    /// 75.00K. It returns 1k until a non-zero total has been cached.
    /// </summary>
    private string GetLoadedSize()
    {
        if (_versionData == null || _totalSize == 0)
            return "1k";
        float fPercent = _versionData.GetUpdatePercent();
        float fDownloadSize = fPercent * _totalSize;
        if (fDownloadSize < 100)
        {
            return string.Format("{0:0.00}K", fDownloadSize);
        }
        else
        {
            return string.Format("{0:0.00}M", fDownloadSize / 1000);
        }
    }

    /// <summary>
    /// Also caches the total in _totalSize for GetLoadedSize. Values under 100 are shown with K,
    /// and larger ones are divided by 1000 and shown with M, so 2500 becomes 2.50M.
    /// </summary>
    private string GetVersionDataSize()
    {
        if (_versionData == null)
            return "1k";
        _totalSize = _versionData.GetUpdateVersionSize();
        if (_totalSize < 100)
        {
            return string.Format("{0:0.00}K", _totalSize);
        }
        else
        {
            return string.Format("{0:0.00}M", _totalSize / 1000);
        }
    }

    private string GetDownloadingVersion()
    {
        if (_versionData == null)
            return "????";
        return _versionData.GetDownloadingVersion();
    }

    /// <summary>
    /// Event-system entry point; the arguments are ignored and the call goes to the overload
    /// without parameters.
    /// </summary>
    public void ShowLoginBtn(EventMultiArgs args)
    {
        ShowLoginBtn();
    }

    /// <summary>
    /// Delegates to the Lua login controller by function name, passing no arguments.
    /// </summary>
    public void ShowLoginBtn()
    {
        UIManager.CallLuaFuncCall("LoginController:ToShowLoginBtn", null);
    }
}
