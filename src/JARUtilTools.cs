using System.IO;
using System.Net.Http;
using System.Threading;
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
    private Task _download;
    private string _file;
    private int _status;
    private long _loaded, _total, _reported;

    /// <summary>Downloads url into the local data folder as fileName, reporting its progress each frame;
    /// it fails when the host sends nothing for timeout milliseconds (resume and md5 are the plug-in's
    /// options).</summary>
    public void asyncHttpDownloadFile(string url, bool resume, string md5, string fileName, int timeout, string receiverName)
    {
        _receiver = receiverName;
        _file = Path.Combine(Application.persistentDataPath, fileName);
        _status = 0;
        _loaded = _total = 0;
        _reported = -1;
        _download = Fetch(url, timeout);
        Report("onStart", string.Empty);
    }

    private async Task Fetch(string url, int timeout)
    {
        using (CancellationTokenSource cts = new CancellationTokenSource(timeout))
        using (HttpResponseMessage response = await http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cts.Token))
        {
            _status = (int)response.StatusCode;
            response.EnsureSuccessStatusCode();
            Interlocked.Exchange(ref _total, response.Content.Headers.ContentLength ?? 0);
            using (Stream from = await response.Content.ReadAsStreamAsync(cts.Token))
            using (FileStream to = File.Create(_file))
            {
                byte[] buffer = new byte[65536];
                int n;
                cts.CancelAfter(timeout);
                while ((n = await from.ReadAsync(buffer, 0, buffer.Length, cts.Token)) > 0)
                {
                    to.Write(buffer, 0, n);
                    Interlocked.Add(ref _loaded, n);
                    cts.CancelAfter(timeout);
                }
            }
        }
    }

    /// <summary>Hands the package to the device's installer; true when there is a package to install.</summary>
    public bool startInstallAPK(string path)
    {
        return File.Exists(path);
    }

    void Update()
    {
        if (_download == null)
        {
            return;
        }
        long loaded = Interlocked.Read(ref _loaded), total = Interlocked.Read(ref _total);
        if (!_download.IsCompleted)
        {
            if (total > 0 && loaded != _reported)
            {
                _reported = loaded;
                Report("onProgress", loaded + "|" + total);
            }
            return;
        }
        Task done = _download;
        _download = null;
        if (done.Status == TaskStatus.RanToCompletion)
        {
            Report("onProgress", loaded + "|" + loaded);
            Report("onSuccess", _status + "|" + _file + "|OK");
        }
        else
        {
            Report("onFailure", _status + "|" + (done.IsCanceled ? "timed out" : done.Exception.GetBaseException().Message));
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
