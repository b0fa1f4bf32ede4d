/*
 * Keeps an 80 by 160 grid of target IDs that bullets are tested against. Each target is a circle,
 * and its lowest edge in world terms is written as one cell per column. CreateTarget and
 * TargetUpdate write those cells, KillTarget and Clear overwrite them with 0, and
 * GetCollisionTarget scans the column a bullet crossed this frame. World x maps to column x/8+40
 * and world y to row 80-y/8, so the grid spans -320..320 in x and -640..640 in y. After Clear,
 * UpdatePerFrame zeroes one column per frame until the grid is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletCollisionDetection 
{
    // data
    int[,] _data;

    /// <summary>
    /// Entries stay here after KillTarget, flagged dead, so later calls for that ID return early.
    /// This lasts until CreateTarget replaces the entry or Clear empties the map.
    /// </summary>
    Dictionary<int, CollisionTargetData> _targetList;

    // temp
    int tmpX, tmpY;
    CollisionPos[] tmpList;
    short short_x, short_y;
    short shortX, shortY;
    /// <summary>
    /// These fields are scratch shared by the methods below. SetMapMask reloads tmpData with the
    /// same entry its callers already loaded, so their tmpData is still valid after the call.
    /// </summary>
    CollisionTargetData tmpData;

    public int CENTER_X = 40;
    public int CENTER_Y = 80;

    // states
    bool bBattleEnd = true;
    /// <summary>
    /// Clear sets bBattleEnd and resets bCleanUp, which starts the column sweep in UpdatePerFrame.
    /// CreateTarget resets bBattleEnd, which pauses the sweep.
    /// </summary>
    bool bCleanUp = true;

    int curIndex = 0;

    /// <summary>
    /// The grid is allocated once and reused on later calls without being zeroed; only the target
    /// map is reset. When the bullet system is off nothing is created, and the methods that check
    /// the same flag return early.
    /// </summary>
    public void Init()
    {
        if (!BattleManager.bUseBulletSystem)
        {
            return;
        }
        if (_data == null)
        {
            _data = new int[80, 160];
        }

        if (_targetList == null)
        {
            _targetList = new Dictionary<int, CollisionTargetData>();
        }
        else
        {
            _targetList.Clear();
        }
    }

    void ResetTargetCircle(int targetID, float radius)
    {
        if (!BattleManager.bUseBulletSystem)
        {
            return;
        }
        if (!_targetList.ContainsKey(targetID))
        {
            return;
        }

        if (_targetList[targetID].dead)
        {
            return;
        }

        // 半径所占方块的个数
        float per = radius / 8f;
        // maxNum is the radius in whole cells. For radius 24, per = 3 and maxNum = 3. Columns i =
        // 0, 1, 2 are sampled at 0.5, 1.5 and 2.5 cells from the centre, giving half-heights 2.96,
        // 2.60 and 1.66, so rows 82, 82 and 81.
        int maxNum = Mathf.CeilToInt(radius / 8f);

        // 大概估计需要的块数
        CollisionPos[] pos = new CollisionPos[maxNum];

        tmpX = CENTER_X;
        float tmpSin = 0;

        for (int i = 0; i < maxNum; i++)
        {
            // A column whose sample point falls outside the radius gets the centre row. This
            // happens when radius/8 is not whole, for example per 2.2 at i = 2.
            if (tmpX < 80 && (i + 0.5f) < per)
            {
                tmpSin = Mathf.Sin(Mathf.Acos((i + 0.5f) / per)) * per;
                tmpY = Mathf.FloorToInt(CENTER_Y + tmpSin);

                pos[i] = new CollisionPos();
                pos[i].x = (short)tmpX;
                pos[i].y = (short)tmpY;
            }
            else
            {
                pos[i] = new CollisionPos();
                pos[i].x = (short)tmpX;
                pos[i].y = (short)CENTER_Y;
            }
            tmpX++;
        }

        // Only the columns from CENTER_X on are stored; SetMapMask mirrors them to the left.
        _targetList[targetID].circle = pos;
    }

    /// <summary>
    /// With bClear the same cells get 0 instead of the ID. Clearing must therefore run with the
    /// circle and position the target was drawn with.
    /// </summary>
    void SetMapMask(int targetID, bool bClear = false)
    {
        if (!BattleManager.bUseBulletSystem)
        {
            return;
        }
        if (!_targetList.ContainsKey(targetID))
        {
            return;
        }

        tmpData = _targetList[targetID];
        if (tmpData.dead)
        {
            return;
        }

        if (bClear)
        {
            targetID = 0;
        }

        tmpList = tmpData.circle;
        short_x = tmpData.pos.x;
        short_y = tmpData.pos.y;


        for (int i = 0; i < tmpList.Length; i++)
        {
            tmpX = tmpList[i].x + short_x;

            // y翻转
            tmpY = tmpList[i].y - short_y ;

            if (tmpY < 0 || tmpY >= CENTER_Y * 2)
            {
                continue;
            }

            if (tmpX >= 0 && tmpX < CENTER_X * 2)
            {
                _data[tmpX, tmpY] = targetID;
            }
            // This is the mirror column: circle column 40+i becomes 39-i, plus the target's x. For
            // the radius-24 circle at cell (0,0), columns 37 to 42 are marked.
            tmpX = 2 * CENTER_X - tmpList[i].x - 1 + short_x;

            if (tmpX >= 0 && tmpX < CENTER_X * 2)
            {
                _data[tmpX, tmpY] = targetID;
            }
        }
    }

    /// <summary>
    /// Scans one column from the row of the old y down to the row of the new y, so a bullet moving
    /// up finds the first target edge it crossed. It returns 0 when nothing was crossed or when x
    /// is off the grid.
    /// </summary>
    public int GetCollisionTarget(float fX, float fOldY, float fNewY)
    {
		float maskx = fX / 8f + 40f;
		float mask_oldY = - (fOldY) / 8f + 80f;
		float mask_newY = - (fNewY) / 8f + 80f;
		
		tmpX = Mathf.FloorToInt(maskx);
		tmpY = Mathf.FloorToInt(mask_newY);

		// Rows above the grid are clamped to 0, and rows below it are skipped in the loop.
		if(tmpY < 0)
		{
			tmpY = 0;
		}
		
		if (tmpX >= 0 && tmpX < CENTER_X * 2)
		{
			for (int i = Mathf.FloorToInt(mask_oldY); i >= tmpY; i--)
			{
				if (i >= CENTER_Y * 2)
				{
					continue;
				}

				if (_data[tmpX, i] != 0)
				{
					return _data[tmpX, i];
				}
			}
		}
		

        return 0;
    }

    /// <summary>
    /// Any entry with the same ID is replaced after its cells are cleared. Convert.ToInt16 rounds
    /// the cell position to the nearest value, with ties going to even.
    /// </summary>
    public void CreateTarget(int targetID, Vector3 v2, float radius)
    {
        if (!BattleManager.bUseBulletSystem)
        {
            return;
        }
        bBattleEnd = false;
        if (_targetList.ContainsKey(targetID))
        {
            KillTarget(targetID);
        }

        CollisionTargetData data = new CollisionTargetData();
        CollisionPos pos = new CollisionPos();
        pos.x = System.Convert.ToInt16(v2.x / 8f);
        pos.y = System.Convert.ToInt16(v2.y / 8f);

        _targetList[targetID] = data;

        data.pos = pos;
        data.radius = radius;
        // The circle shape is built and the target's cells are written, so a target that never
        // moves can still be hit.
        ResetTargetCircle(targetID, radius);
        SetMapMask(targetID, false);

    }

    /// <summary>
    /// Returns 0 until Init has created the grid.
    /// </summary>
    public int GetMask(int i,int j)
    {
        if(_data != null)
            return _data[i,j];
        return 0;
    }

    /// <summary>
    /// The cells are cleared before circle and pos are nulled, because SetMapMask reads both.
    /// </summary>
    public void KillTarget(int targetID)
    {
        if (!BattleManager.bUseBulletSystem)
        {
            return;
        }
        if (!_targetList.ContainsKey(targetID))
        {
            return;
        }

        tmpData = _targetList[targetID];
        if (tmpData.dead)
        {
            return;
        }
        SetMapMask(targetID, true);
        tmpData.dead = true;
        tmpData.circle = null;
        tmpData.pos = null;
    }

    public void TargetUpdate(int targetID, Vector3 v2, float radius)
    {
        if (!BattleManager.bUseBulletSystem)
        {
            return;
        }
        if (!_targetList.ContainsKey(targetID))
        {
            return;
        }

        tmpData = _targetList[targetID];
        if (tmpData.dead)
        {
            return;
        }


        // Sizes are compared in whole cells. A change such as 17 to 24 (both 3 cells) is ignored,
        // and the new radius is not stored.
        int radiusRes1 = Mathf.CeilToInt(tmpData.radius / 8f);
        int radiusRes2 = Mathf.CeilToInt(radius / 8f);

        bool bChangeRadius = false;
        bool bMove = false;

        shortX = tmpData.pos.x;
        shortY = tmpData.pos.y;
        
        // When the cell radius changes, bMove is set without reading v2. The target is then
        // redrawn at its stored position in this call.
        if (radiusRes1 != radiusRes2)
        {
            bChangeRadius = true;
            bMove = true;
        }

        if (!bMove)
        {
            shortX = System.Convert.ToInt16(v2.x / 8f);
            shortY = System.Convert.ToInt16(v2.y / 8f);

            if (shortX != tmpData.pos.x || shortY != tmpData.pos.y)
            {
                bMove = true;
            }

        }

        if (bChangeRadius || bMove)
        {
            // Old cells are cleared before ResetTargetCircle replaces the circle. After the
            // replacement the old shape could no longer be erased.
            SetMapMask(targetID, true);
        }

        if (bChangeRadius)
        {
            ResetTargetCircle(targetID, radius);
            tmpData.radius = radius;
        }

        if (bMove)
        {
            tmpData.pos.x = shortX;
            tmpData.pos.y = shortY;

            SetMapMask(targetID, false);
        }
    }

    /// <summary>
    /// Dead entries are skipped because their cells were already cleared.
    /// </summary>
    public void Clear()
    {
        // 目标
        Dictionary<int, CollisionTargetData>.Enumerator enumerator = _targetList.GetEnumerator();
        while (enumerator.MoveNext())
        {
            tmpData = enumerator.Current.Value;

            if (tmpData.dead)
            {
                continue;
            }

            SetMapMask(enumerator.Current.Key, true);
            tmpData.dead = true;
            tmpData.circle = null;
            tmpData.pos = null;
        }

        tmpData = null;
        tmpList = null;

        _targetList.Clear();

        bBattleEnd = true;
        curIndex = 0;
        // Setting bCleanUp to false starts the sweep in UpdatePerFrame from column 0.
        bCleanUp = false;
    }

    /// <summary>
    /// Zeroes one full column of 160 cells per frame, so a full sweep takes 80 frames. It stops
    /// once curIndex reaches 80, or pauses while a created target keeps bBattleEnd false.
    /// </summary>
    public void UpdatePerFrame()
    {
        if (bBattleEnd && !bCleanUp)
        {
            for (int j = 0; j < CENTER_Y * 2; j++)
            {
                _data[curIndex, j] = 0;
            }
            curIndex++;
            if (curIndex >= CENTER_X * 2)
            {
                bCleanUp = true;
            }
        }
    }
}
