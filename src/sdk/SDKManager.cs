using System.Net.Http;
using System.Threading.Tasks;
using System.Xml;
using UnityEngine;

namespace sdk
{
    /// <summary>
    /// The platform SDK's side of the start: it fetches the URL settings (from the address in the
    /// client's settings) and reports through loadCallback.
    /// </summary>
    public class SDKManager : Utils.Singleton<SDKManager>
    {
        public delegate void LoadCallback(bool result, int errorCode);
        public LoadCallback loadCallback;

        /// <summary>Error code of a URL settings fetch that got no answer.</summary>
        public const int ERROR_NO_ANSWER = 1;
        /// <summary>Error code of URL settings that could not be read.</summary>
        public const int ERROR_BAD_SETTINGS = 2;

        /// <summary>The web page that offers a new program version, and the program package's address.</summary>
        public static string PackageDownloadWeb = string.Empty;
        public static string PackageDownloadUrl = string.Empty;
        /// <summary>The version server's listing.</summary>
        public static string VersionListUrl = string.Empty;

        private static readonly HttpClient http = new HttpClient();
        private Task<string> _loading;

        /// <summary>No platform SDK has to start first here.</summary>
        public static bool needWaitForSDKInitComplete_ToCheckVersion()
        {
            return false;
        }

        public static bool isAppStoreVersion()
        {
            return false;
        }

        public void LoadUrlXml()
        {
            _loading = http.GetStringAsync(ClientSettings.Get("urlSettings"));
        }

        void Update()
        {
            if (_loading == null || !_loading.IsCompleted)
            {
                return;
            }
            Task<string> done = _loading;
            _loading = null;
            int error = 0;
            if (done.Status != TaskStatus.RanToCompletion)
            {
                error = ERROR_NO_ANSWER;
            }
            else
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(done.Result);
                    VersionListUrl = new System.Uri(doc.SelectSingleNode("/urls/versionList").InnerText).AbsoluteUri;
                    PackageDownloadWeb = doc.SelectSingleNode("/urls/packageDownloadWeb").InnerText;
                    PackageDownloadUrl = doc.SelectSingleNode("/urls/packageDownloadUrl").InnerText;
                }
                catch (System.Exception e)
                {
                    Debug.LogError("URL settings: " + e.Message);
                    error = ERROR_BAD_SETTINGS;
                }
            }
            if (loadCallback != null)
            {
                loadCallback(error == 0, error);
            }
        }
    }
}
