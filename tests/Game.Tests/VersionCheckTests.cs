using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VersionCheckTests : StartTest
{
    Transform Panel { get { return GameObject.Find("VersionCheck").transform; } }
    string Shown(string path) { Transform t = Panel.Find(path); return t.gameObject.activeInHierarchy ? t.GetComponent<Text>().text : null; }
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
        Assert.False(GameStarted());
        Assert.True(WaitFor(GameStarted));
        Assert.Equal(2, VersionData.GetLocalVersion());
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
        Host.Reset();
        StartUp.LayScene();
        Assert.True(WaitFor(() => Shown("Container/BoxLoading/CheckTip/Text") == "有新版本发布，快去下载吧"));
        Assert.Equal("更   新", Shown("Container/BoxLoading/OKButton/Text"));
    }

    [Fact]
    public void NoServerShowsTheErrorAndRetryEntersOnceItIsBack()
    {
        StartUp.LayScene();
        Assert.True(WaitFor(() => Shown("Container/BoxLoading/CheckTip/Text") == "检测版本中断，请稍后继续(1)。"));
        Serve(true);
        ClickOK();
        Assert.True(WaitFor(GameStarted));
    }

    [Fact]
    public void MissingVersionListShowsTheErrorAndRetryEnters()
    {
        File.Move(Path.Combine(served, "versions.txt"), Path.Combine(served, "versions.bak"));
        Serve(true);
        StartUp.LayScene();
        Assert.True(WaitFor(() => Shown("Container/BoxLoading/CheckTip/Text") == "检测版本中断，请稍后重试。(NO_VERSION_LIST)"));
        File.Move(Path.Combine(served, "versions.bak"), Path.Combine(served, "versions.txt"));
        ClickOK();
        Assert.True(WaitFor(GameStarted));
    }
}
