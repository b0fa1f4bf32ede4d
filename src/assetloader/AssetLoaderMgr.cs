/*
 * Loads assets from Resources and caches them in a dictionary keyed by the path string exactly as
 * the caller passed it. The async path only queues the request: loadAssetAsync returns the task at
 * once, and the next Update runs the same synchronous load and then invokes the callback with
 * manual set to false. The callback should fetch the result through getAsset using the task's
 * name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace assetloader
{
    /// <summary>
    /// Loads assets by path (under Resources; an extension in the path is dropped) and keeps them by
    /// name. An async load calls back in a later frame, after the caller has set up the task.
    /// </summary>
    public class AssetLoaderMgr : AssetSingleton<AssetLoaderMgr>
    {
        public delegate void LoadCallback(bool manual, TaskBase task);

        private Dictionary<string, Object> _assets = new Dictionary<string, Object>();
        private List<KeyValuePair<TaskBase, LoadCallback>> _tasks = new List<KeyValuePair<TaskBase, LoadCallback>>();

        public Object loadAsset(string path, bool keep)
        {
            Object asset = getAsset(path, keep);
            if (asset == null)
            {
                // Passing null to ChangeExtension drops the extension: "ui/panel.prefab" becomes
                // "ui/panel".
                string file = System.IO.Path.ChangeExtension(path, null);
                asset = Resources.Load(file);
                if (asset == null)
                {
                    Debug.LogError("asset not found: " + path);
                    return null;
                }
                // Cached under the path as given, so "a.prefab" and "a" become separate entries
                // that each load from Resources.
                _assets[path] = asset;
            }
            return asset;
        }

        public TaskBase loadAssetAsync(string path, LoadCallback callback)
        {
            TaskBase task = new TaskBase();
            task._taskName = path;
            _tasks.Add(new KeyValuePair<TaskBase, LoadCallback>(task, callback));
            return task;
        }

        public Object getAsset(string name, bool keep)
        {
            Object asset;
            _assets.TryGetValue(name, out asset);
            return asset;
        }

        void Update()
        {
            List<KeyValuePair<TaskBase, LoadCallback>> tasks = _tasks;
            // Swapping in a fresh list lets callbacks queue new loads without changing the list
            // being looped over; those loads run next frame.
            _tasks = new List<KeyValuePair<TaskBase, LoadCallback>>();
            foreach (KeyValuePair<TaskBase, LoadCallback> t in tasks)
            {
                loadAsset(t.Key._taskName, true);
                if (t.Value != null)
                {
                    // Runs even when the load failed, in which case getAsset gives null for this
                    // task's name.
                    t.Value(false, t.Key);
                }
            }
        }
    }
}
