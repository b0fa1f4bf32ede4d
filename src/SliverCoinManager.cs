/*
 * Pools coin objects and moves each one through two stages: first toward its own stage target,
 * then toward one shared end point, while its icon spins. Awake creates the lists; InitSpeed,
 * InitSliverCoin and ResetEndPos set the speeds, the template, the parent, the completion callback
 * and the shared end point. CoinBorn takes an idle coin, or makes a new one, and adds it to the
 * active list. Each Update call steps every active coin. After that loop it fires the callback for
 * each finished coin, resets the coin and returns it to the idle pool.
 */
using DG.Tweening;
using System.Collections.Generic;
using Utils;
using UnityEngine;
using SLua;
using UnityEngine.UI;

[CustomExLuaClass]
public class SliverCoinManager : Utils.Singleton<SliverCoinManager> {
    /// <summary>
    /// Receives the iParam and sParam that were given to CoinBorn, once that coin finishes both
    /// stages.
    /// </summary>
    public delegate void MoveOverCallback(int iParam, string sParam);
    MoveOverCallback OnComplete;
    Transform _sliverCoinPrefab;
    Transform _parent;
    /// <summary>
    /// Coins move between these two lists: CoinBorn moves them to the active list, and Update
    /// returns finished ones to the idle list.
    /// </summary>
    List<SliverCoin> _listUnActiveCoin;
    List<SliverCoin> _listActiveCoin;
    List<float> _listFinalPosY;
    /// <summary>
    /// World-space second-stage target shared by every coin and set through ResetEndPos.
    /// </summary>
    Vector3 _endPos;

    /// <summary>
    /// Icon spin in degrees per second. It stays 0 until InitSpeed or the first CoinBorn derives it
    /// from _rotateSpeed; the default 360/1000 gives 360/0.36 = 1000 degrees per second.
    /// </summary>
    float _preRotate = 0;
    float _rotateSpeed = 360f / 1000;
    float _iconSpeed = 30;
    /// <summary>
    /// Constant second-stage speed in units per second, replaced by InitSpeed.
    /// </summary>
    float _speed = 300;

