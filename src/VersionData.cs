/*
 * Runs the update check as a state machine that advances only inside Poll, and Poll runs only when
 * VersionTypeToUpdate is read or StartUpdateVersion is called, so a caller has to keep reading the
 * property, for example every frame. The constructor starts fetching the listing. Once the listing
 * arrives, ReadListing picks one state: program update, resource download, up to date or error.
 * Downloading begins only after StartUpdateVersion has been called. A finished download records
 * the new resource version in version.txt and moves to UTYPE_TO_ANNOUNCEMENT, while any failure
 * moves to UTYPE_ERROR with the reason in ErrorCodeData.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using sdk;
using UnityEngine;

/// <summary>
/// The version check: the client's program version (ClientDefine.LOCAL_PROGRAM_VERSION) and
/// resource version (GetLocalVersion) against the version server's listing, and the download of
/// the resource packages the listing names into the local data folder. The listing is lines of
/// "program {version} {package size in M}", "resource {version}" and, for each resource update,
/// "package {version} {file, beside the listing} {size in K}".
/// </summary>
public class VersionData
{
    public enum VersionType
    {
        UTYPE_CHECKING,
        UTYPE_TO_ANNOUNCEMENT,
        UTYPE_TO_DOWNLOADING,
        UTYPE_TO_UPDATE_VERSION,
        UTYPE_ERROR,
    }

    public enum ErrorCode
    {
        NONE,
        NO_VERSION_LIST,
        BAD_VERSION_LIST,
        DOWNLOAD_FAILED,
    }

    public static bool HealthTips = true;
    public static bool ShowTipWhenInToGame;
    public static bool _versionChecked;
    /// <summary>
    /// The size text from the listing's "program" line, kept as written.
    /// </summary>
    public static string _strPackageSize = string.Empty;
    public static string _toLoadProgramVersion = string.Empty;

    private class Package
    {
        public int version;
        public string url;
        public float sizeK;
    }

    private static readonly HttpClient http = new HttpClient();
    private Task<string> _listing;
    private Task _download;
    private bool _updateRequested;
    private VersionType _type = VersionType.UTYPE_CHECKING;
    private ErrorCode _error = ErrorCode.NONE;
    private List<Package> _packages = new List<Package>();
    private int _listedResource;
    private float _totalK;
    private long _downloadedBytes;
    private string _downloadingVersion = string.Empty;

    public VersionData()
    {
        // Reads VersionListUrl at construction time, so the listing's address must already be set.
        _listing = http.GetStringAsync(SDKManager.VersionListUrl);
    }

    public VersionType VersionTypeToUpdate
    {
        get
        {
            // Reading the state is what moves the check forward: a finished fetch or download is
            // only noticed here.
            Poll();
            return _type;
        }
    }

    public ErrorCode ErrorCodeData
    {
        get { return _error; }
    }

    /// <summary>The resource version in the local data folder, else the one the program ships with.</summary>
    public static int GetLocalVersion()
    {
        string file = Path.Combine(Application.persistentDataPath, "version.txt");
        // A version.txt written by a completed download takes precedence over the shipped setting,
        // so later checks start from the downloaded version.
        return int.Parse(File.Exists(file) ? File.ReadAllText(file).Trim() : ClientSettings.Get("resourceVersion"));
    }

    /// <summary>Downloads the listed resource packages (once the check has found them).</summary>
    public void StartUpdateVersion()
    {
        _updateRequested = true;
        Poll();
    }

    public float GetUpdatePercent()
    {
        // Bytes are counted only when a whole package has arrived, so progress moves in steps:
        // with packages of 500K and 1500K, 512000 bytes after the first gives 512 / 2000 = 0.256.
        return _totalK <= 0 ? 0f : Mathf.Clamp01(_downloadedBytes / 1000f / _totalK);
    }

    /// <summary>The resource update's size in K.</summary>
    public float GetUpdateVersionSize()
    {
        return _totalK;
    }

    public string GetDownloadingVersion()
    {
        return _downloadingVersion;
    }

    private void Poll()
    {
        if (_listing != null && _listing.IsCompleted)
        {
            Task<string> listing = _listing;
            // Clearing the task before reading it makes sure each listing is handled only once.
            _listing = null;
            if (listing.Status != TaskStatus.RanToCompletion)
            {
                Fail(ErrorCode.NO_VERSION_LIST);
            }
            else
            {
                ReadListing(listing.Result);
            }
        }
        // Works in either order, whether StartUpdateVersion comes before or after the listing; the
        // null check keeps a second download from starting.
        if (_type == VersionType.UTYPE_TO_DOWNLOADING && _updateRequested && _download == null)
        {
            _download = Download();
        }
        if (_download != null && _download.IsCompleted)
        {
            if (_download.Status != TaskStatus.RanToCompletion)
            {
                Fail(ErrorCode.DOWNLOAD_FAILED);
            }
            else
            {
                // Records the listed version, so the next GetLocalVersion call returns it and the
                // packages fetched here are filtered out of later checks.
                File.WriteAllText(Path.Combine(Application.persistentDataPath, "version.txt"), _listedResource.ToString());
                UpToDate();
            }
            _download = null;
        }
    }

    private void ReadListing(string text)
    {
        int program = -1;
        _listedResource = -1;
        try
        {
            foreach (string line in text.Split('\n'))
            {
                // Trim strips the '\r' of CRLF line endings. A blank line gives "" as its first
                // field, which matches no keyword.
                string[] v = line.Trim().Split(' ');
                if (v[0] == "program")
                {
                    // A line short of fields throws here, and the catch below turns it into
                    // BAD_VERSION_LIST.
                    program = int.Parse(v[1]);
                    _strPackageSize = v[2];
                }
                else if (v[0] == "resource")
                {
                    _listedResource = int.Parse(v[1]);
                }
                else if (v[0] == "package")
                {
                    Package p = new Package();
                    p.version = int.Parse(v[1]);
                    p.url = new System.Uri(new System.Uri(SDKManager.VersionListUrl), v[2]).ToString();
                    // Uses the invariant culture so "1.5" reads as 1.5 whatever the device's
                    // locale.
                    p.sizeK = float.Parse(v[3], System.Globalization.CultureInfo.InvariantCulture);
                    _packages.Add(p);
                }
            }
        }
        catch (System.Exception)
        {
            program = -1;
        }
        if (program < 0 || _listedResource < 0)
        {
            Fail(ErrorCode.BAD_VERSION_LIST);
            return;
        }
        int local = GetLocalVersion();
        // Keeps only the packages between the local and listed versions: with local 3 and listed
        // 5, packages 3, 4, 5 and 6 leave 4 and 5.
        _packages.RemoveAll(p => p.version <= local || p.version > _listedResource);
        _packages.Sort((a, b) => a.version.CompareTo(b.version));
        _totalK = 0f;
        foreach (Package p in _packages)
        {
            _totalK += p.sizeK;
        }
        // A newer program outranks any resource download, and in that case _versionChecked stays
        // false.
        if (program > ClientDefine.LOCAL_PROGRAM_VERSION)
        {
            _toLoadProgramVersion = program.ToString();
            _type = VersionType.UTYPE_TO_UPDATE_VERSION;
        }
        else if (_listedResource > local)
        {
            _type = VersionType.UTYPE_TO_DOWNLOADING;
        }
        else
        {
            UpToDate();
        }
    }

    private async Task Download()
    {
        // CreateDirectory raises no error when the folder already exists.
        string folder = Path.Combine(Application.persistentDataPath, "res");
        Directory.CreateDirectory(folder);
        foreach (Package p in _packages)
        {
            // One package at a time, in ascending version order, so later versions are fetched
            // after the ones they follow.
            _downloadingVersion = p.version.ToString();
            // A failed request faults the task and stops the loop, which Poll reports as
            // DOWNLOAD_FAILED. Files already written stay on disk, but version.txt is not updated.
            byte[] data = await http.GetByteArrayAsync(p.url);
            // Names the file after the URL's last path segment, so packages whose URLs end in the
            // same name overwrite each other.
            File.WriteAllBytes(Path.Combine(folder, Path.GetFileName(new System.Uri(p.url).LocalPath)), data);
            _downloadedBytes += data.Length;
        }
    }

    private void UpToDate()
    {
        _type = VersionType.UTYPE_TO_ANNOUNCEMENT;
        _versionChecked = true;
    }

    private void Fail(ErrorCode error)
    {
        _error = error;
        _type = VersionType.UTYPE_ERROR;
    }
}
