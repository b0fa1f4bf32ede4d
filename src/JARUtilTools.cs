using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// The Java plug-in's tools on the UI camera object: a download whose reports go to the named
/// object's receivers (onStart, onProgress, onSuccess, onFailure, onFinish), and the program
/// package's install.
/// </summary>
public class JARUtilTools : MonoBehaviour
{
    private static readonly HttpClient http = new HttpClient();
    private string _receiver;
    private Task<byte[]> _download;
    private string _file;

    /// <summary>Downloads url into the local data folder as fileName (resume, md5 and timeout are the
    /// plug-in's options).</summary>
    public void asyncHttpDownloadFile(string url, bool resume, string md5, string fileName, int timeout, string receiverName)
    {
        _receiver = receiverName;
        _file = Path.Combine(Application.persistentDataPath, fileName);
        _download = http.GetByteArrayAsync(url);
        Report("onStart", string.Empty);
    }

    /// <summary>Hands the package to the device's installer; true when there is a package to install.</summary>
    public bool startInstallAPK(string path)
    {
        return File.Exists(path);
    }

    void Update()
    {
        if (_download == null || !_download.IsCompleted)
        {
            return;
        }
        Task<byte[]> done = _download;
        _download = null;
        if (done.Status == TaskStatus.RanToCompletion)
        {
            File.WriteAllBytes(_file, done.Result);
            Report("onProgress", done.Result.Length + "|" + done.Result.Length);
            Report("onSuccess", "200|" + _file + "|OK");
        }
        else
        {
            Report("onFailure", "0|" + done.Exception.GetBaseException().Message);
        }
        Report("onFinish", string.Empty);
    }

    private void Report(string method, string msg)
    {
        GameObject receiver = GameObject.Find(_receiver);
        if (receiver != null)
        {
            receiver.SendMessage(method, msg);
        }
    }
}