    /// <summary>
    /// Only empties the lists and drops the template; coin objects already instantiated are not
    /// destroyed.
    /// </summary>
    public void ClearData() {
        _sliverCoinPrefab = null;
        _listUnActiveCoin.Clear();
        _listActiveCoin.Clear();
        _listFinalPosY.Clear();
    }
    /// <summary>
    /// 按当前阶段更新金币
    /// 1. 转动使金币图标一直在转动
    /// 2. 向当前阶段的目标位置移动
    /// </summary>
    void CoinBehaviorByState(SliverCoin sliver) {
        Transform icon = sliver.coinIcon;
        // Adds deltaTime × _preRotate degrees each frame, for example 180 deg/s at 60 fps adds 3
        // degrees; x and z rotation are forced to 0.
        var y = icon.localEulerAngles.y + Time.deltaTime * _preRotate;
        icon.localEulerAngles = new Vector3(0, y, 0);

        if (sliver.state == (int)CoinMoveState.FirstMove) {
            Vector3 dir = sliver.stageFinalPos - sliver.coin.position;
            dir = dir.normalized;
            // A step never passes the stage end, so a coin faster than the tolerance still lands.
            sliver.coin.Translate(dir * Mathf.Min(sliver.speed * Time.deltaTime, Vector3.Distance(sliver.stageFinalPos, sliver.coin.position)));
            // First-stage speed decays by 10 per second from 85 down to 10, so a far stage end is
            // still reached.
            sliver.speed = Mathf.Max(sliver.speed - 10 * Time.deltaTime, 10);
        } else if (sliver.state == (int)CoinMoveState.SecondMove) {
            Vector3 dir = _endPos - sliver.coin.position;
            dir = dir.normalized;
            // The step is capped at the remaining distance, so the coin stops on _endPos instead
            // of overshooting it.
            sliver.coin.Translate(dir * Mathf.Min(_speed * Time.deltaTime, Vector3.Distance(_endPos, sliver.coin.position)));
        }
        // Checked after the move in the same frame; incrementing steps
        // FirstMove→SecondMove→Complete.
        if (StateIsComplete(sliver)) {
            sliver.state++;
        }
    }
    /// <summary>
    /// 是否完成全部运动
    /// </summary>
    bool IsComplete(SliverCoin sliver) {
        if (sliver.state == (int)CoinMoveState.Complete) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 阶段是否完成
    /// </summary>
    bool StateIsComplete(SliverCoin sliver) {
        if (sliver.state == (int)CoinMoveState.FirstMove) {
            var t = Vector3.Distance(sliver.coin.position, sliver.stageFinalPos);
            // The last step stops on the target (CoinBehaviorByState), so any speed lands within 1.
            if (t <= 1) {
                return true;
            }
        } else if(sliver.state == (int)CoinMoveState.SecondMove) {
            var t = Vector3.Distance(sliver.coin.position, _endPos);
            // The second stage counts as arrived within 5 units of _endPos.
            if (t <= 5) {
                return true;
            }
        }
        return false;
    }
    void Reset(SliverCoin sliver) {
        // Parks idle coins far off at (1000,1000,0) and restores the first-stage starting speed of
        // 85.
        sliver.coin.position = new Vector3(1000, 1000, 0);
        sliver.coinIcon.localPosition = new Vector3(0, 0, 0);
        sliver.state = (int)CoinMoveState.De_Active;
        sliver.speed = 85;
        sliver.stageFinalPos = Vector3.zero;
    }
    /// <summary>
    /// 设置金币运动速度
    /// </summary>
    /// <param name="rotateTotalTime">金币旋转一周的时间</param>
    public void InitSpeed(float rotateTotalTime, float preIconMove, float preSliverMove) {
        // The argument is seconds per full turn, so InitSpeed(2, …) gives _preRotate = 180 degrees
        // per second.
        _rotateSpeed = rotateTotalTime;
        _preRotate = 360f / _rotateSpeed;
        _iconSpeed = preIconMove;
        _speed = preSliverMove;
    }

    /// <summary>
    /// Appends to the list, so repeated calls add to the earlier values.
    /// </summary>
    public void InitFinalPos(params float[] _params) {
        for (int i = 0; i < _params.Length; i++) {
            _listFinalPosY.Add(_params[i]);
        }
    }

    public void InitSliverCoin(Transform template, Transform parent, int initCount, MoveOverCallback callback) {
        Utils.UtilTools.ResetSpriteRenderShader(template);
        _sliverCoinPrefab = template;
        _parent = parent;
        // Pre-creates initCount idle coins; a later CoinBorn still creates more when the pool is
        // empty.
        for (int i = 0; i < initCount; i++) {
            _listUnActiveCoin.Add(CreateSliverCoin());
        }
        // Replaces any earlier callback; a null value leaves completions silent.
        OnComplete = callback;
    }

    public void ResetEndPos(Vector3 endPos) {
        _endPos = endPos;
    }

    private SliverCoin CreateSliverCoin() {
        SliverCoin sliver = new SliverCoin();
        // The template needs a child named "Icon", because Reset and the spin step dereference
        // coinIcon.
        Transform coin = Instantiate(_sliverCoinPrefab, _parent);
        sliver.coin = coin;
        sliver.coinIcon = sliver.coin.Find("Icon");
        Reset(sliver);
        return sliver;
    }

    /// <summary>
    /// 获取一个金币
    /// </summary>
    public void CoinBorn(Vector3 startPos, Vector3 stageFinalPos, float delay, int iParam, string sParam) {
        // Covers the case where InitSpeed was never called, by deriving the spin from the current
        // _rotateSpeed.
        if (_preRotate <= 0) {
            _preRotate = 360f / _rotateSpeed;
        }
        SliverCoin sliver = null;
        if (_listUnActiveCoin.Count > 0) {
            sliver = _listUnActiveCoin[0];
            _listUnActiveCoin.RemoveAt(0);
        } else {
            sliver = CreateSliverCoin();
        }
        sliver.state = (int)CoinMoveState.FirstMove;
        sliver.iParam = iParam;
        sliver.sParam = sParam;

        // Both positions are in the parent's local space; placing the coin at stageFinalPos and
        // reading its world position converts that target to world space, which the movement code
        // compares against.
        sliver.coin.localPosition = stageFinalPos;
        sliver.stageFinalPos = sliver.coin.position;
        sliver.coin.localPosition = startPos;

        _listActiveCoin.Add(sliver);
    }

    private void Update() {
        if (_listActiveCoin == null || _listActiveCoin.Count <= 0) {
            return;
        }
        // Finished coins are collected first, so removing them from _listActiveCoin does not shift
        // indices during the stepping loop.
        List<SliverCoin> completed = new List<SliverCoin>();
        for (int i = 0; i < _listActiveCoin.Count; i++) {
            var sliver = _listActiveCoin[i];
            CoinBehaviorByState(sliver);
            if (IsComplete(sliver)) {
                completed.Add(sliver);
            }
        }
        for (int i = 0; i < completed.Count; i++) {
            var sliver = completed[i];
            if(OnComplete != null) {
                // Runs before Reset, so the callback still sees the coin at its end position.
                OnComplete(sliver.iParam, sliver.sParam);
            }
            Reset(sliver);
            _listActiveCoin.Remove(sliver);
            _listUnActiveCoin.Add(sliver);
        }
    }
    /// <summary>
    /// Creates the lists that every other method dereferences, so it has to run before them.
    /// </summary>
    void Awake() {
        _listUnActiveCoin = new List<SliverCoin>();
        _listActiveCoin = new List<SliverCoin>();
        _listFinalPosY = new List<float>();
    }
}
