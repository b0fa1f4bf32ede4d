/*
 * Runs the start-up version check end to end. Each test writes a version list and files into the
 * served folder, starts serving, lays the start scene, then waits until the VersionCheck panel
 * shows a tip or the game starts. Panel text is read through Shown, which yields null while an
 * element is hidden, so waits compare directly against the expected string. Package downloads that
 * need a stalled or silent server use TestHost, a one-connection loopback server, and
 * PointPackageAt rewrites urls.xml so the check reaches it.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VersionCheckTests : StartTest
{
    /// <summary>
    /// Looked up on every use, because Host.Reset and a new LayScene can rebuild the panel.
    /// </summary>
    Transform Panel { get { return GameObject.Find("VersionCheck").transform; } }
    /// <summary>
    /// Returns null while the element is inactive in the hierarchy, so a wait can't match text left
    /// on a hidden element.
    /// </summary>
    string Shown(string path) { Transform t = Panel.Find(path); return t.gameObject.activeInHierarchy ? t.GetComponent<Text>().text : null; }
    /// <summary>
    /// Presses and releases with one frame between, so the button sees a full click.
    /// </summary>
    void ClickOK()
    {
        // The OK button sits at (0, -200) of the UI root, the screen point (320, 368).
        Host.SetMouse(new Vector2(320, 368), true);
        Host.Step(Frame);
        Host.SetMouse(new Vector2(320, 368), false);
        Host.Step(Frame);
    }

    [Fact]
    public void UpToDateEntersTheGame()
    {
        Serve(true);
        StartUp.LayScene();
        Assert.True(WaitFor(GameStarted));
        // With the served list up to date, the version label reads 1.1 and the game starts.
        Assert.Equal("版本号:1.1", Panel.Find("versionShowLb").GetComponent<Text>().text);
    }

    [Fact]
    public void ResourceUpdateDownloadsWithProgressThenEnters()
    {
        File.WriteAllText(Path.Combine(served, "versions.txt"), "program 1 12.5\nresource 2\npackage 2 res_2.pack 3\n");
        File.WriteAllBytes(Path.Combine(served, "res_2.pack"), new byte[3000]);
        Serve(true);
        StartUp.LayScene();
        Assert.True(WaitFor(() => Shown("Container/BoxLoading/Tip") == "资源更新完成"));
        Assert.Equal(1f, Panel.Find("Container/BoxLoading/slider").GetComponent<Slider>().value);
        // The game doesn't start at the moment the completion tip shows, only some time
        // afterwards.
        Assert.False(GameStarted());
        Assert.True(WaitFor(GameStarted));
        Assert.Equal(2, VersionData.GetLocalVersion());
        // The 3000-byte pack is stored under res in persistent data, and the local version becomes
        // 2.
        Assert.Equal(3000, new FileInfo(Path.Combine(Application.persistentDataPath, "res", "res_2.pack")).Length);
    }

    [Fact]
    public void NewProgramVersionOffersItsDownload()
    {
        File.WriteAllText(Path.Combine(served, "versions.txt"), "program 2 30.5\nresource 1\n");
        File.WriteAllBytes(Path.Combine(served, "game.apk"), new byte[500]);
        Serve(true);
        StartUp.LayScene();
        Assert.True(WaitFor(() => Shown("Container/BoxLoading/Tip") == "下载版本包完成，正在安装..."));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "game.apk")));
        Assert.False(GameStarted());

        // Where the settings name a web page instead, the panel offers it.
        File.WriteAllText(Path.Combine(served, "urls.xml"), File.ReadAllText(Path.Combine(served, "urls.xml"))
            .Replace("<packageDownloadWeb></packageDownloadWeb>", "<packageDownloadWeb>http://127.0.0.1/download</packageDownloadWeb>"));
        // Host.Reset followed by LayScene runs the check again with the edited settings.
        Host.Reset();
        StartUp.LayScene();
        Assert.True(WaitFor(() => Shown("Container/BoxLoading/CheckTip/Text") == "有新版本发布，快去下载吧"));
        Assert.Equal("更   新", Shown("Container/BoxLoading/OKButton/Text"));
    }

    [Fact]
    public void NoServerShowsTheErrorAndRetryEntersOnceItIsBack()
    {
        StartUp.LayScene();
        // With nothing served, the check stops at the interruption tip; Serve and one OK click
        // then let it start the game.
        Assert.True(WaitFor(() => Shown("Container/BoxLoading/CheckTip/Text") == "检测版本中断，请稍后继续(1)。"));
        Serve(true);
        ClickOK();
        Assert.True(WaitFor(GameStarted));
    }

    [Fact]
    public void RetryIsAFreshCheck()
    {
        const string missing = "检测版本中断，请稍后重试。(NO_VERSION_LIST)";
        // Moving the list away makes each check fail with the missing-list tip.
        File.Move(Path.Combine(served, "versions.txt"), Path.Combine(served, "versions.bak"));
        Serve(true);
        StartUp.LayScene();
        Assert.True(WaitFor(() => Shown("Container/BoxLoading/CheckTip/Text") == missing));
        ClickOK();
        // The OK click rechecks and shows the same failure, with the button still reading OK.
        Assert.True(WaitFor(() => Shown("Container/BoxLoading/CheckTip/Text") == missing));
        Assert.Equal("确定", Shown("Container/BoxLoading/OKButton/Text"));

        File.WriteAllText(Path.Combine(served, "versions.txt"), "program 2 30.5\nresource 1\n");
        File.WriteAllBytes(Path.Combine(served, "game.apk"), new byte[500]);
        // Once a list is back, the next click reads it afresh and begins the program download.
        ClickOK();
        Assert.True(WaitFor(() => Shown("Container/BoxLoading/Tip") == "下载版本包完成，正在安装..."));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "game.apk")));
    }

    [Fact]
    public void PackageDownloadReportsItsProgressAndFailsOnTimeoutOrMissingFile()
    {
        File.WriteAllText(Path.Combine(served, "versions.txt"), "program 2 3.5\nresource 1\n");
        // 3670016 bytes is 3.5 M. TestHost first sends half, so the tip reads 1.75M / 3.50M and
        // the slider 0.5.
        byte[] package = new byte[3670016];
        using (TestHost host = new TestHost(package))
        {
            PointPackageAt("http://127.0.0.1:" + host.Port + "/game.apk");
            StartUp.LayScene();
            Assert.True(WaitFor(() => Shown("Container/BoxLoading/Tip") == "下载版本包(2):  1.75M / 3.50M"));
            Assert.Equal(0.5f, Panel.Find("Container/BoxLoading/slider").GetComponent<Slider>().value);
            // Releases the second half, after which the whole package is on disk.
            host.letGo.Set();
            Assert.True(WaitFor(() => Shown("Container/BoxLoading/Tip") == "下载版本包完成，正在安装..."));
            Assert.Equal(package.Length, new FileInfo(Path.Combine(Application.persistentDataPath, "game.apk")).Length);
        }

        using (TestHost silent = new TestHost(null))
        {
            PointPackageAt("http://127.0.0.1:" + silent.Port + "/game.apk");
            Host.Reset();
            StartUp.LayScene();
            Assert.True(WaitFor(() => Shown("Container/BoxLoading/OKButton/Text") == "重新下载"));
            // A server that never answers ends in a timeout with error code 0 and a button
            // offering to download again.
            Assert.Equal("timed out(错误码：0)", Shown("Container/BoxLoading/CheckTip/Text"));
        }

        PointPackageAt(ClientSettings.Get("urlSettings").Replace("urls.xml", "missing.apk"));
        Host.Reset();
        StartUp.LayScene();
        Assert.True(WaitFor(() => Shown("Container/BoxLoading/OKButton/Text") == "重新下载"));
        // A served URL with no file behind it ends with error code 404.
        Assert.EndsWith("(错误码：404)", Shown("Container/BoxLoading/CheckTip/Text"));
    }

    [Fact]
    public void OnCarrierDataAResourceUpdateAsksFirst()
    {
        File.WriteAllText(Path.Combine(served, "versions.txt"), "program 1 12.5\nresource 2\npackage 2 res_2.pack 3\n");
        File.WriteAllBytes(Path.Combine(served, "res_2.pack"), new byte[3000]);
        Host.SetNetwork(NetworkReachability.ReachableViaCarrierDataNetwork);
        Serve(true);
        StartUp.LayScene();
        // On carrier data the check asks before downloading, quoting the pack size.
        Assert.True(WaitFor(() => Shown("Container/BoxLoading/CheckTip/Text") == "当前非WIFI网络环境，是否下载更新包(3.00K)？"));
        Host.Run(0.5f, Frame);
        // Half a second later nothing has been downloaded, so the download waits for the OK click.
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "res", "res_2.pack")));
        ClickOK();
        Assert.True(WaitFor(() => Shown("Container/BoxLoading/Tip") == "资源更新完成"));
        Assert.Equal(2, VersionData.GetLocalVersion());
    }

    void PointPackageAt(string url)
    {
        string file = Path.Combine(served, "urls.xml");
        // Serving stops while urls.xml is rewritten and starts again afterwards.
        Serve(false);
        // Replaces whatever URL sits in packageDownloadUrl with the given one.
        File.WriteAllText(file, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(file), "<packageDownloadUrl>.*</packageDownloadUrl>", "<packageDownloadUrl>" + url + "</packageDownloadUrl>"));
        Serve(true);
    }

    /// <summary>A host on 127.0.0.1 for one download: it sends the headers and half the body, the rest
    /// once let go; with no body it accepts the connection and never answers.</summary>
    sealed class TestHost : System.IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which Port then reads from the bound endpoint.
        /// </summary>
        readonly System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        /// <summary>
        /// The worker blocks on this after its first reply; Dispose sets it so the worker can
        /// finish.
        /// </summary>
        public readonly System.Threading.ManualResetEventSlim letGo = new System.Threading.ManualResetEventSlim();
        public int Port { get { return ((System.Net.IPEndPoint)listener.LocalEndpoint).Port; } }

        public TestHost(byte[] body)
        {
            listener.Start();
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    using (System.Net.Sockets.TcpClient client = listener.AcceptTcpClient())
                    {
                        Stream s = client.GetStream();
                        string request = "";
                        while (!request.EndsWith("\r\n\r\n")) request += (char)s.ReadByte();
                        if (body != null)
                        {
                            // Content-Length carries the full size, so the client waits for the
                            // second half.
                            s.Write(System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
                            s.Write(body, 0, body.Length / 2);
                        }
                        letGo.Wait();
                        if (body != null) s.Write(body, body.Length / 2, body.Length - body.Length / 2);
                    }
                }
                catch (System.Exception) { }
            });
        }

        /// <summary>
        /// Setting letGo first frees a blocked worker before the listener stops.
        /// </summary>
        public void Dispose() { letGo.Set(); listener.Stop(); }
    }
}
