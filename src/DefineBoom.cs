/*
 * Pools three kinds of battle effects under one parent at x=9999. These are hit blasts, death
 * effects, and named effects kept per string key, each key with its own pool and playing list.
 * Init, InitDeadEffect and InitDefinePool set templates and fill the pools. The Play methods take
 * an item from a pool, or in some cases the earliest still-playing one, place it and append it to
 * a playing list. UpdatePerFrame returns finished items to their pools. Named effects also return
 * on their animation's finish callback or after fDestroyTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// id is unique per instance and is passed to the frame animation as iParam, so the finish callback
/// can find it; fDestroyTime ≤ 0 turns off timed removal.
/// </summary>
public class DefineBoomData
{
    public int id;
    public string keyName;
    public Transform obj;
    public PListMonoSpriteRender plistMono;
    public bool fAutoDestroy;
    public float usedTime;
    public float fDestroyTime = -1;
}
[SLua.CustomLuaClassAttribute]
public class BulletBoomSys
{
    private Queue<BoomData> _boomPool = new Queue<BoomData>();
    private List<BoomData> _boomList = new List<BoomData>();
    private GameObject boomTemplate;
    private Transform tfParent;
    private Transform tfPlayParent;
    private BoomData tmpData;
    private float tmpDeltaTime;
    private Vector3 tmpV3;
    private int tmpSortingOrder;
    private Quaternion tmpQ = Quaternion.identity;

    private Queue<DeadBoomData> _deadBoomPool = new Queue<DeadBoomData>();
    private List<DeadBoomData> _deadBoomList = new List<DeadBoomData>();
    private GameObject deadBoomTemplate;
    private Transform tfDeadPlayParent;
    private DeadBoomData tmpDeadData;
    private Vector3 scaleOne = Vector3.one;
    private int deadBoomRotateIndex = 0;

    private Transform tfDefinePlayParent;
    private DefineBoomData tmpDefineData;

    /// <summary>
    /// Shared across all keys, so ids stay unique among every named effect instance.
    /// </summary>
    private int uid;

    private Dictionary<string, GameObject> dicDefineTemplate = new Dictionary<string, GameObject>();
    private Dictionary<string, Queue<DefineBoomData>> _definePool = new Dictionary<string, Queue<DefineBoomData>>();
    private Dictionary<string, List<DefineBoomData>> _definePlayingList = new Dictionary<string, List<DefineBoomData>>();

    /// <summary>
    /// Tops the blast pool up to poolSize, creating the shared parent if no pool has yet.
    /// </summary>
    private void InitPool(int poolSize)
    {
        if (tfParent == null)
        {
            tfParent = new GameObject().transform;
            tfParent.position = new Vector3(9999, 0, 0);
            tfParent.name = "BoomPool";
        }

        int count = _boomPool.Count;
        if (count < poolSize)
        {
            for (int i = 0; i < poolSize - count; i++)
            {
                BoomData data = new BoomData();
                data.obj = GameObject.Instantiate(boomTemplate).transform;
                data.tfBoom = data.obj.Find("Boom");
                data.tfSmoke1 = data.obj.Find("Smoke1");
                data.obj.name = ("Boom" + i);
                data.obj.SetParent(tfParent);
                data.obj.localPosition = Vector3.zero;
                _boomPool.Enqueue(data);
            }
        }
    }

    /// <summary>
    /// Tries the pool first. With 200 or more playing, it takes the earliest one off the playing
    /// list; PlayBoom then re-inits it and appends it again. Otherwise it builds a new blast.
    /// </summary>
    public BoomData GetOneBoom()
    {
        if (_boomPool.Count > 0)
        {
            return _boomPool.Dequeue();
        }

        if (_boomList.Count >= 200)
        {
            tmpData = _boomList[0];
            _boomList.RemoveAt(0);
            return tmpData;
        }

        tmpData = new BoomData();
        tmpData.obj = GameObject.Instantiate(boomTemplate).transform;
        tmpData.tfBoom = tmpData.obj.Find("Boom");
        tmpData.tfSmoke1 = tmpData.obj.Find("Smoke1");
        tmpData.obj.name = ("Boom");
        tmpData.obj.SetParent(tfParent);
        return tmpData;
    }

    public void RecoveryBoom(BoomData data)
    {
        data.obj.SetParent(tfParent);
        data.obj.localPosition = Vector3.zero;
        _boomPool.Enqueue(data);
    }

    /// <summary>
    /// Counts down from base+20 to base, then wraps, so newer blasts draw under older ones. With a
    /// base of 300, the first call (0 → −1) is out of range and gives 320; later calls give 319 …
    /// 300, and then 320 again.
    /// </summary>
    public int GetSortingOrder()
    {
        tmpSortingOrder--;
        if (tmpSortingOrder < BattleManager._sortingOrderBoom || tmpSortingOrder > BattleManager._sortingOrderBoom + 20)
        {
            tmpSortingOrder = BattleManager._sortingOrderBoom + 20;
        }

        return tmpSortingOrder;
    }

    public void PlayBoom(Vector3 pos)
    {
        if (tfPlayParent != null)
        {
            tmpData = GetOneBoom();
            tmpData.obj.SetParent(tfPlayParent);
            tmpData.obj.localPosition = pos;
            tmpData.Init(GetSortingOrder());

            tmpV3.x = 0;
            tmpV3.y = 0;
            // Random roll in [−180, 180] degrees so repeated blasts look different.
            tmpV3.z = UnityEngine.Random.Range(-180f, 180f);
            tmpQ.eulerAngles = tmpV3;
            tmpData.obj.localRotation = tmpQ;

            _boomList.Add(tmpData);
        }
    }

    /// <summary>
    /// Each death effect is Init'd once here to find its child renderers, which reuse then relies
    /// on.
    /// </summary>
    private void InitDeadPool(int poolSize)
    {
        if (tfParent == null)
        {
            tfParent = new GameObject().transform;
            tfParent.position = new Vector3(9999, 0, 0);
            tfParent.name = "BoomPool";
        }

        int count = _deadBoomPool.Count;
        if (count < poolSize)
        {
            for (int i = 0; i < poolSize - count; i++)
            {
                DeadBoomData data = new DeadBoomData();
                data.obj = GameObject.Instantiate(deadBoomTemplate).transform;
                data.Init(data.obj);
                data.obj.name = ("DeadBoom" + i);
                data.obj.SetParent(tfParent);
                data.obj.localPosition = Vector3.zero;
                _deadBoomPool.Enqueue(data);
            }
        }
    }

    /// <summary>
    /// Never builds a new effect: with the pool empty it takes the earliest playing one off
    /// _deadBoomList.
    /// </summary>
    public DeadBoomData GetOneDeadBoom()
    {
        if (_deadBoomPool.Count > 0)
        {
            return _deadBoomPool.Dequeue();
        }

        tmpDeadData = _deadBoomList[0];
        _deadBoomList.RemoveAt(0);
        return tmpDeadData;
    }

    public void RecoveryDeadBoom(DeadBoomData data)
    {
        data.obj.SetParent(tfParent);
        data.obj.localPosition = Vector3.zero;
        _deadBoomPool.Enqueue(data);
    }

    public void PlayDeadBoom(Vector3 pos, float scale)
    {
        if (tfDeadPlayParent != null)
        {
            tmpDeadData = GetOneDeadBoom();
            
            tmpDeadData.obj.SetParent(tfDeadPlayParent);
            tmpDeadData.obj.localPosition = pos;
            tmpDeadData.obj.localScale = scaleOne * scale;
            // Each play turns 5° more than the last; 72 steps cover 360° before the index wraps.
            tmpDeadData.obj.eulerAngles = new Vector3(0, 0, deadBoomRotateIndex * 5);
            tmpDeadData.RePlay();

            _deadBoomList.Add(tmpDeadData);
            deadBoomRotateIndex++;
            if (deadBoomRotateIndex >= 72)
            {
                deadBoomRotateIndex = 0;
            }
        }
    }

    /// <summary>
    /// The first template stored for a key is kept, but instances added by this call are cloned
    /// from the template passed in.
    /// </summary>
    public void InitDefinePool(string key, GameObject template, int poolSize)
    {
        UtilTools.ResetSpriteRenderShader(template.transform);
        if (!dicDefineTemplate.ContainsKey(key))
        {
            dicDefineTemplate.Add(key, template);
        }

        if (tfParent == null)
        {
            tfParent = new GameObject().transform;
            tfParent.position = new Vector3(9999, 0, 0);
            tfParent.name = "BoomPool";
        }

        Queue<DefineBoomData> _pool;
        if (!_definePool.ContainsKey(key))
        {
            _pool = new Queue<DefineBoomData>();
            _definePool.Add(key, _pool);
        }
        else
        {
            _pool = _definePool[key];
        }

        int count = _pool.Count;
        if (count < poolSize)
        {
            for (int i = 0; i < poolSize - count; i++)
            {
                DefineBoomData data = new DefineBoomData();
                data.id = uid++;
                data.obj = GameObject.Instantiate(template).transform;
                data.obj.name = (key + i);
                data.keyName = key;
                data.obj.SetParent(tfParent);
                data.obj.localPosition = Vector3.zero;
                data.plistMono = data.obj.GetComponent<PListMonoSpriteRender>();
                _pool.Enqueue(data);
            }
        }
    }

    /// <summary>
    /// Searches the playing lists of every key; returns null if the id is not playing.
    /// </summary>
    public DefineBoomData GetByID(int id)
    {
        foreach (string keyName in _definePlayingList.Keys)
        {
            for(int i=0;i< _definePlayingList[keyName].Count; i++)
            {
                if(_definePlayingList[keyName][i].id == id)
                {
                    return _definePlayingList[keyName][i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns null when the key has no pool. With its pool empty, it takes the earliest entry of
    /// that key's playing list.
    /// </summary>
    public DefineBoomData GetOneDefineBoom(string key)
    {
        Queue<DefineBoomData> _pool;
        if (_definePool.ContainsKey(key))
        {
            _pool = _definePool[key];
            if (_pool.Count > 0)
            {
                return _pool.Dequeue();
            }
            else if (_definePlayingList.ContainsKey(key))
            {
                //从正在使用的中拿一个回来重用
                tmpDefineData = _definePlayingList[key][0];
                _definePlayingList[key].RemoveAt(0);
                return tmpDefineData;
            }
        }

        return null;
    }

    /// <summary>
    /// data.keyName must still have a pool, otherwise the dictionary indexer throws
    /// KeyNotFoundException.
    /// </summary>
    public void RecoveryDefineBoom(DefineBoomData data)
    {
        data.obj.SetParent(tfParent);
        data.obj.localPosition = Vector3.zero;
        _definePool[data.keyName].Enqueue(data);
    }

    //移除并销毁池中闲置的特效，正在播放的特效不受影响
    public void DestroyDefinePool(string key)
    {
        if (_definePool.ContainsKey(key))
        {
            Queue<DefineBoomData> _pool = _definePool[key];
            DefineBoomData _data;
            while (_pool.Count > 0)
            {
                _data = _pool.Dequeue();
                if (_data != null && _data.obj != null)
                {
                    GameObject.Destroy(_data.obj.gameObject);
                }
            }
            _data = null;
            _definePool.Remove(key);
            dicDefineTemplate.Remove(key);
        }
    }

    /// <summary>
    /// With autoDestroy the item returns to its pool when its animation calls OnFinishPList. A
    /// destroyTime above 0 also returns it through UpdatePerFrame once that many seconds pass.
    /// </summary>
    public void PlayDefineBoom(string key, Transform tfBind, Vector3 pos, float scale, float destroyTime, bool autoDestroy)
    {
        // Nothing is taken from the pool or the playing list without a bind to play on.
        DefineBoomData tmpData = tfBind != null ? GetOneDefineBoom(key) : null;
        if (tfBind != null && tmpData != null)
        {
            tmpData.obj.SetParent(tfBind);
            tmpData.obj.localPosition = pos;
            tmpData.obj.localScale = scaleOne * scale;
            // The id travels with the animation so OnFinishPList can map the callback back to this
            // item.
            tmpData.plistMono.iParam = tmpData.id;
            tmpData.fDestroyTime = destroyTime;
            tmpData.usedTime = 0;
            tmpData.fAutoDestroy = autoDestroy;
            if (tmpData.fAutoDestroy)
            {
                tmpData.plistMono.onFinish = OnFinishPList;
            }
            else
            {
                // Pooled items keep earlier settings, so a stale finish callback is cleared here.
                tmpData.plistMono.onFinish = null;
            }
            tmpData.plistMono.Play(true, 1);
       
            List<DefineBoomData> _list;
            if (!_definePlayingList.ContainsKey(key))
            {
                _list = new List<DefineBoomData>();
                _definePlayingList.Add(key, _list);
            }
            else
            {
                _list = _definePlayingList[key];
            }
            _list.Add(tmpData);
        }
    }

    DefineBoomData tmpFinishData;
    /// <summary>
    /// Ids no longer playing are ignored, so a late or repeated finish does nothing.
    /// </summary>
    public void OnFinishPList(GameObject go, int iParam)
    {
        tmpFinishData = GetByID(iParam);
        if(tmpFinishData != null)
        {
            RecoveryDefineBoom(tmpFinishData);
            _definePlayingList[tmpFinishData.keyName].Remove(tmpFinishData);
        }
    }

    public void UpdatePerFrame()
    {
        tmpDeltaTime = Time.deltaTime;

        // Every item that finishes is recovered in the frame it finishes; the index steps back
        // after a removal so the next item is not skipped.
        for (int i = 0; i < _boomList.Count; i++)
        {
            // Update returns false when the effect has run its course; the item is then pooled in
            // the same frame.
            if (!_boomList[i].Update(tmpDeltaTime))
            {
                RecoveryBoom(_boomList[i]);
                _boomList.RemoveAt(i--);
            }
        }

        ///////////////////////////////
        for (int i = 0; i < _deadBoomList.Count; i++)
        {
            if (!_deadBoomList[i].Update(tmpDeltaTime))
            {
                RecoveryDeadBoom(_deadBoomList[i]);
                _deadBoomList.RemoveAt(i--);
            }
        }

        /////////////////////////////////
        Dictionary<string, List<DefineBoomData>>.Enumerator enDefineTmp = _definePlayingList.GetEnumerator();
        DefineBoomData defineData;
        DefineBoomData toRemoveData = null;
        List<DefineBoomData> listDefineData;
        while (enDefineTmp.MoveNext())
        {
            listDefineData = enDefineTmp.Current.Value;
            for (int i = 0; i < listDefineData.Count; i++)
            {
                defineData = listDefineData[i];
                // Time only advances for items with a destroy time. toRemoveData keeps just the
                // last overdue item found, so at most one named effect is recovered per frame.
                if (defineData.fDestroyTime > 0)
                {
                    defineData.usedTime += Time.deltaTime;
                    if (defineData.usedTime > defineData.fDestroyTime)
                    {
                        toRemoveData = defineData;
                    }
                }
            }
        }
        listDefineData = null;

        // The item is recovered after the scan, so no playing list changes while it is being
        // iterated.
        if (toRemoveData != null)
        {
            RecoveryDefineBoom(toRemoveData);
            _definePlayingList[toRemoveData.keyName].Remove(toRemoveData);
        }
    }

    /// <summary>
    /// PlayBoom does nothing until this sets the play root.
    /// </summary>
    public void Init(Transform template, int poolSize, Transform playRoot)
    {
        UtilTools.ResetSpriteRenderShader(template);
        boomTemplate = template.gameObject;
        tfPlayParent = playRoot;
        InitPool(poolSize);
    }

    public void InitDeadEffect(Transform templateDeadEffect, int poolSizeDeadEffect, Transform playRoot)
    {
        UtilTools.ResetSpriteRenderShader(templateDeadEffect);
        deadBoomTemplate = templateDeadEffect.gameObject;
        tfDeadPlayParent = playRoot;
        InitDeadPool(poolSizeDeadEffect);
    }

    /// <summary>
    /// Returns every playing item of all three kinds to its pool. Pools, templates and the per-key
    /// playing lists, now empty, are kept.
    /// </summary>
    public void Clear()
    {
        int count = _boomList.Count;
        for (int i = 0; i < count; i++)
        {
            RecoveryBoom(_boomList[i]);
        }

        _boomList.Clear();

        count = _deadBoomList.Count;
        for (int i = 0; i < count; i++)
        {
            RecoveryDeadBoom(_deadBoomList[i]);
        }

        Dictionary<string, List<DefineBoomData>>.Enumerator enDefineTmp = _definePlayingList.GetEnumerator();
        DefineBoomData defineData;
        List<DefineBoomData> listDefineData;
        while (enDefineTmp.MoveNext())
        {
            listDefineData = enDefineTmp.Current.Value;
            for (int i = 0; i < listDefineData.Count; i++)
            {
                defineData = listDefineData[i];
                RecoveryDefineBoom(defineData);
            }

            listDefineData.Clear();
        }
        listDefineData = null;

        _deadBoomList.Clear();

        tmpData = null;
    }
}
