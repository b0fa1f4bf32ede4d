/*
 * Pools and moves pickups that drift across the battle area. Init stores the template, atlas, play
 * root, speed and radius, and fills the pool. CreateBuff takes a pickup from the pool, or builds
 * one, puts it under the play root and adds it to the active list. UpdatePerFrame ages each active
 * pickup and blinks it near the end of its life. It also bounces it off the side and top edges and
 * removes it on timeout, past the bottom edge, or on touching the transform given to
 * SetPlainTransform, which calls eatBuffCallbck. Removed pickups return to a pool parent placed
 * far off to the side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;
using Scene;

[SLua.CustomLuaClassAttribute]
public class BuffSys
{
    private Queue<BuffData> _buffPool = new Queue<BuffData>();
    private List<BuffData> _buffList = new List<BuffData>();
    private GameObject buffTemplate;
    private Transform tfParent;
    private BuffData tmpData;
    private int tmpSortingOrder = 0;
    /// <summary>
    /// Replaced in Init by half the UI camera's curHeight; it bounds the top and bottom edges,
    /// while the sides use a fixed ±320.
    /// </summary>
    private float screenHalf = 568;
    private Color tmpColor = Color.white;

    private List<BuffData> removeList = new List<BuffData>();
    private List<BuffData>.Enumerator en;
    private SpriteAtlas buffAtlas;
    private Transform tfRoot;
    private float moveSpeed;
    private float radius;
    private Vector3 tmpPos;
    private Vector2 tmpDir;
    private Vector3 localScale;

    public delegate void EatBuffCallback(int id, int nType);
    /// <summary>
    /// Invoked with a pickup's id and type when it touches the plane transform; the pickup is then
    /// removed.
    /// </summary>
    public EatBuffCallback eatBuffCallbck;

    /// <summary>
    /// Creates the pool parent once at x=9899 and tops the pool up to poolSize; a pool holding 3
    /// with poolSize 10 gains 7 new objects.
    /// </summary>
    private void InitPool(int poolSize)
    {
        if (tfParent == null)
        {
            tfParent = new GameObject().transform;
            tfParent.position = new Vector3(9899, 0, 0);
            tfParent.name = "BuffPool";
        }

        int count = _buffPool.Count;
        if (count < poolSize)
        {
            for (int i = 0; i < poolSize - count; i++)
            {
                BuffData data = new BuffData();
                data.obj = GameObject.Instantiate(buffTemplate).transform;
                data.obj.name = ("Buff" + i);
                data.spriteBack = data.obj.Find("Back").GetComponent<SpriteRenderer>();
                data.spriteIcon = data.obj.Find("Icon").GetComponent<SpriteRenderer>();
                data.obj.SetParent(tfParent);
                _buffPool.Enqueue(data);
            }
        }
    }

    /// <summary>
    /// With an empty pool this builds a new object under the pool parent; the template needs "Back"
    /// and "Icon" children.
    /// </summary>
    public BuffData GetOneBuff()
    {
        if (_buffPool.Count > 0)
        {
            return _buffPool.Dequeue();
        }

        BuffData data = new BuffData();
        data.obj = GameObject.Instantiate(buffTemplate).transform;
        data.obj.name = ("Buff");
        data.spriteBack = data.obj.Find("Back").GetComponent<SpriteRenderer>();
        data.spriteIcon = data.obj.Find("Icon").GetComponent<SpriteRenderer>(); 
        data.obj.SetParent(tfParent);
        return data;
    }

    /// <summary>
    /// This only reparents and enqueues; the caller must also take the pickup out of _buffList.
    /// </summary>
    public void RecoveryBuff(BuffData data)
    {
        data.obj.SetParent(tfParent);
        data.obj.localPosition = Vector3.zero;
        _buffPool.Enqueue(data);
    }

    /// <summary>
    /// Each pickup uses two orders (back, then icon at +1), so orders step by 2 from
    /// _sortingOrderBuff and wrap after 50. With a base of 500 it hands out 500, 502, …, 598, then
    /// 500 again.
    /// </summary>
    public int GetBuffSortinOrder()
    {
        if(tmpSortingOrder == 0)
        {
            tmpSortingOrder = BattleManager._sortingOrderBuff;
        }

        int ret = tmpSortingOrder;
        tmpSortingOrder += 2;

        if (tmpSortingOrder >= BattleManager._sortingOrderBuff + 100)
        {
            tmpSortingOrder = BattleManager._sortingOrderBuff;
        }

        return ret;
    }

    //闪动表现buff即将结束
    private float tmpBlinkTotalTime;
    /// <summary>
    /// Alpha moves at fBlinkSpeed per second and is reflected back into [0,1] when it leaves that
    /// range. Each reflection flips the speed and uses up one blink. On that frame the sprite shows
    /// exactly 0 or 1. Example: alpha 0.05, speed −2 and dt 0.05 give −0.05, so the sprite shows 0,
    /// 0.05 is stored and the speed becomes +2.
    /// </summary>
    private void UpdateBlink(BuffData data)
    {
        data.fCurAlpha += Time.deltaTime * data.fBlinkSpeed;

        if (data.fCurAlpha < 0)
        {
            tmpColor.a = 0;
            data.fCurAlpha = -data.fCurAlpha;
            data.fBlinkSpeed = -data.fBlinkSpeed;
            data.nBlinkCount--;
        }
        else if (data.fCurAlpha > 1)
        {
            tmpColor.a = 1;
            data.fCurAlpha = 2 - data.fCurAlpha;
            data.fBlinkSpeed = -data.fBlinkSpeed;
            data.nBlinkCount--;
        }
        else
        {
            tmpColor.a = data.fCurAlpha;
        }
        data.spriteBack.color = tmpColor;
        data.spriteIcon.color = tmpColor;
    }

    public void UpdatePerFrame()
    {
        removeList.Clear();
        en = _buffList.GetEnumerator();
        while (en.MoveNext())
        {
            tmpData = en.Current;
            tmpPos = tmpData.obj.localPosition;
            tmpDir = tmpData.dir;

            //持续时间结束
            tmpData.fUsedTime += Time.deltaTime;
            // Remaining blinks divided by speed: the defaults 7 and −2 give 3.5 s, so blinking
            // starts when 3.5 s of life remain. Each reversal takes about 0.5 s and also removes
            // 0.5 s from this window, so the condition stays met.
            tmpBlinkTotalTime = tmpData.nBlinkCount / Mathf.Abs(tmpData.fBlinkSpeed);
            if (tmpData.fTime - tmpData.fUsedTime <= tmpBlinkTotalTime)
            {
                UpdateBlink(tmpData);
            }
            // An expired pickup is queued for removal and is not moved or tested against the plane
            // this frame.
            if (tmpData.fUsedTime > tmpData.fTime)
            {
                removeList.Add(tmpData);
            }
            else
            {
                // The else-if chain handles at most one edge per frame. Abs makes the direction
                // point inward, so a pickup still outside on the next frame is not sent back out.
                if (tmpPos.x > 0 && tmpPos.x + radius > 320)
                {
                    tmpData.dir.x = -Mathf.Abs(tmpData.dir.x);
                }
                else if (tmpPos.x < 0 && tmpPos.x - radius < -320)
                {
                    tmpData.dir.x = Mathf.Abs(tmpData.dir.x);
                }
                else if (tmpPos.y > 0 && tmpPos.y + radius > screenHalf)
                {
                    tmpData.dir.y = -Mathf.Abs(tmpData.dir.y);
                }
                else if (tmpPos.y < 0 && tmpPos.y + radius < -screenHalf)
                {
                    //碰到下边界时移除
                    tmpData.dir.y = Mathf.Abs(tmpData.dir.y);
                    // The bottom test adds radius, so removal waits until the centre is radius
                    // below −screenHalf; continue skips the plane test and the move.
                    removeList.Add(tmpData);
                    continue;
                }

                // Compares local positions: a touch is a distance within 10 + radius of the
                // plane's position.
                if (tfPlain != null && Vector3.Distance(tfPlain.localPosition, tmpPos) <= 10f + radius)
                {
                    //碰到飞机，通知上层增加buff
                    if (eatBuffCallbck != null)
                    {
                        eatBuffCallbck(tmpData.id, tmpData.nType);
                    }
                    removeList.Add(tmpData);
                }
                else
                {
                    // tmpDir was copied before any bounce changed tmpData.dir, so a new direction
                    // takes effect from the next frame.
                    tmpPos.x += tmpDir.x * moveSpeed * Time.deltaTime;
                    tmpPos.y += tmpDir.y * moveSpeed * Time.deltaTime;
                    tmpData.obj.localPosition = tmpPos;
                }
            }
        }

        //处理removeList
        if (removeList.Count > 0)
        {
            // Removal happens after the loop because changing _buffList while its enumerator is
            // live would throw InvalidOperationException.
            for (int i = 0; i < removeList.Count; i++)
            {
                _buffList.Remove(removeList[i]);
                RecoveryBuff(removeList[i]);
            }
            removeList.Clear();
        }
    }

    /// <summary>
    /// Must run before CreateBuff. It stores the template's scale, which each created pickup gets
    /// back, and the atlas and root used for sprites and placement.
    /// </summary>
    public void Init(Transform template, int poolSize, SpriteAtlas atlas, Transform tfBuffRoot, float speed, float fBuffRadius)
    {
        UtilTools.ResetSpriteRenderShader(template);
        localScale = template.localScale;
        buffTemplate = template.gameObject;
        buffAtlas = atlas;
        tfRoot = tfBuffRoot;
        InitPool(poolSize);

        CameraAjustor cam = GameSceneManager.uiCameraObj.GetComponent<CameraAjustor>();
        screenHalf = cam.curHeight / 2f;

        moveSpeed = speed;
        radius = fBuffRadius;
    }

    private Transform tfPlain;
    public void SetPlainTransform(Transform plain)
    {
        tfPlain = plain;
    }

    /// <summary>
    /// nBackType 0 picks one back sprite and any other value picks the second. The icon sprite is
    /// named by nType in decimal, so type 3 looks up "3".
    /// </summary>
    public BuffData CreateBuff(int id, int nType, int nBackType, float fTime, Vector3 pos, Vector2 dir)
    {
        tmpData = GetOneBuff();
        tmpData.obj.SetParent(tfRoot);
        tmpData.obj.localScale = localScale;
        tmpData.obj.localPosition = pos;
        tmpData.id = id;
        tmpData.nType = nType;
        tmpData.dir = dir;
        tmpData.fTime = fTime;
        // A reused pickup starts its blink afresh.
        tmpData.fBlinkSpeed = -2;
        tmpData.nBlinkCount = 7;
        tmpData.fCurAlpha = 1;
        tmpData.fUsedTime = 0;
        int sortingOrder = GetBuffSortinOrder();

        //buff名
        if (nBackType == 0)
        {
            tmpData.spriteBack.sprite = buffAtlas.GetSprite("buff_zhuanquan");
        }
        else
        {
            tmpData.spriteBack.sprite = buffAtlas.GetSprite("buff_zhuanquan2");
        }
        tmpData.spriteIcon.sprite = buffAtlas.GetSprite(nType.ToString());
        tmpData.spriteBack.sortingOrder = sortingOrder;
        tmpData.spriteIcon.sortingOrder = sortingOrder + 1;

        // A reused pickup may have been mid-blink, so both sprites are made fully opaque again.
        tmpColor.a = 1;
        tmpData.spriteBack.color = tmpColor;
        tmpData.spriteIcon.color = tmpColor;

        _buffList.Add(tmpData);

        return tmpData;
    }

    /// <summary>
    /// Returns every active pickup to the pool; pooled objects are kept for reuse.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < _buffList.Count; i++)
        {
            RecoveryBuff(_buffList[i]);
        }
        _buffList.Clear();
        tmpData = null;
    }

    /// <summary>
    /// Linear search of active pickups only; returns the first match, or null once a pickup has
    /// been removed.
    /// </summary>
    public BuffData GetBuffDataById(int id)
    {
        for (int i = 0; i < _buffList.Count; i++)
        {
            if (_buffList[i].id == id)
            {
                return _buffList[i];
            }
        }
        return null;
    }
}
