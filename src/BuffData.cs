/*
 * Holds the state of one drifting pickup driven by BuffSys: its id and type, lifetime counters,
 * blink state, transform, move direction and two sprites.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.U2D;

[SLua.CustomLuaClass]
public class BuffData
{
    public int id;
    public int nType;
    public float fTime;
    public float fUsedTime;

    /// <summary>
    /// 闪烁相关属性
    /// </summary>
    public float fBlinkSpeed = -2;
    public float nBlinkCount = 7;
    public float fCurAlpha = 1;

    public Transform obj;
    public Vector2 dir;

    public SpriteRenderer spriteBack;
    public SpriteRenderer spriteIcon;
}
