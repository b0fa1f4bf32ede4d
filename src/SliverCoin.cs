using DG.Tweening;
using UnityEngine;

/// <summary>
/// 金币运动状态
/// </summary>
enum CoinMoveState {
    /// <summary>
    /// 未激活
    /// </summary>
    De_Active = 0,

    /// <summary>
    /// 第一阶段，运动到目标位置附近
    /// </summary>
    FirstMove = 1,

    /// <summary>
    /// 第二阶段，金币旋转汇集到目标位置
    /// </summary>
    SecondMove = 2,

    /// <summary>
    /// 运动完成
    /// </summary>
    Complete = 3
}

/// <summary>
/// Pooled coin; state holds a CoinMoveState value as int, iParam and sParam are handed back
/// unchanged when the coin finishes.
/// </summary>
public class SliverCoin {
    public Transform coin;
    public Transform coinIcon;
    public int state;
    public int iParam;
    public string sParam;
    public float speed;
    /// <summary>
    /// World position, not local, because CoinBorn converts it once through the coin's parent.
    /// </summary>
    public Vector3 stageFinalPos;
}
