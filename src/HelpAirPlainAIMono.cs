/*
 * Moves a helper plane beside a main plane, keeping a horizontal gap between minDistanceX and
 * maxDistanceX on whichever side the helper is on, and flies it to a fixed point below the view
 * once stopped. StartFire activates the object, stores the main plane and seeds the target, and
 * Update then recomputes the target, adjusts speedRate and steps toward it each frame. EndFire
 * clears the firing flag, so Update flies the helper toward outsidePos instead and deactivates it
 * on arrival. Until StartFire runs with a non-null plane, Update moves nothing.
 */
using UnityEngine;
using DG.Tweening;

public class HelpAirPlainAIMono : MonoBehaviour {

	public Transform mainAirPlane;

	private bool bStartFire = false;

	private Vector3 tmpPos;
	private Vector3 tmpTargetPos;
	private Vector3 tmpSelfPos;
	private Vector3 offset;
	private Vector3 outsidePos;
	private float tmpDisX;
	private float tmpDisY;
	private float addTimeCount;
	private bool moveLeft = false;

	//NGUI窗口移动速度
	public float moveSpeed = 100F;

	//最小距离X与主角的距离
	public float minDistanceX = 100.0f;

	//最大距离X与主角的距离
	public float maxDistanceX = 200.0f;

	//最大距离Y与主角的距离
	public float maxDistanceY = 60.0f;

	private bool bGoAwayDone = true;
	private float speedRate = 1.0f;



	void Start () {
		outsidePos = new Vector3 (0f, -700f, 0f);
	}
	
	public void StartFire ( Transform mainPlane ) {
		if (!this.gameObject.activeSelf) {
			// The speed is reset only when the object was inactive, so restarting during the
			// fly-away keeps the current speed.
			speedRate = 1.0f;
			addTimeCount = 1.0f;
		}
		gameObject.SetActive ( true );
		bStartFire = true;
		mainAirPlane = mainPlane;
		// The target starts on the main plane, so its x gap is 0, below minDistanceX, and
		// UpdateTargetPos pushes it minDistanceX to the helper's side.
		tmpTargetPos = mainAirPlane.localPosition;
		UpdateTargetPos ();
	}

	public void EndFire () {
		bStartFire = false;
		bGoAwayDone = false;
	}

	/// <summary>
	/// Speed multiplier: beyond 150 units it accelerates quadratically up to 1 (0.5 with
	/// addTimeCount 0 and deltaTime 0.1 becomes 0.505); within 1 unit it stops; in between it
	/// settles at 0.3.
	/// </summary>
	void UpdateSpeedRate ( float fDistance ) {
		
		if ( fDistance > 150f ) {
			if ( speedRate < 1.0f ) {
				addTimeCount += Time.deltaTime;
				speedRate = speedRate + addTimeCount * addTimeCount / 2f;
				if (speedRate > 1.0f)
					speedRate = 1.0f;
			}
		} else if ( fDistance <= 1f ) {
			addTimeCount = 0;
			speedRate = 0;
		} else {
			if ( speedRate <= 0.3f ) {
				speedRate += Time.deltaTime;
				if (speedRate > 0.3f)
					speedRate = 0.3f;
			} else {
				speedRate -= 0.01f;
				if ( speedRate < 0.3f ) {
					addTimeCount = 0;
					speedRate = 0.3f;
				}
			}
		}
	}

	void UpdateTargetPos () {
		tmpPos = mainAirPlane.localPosition;
		tmpSelfPos = transform.localPosition;
		// Gaps are measured from the current target, not the helper, to the main plane.
		tmpDisX = Mathf.Abs (tmpTargetPos.x - tmpPos.x);
		tmpDisY = Mathf.Abs (tmpTargetPos.y - tmpPos.y);
		//x轴超出范围，强行拉回
		if (tmpDisX > maxDistanceX) {
			if (tmpSelfPos.x < tmpPos.x)
				tmpTargetPos.x = tmpPos.x - minDistanceX;
			else
				tmpTargetPos.x = tmpPos.x + minDistanceX;
		} else if (tmpDisX < minDistanceX) {
			if (tmpSelfPos.x < tmpPos.x)
				tmpTargetPos.x = tmpPos.x - minDistanceX;
			else
				tmpTargetPos.x = tmpPos.x + minDistanceX;
		}
		//防止到屏幕边上
		if (tmpTargetPos.x > tmpPos.x && tmpPos.x > 320.0f - minDistanceX) {
			tmpTargetPos.x = tmpPos.x - minDistanceX;
		} else if (tmpTargetPos.x < tmpPos.x && tmpPos.x < -320.0f + minDistanceX) {
			tmpTargetPos.x = tmpPos.x + minDistanceX;
		}
		//y轴超出范围，强行拉回
		if (tmpDisY > maxDistanceY) {
			tmpTargetPos.y = tmpPos.y;
		}

		//偏移切换帧检测
		if (moveLeft) {
			// Switching sides drops speedRate to 0.2, so crossing over starts slowly.
			if (tmpTargetPos.x - tmpPos.x > 0.1f) {
				moveLeft = false;
				speedRate = 0.2f;
			}
		} else {
			if (tmpTargetPos.x - tmpPos.x < -0.1f) {
				moveLeft = true;
				speedRate = 0.2f;
			}
		}
	}

	void Update () {
		if ( bStartFire ) {
			if ( mainAirPlane == null ) return;

			UpdateTargetPos ();

			tmpPos = transform.localPosition;
			// tmpDisX is reused here for the full distance between the helper and the target.
			tmpDisX = Vector3.Distance(tmpTargetPos, tmpPos);
			UpdateSpeedRate ( tmpDisX );

			// A full step is taken only while it cannot overshoot; otherwise the helper snaps onto
			// a target more than 1 unit away.
			if (tmpDisX > moveSpeed * speedRate * Time.deltaTime) {
				offset = tmpTargetPos - tmpPos;
				tmpPos += offset.normalized * moveSpeed * speedRate * Time.deltaTime;
				transform.localPosition = tmpPos;
			} else if (tmpDisX > 1f) {
				transform.localPosition = tmpTargetPos;
			}

		} else {
			if ( bGoAwayDone == false ) {
				tmpPos = transform.localPosition;
				tmpDisX = Vector3.Distance(outsidePos, tmpPos);
				UpdateSpeedRate ( tmpDisX );
				if (tmpDisX > 1f) {
					offset = outsidePos - tmpPos;
					tmpPos += offset.normalized * moveSpeed * speedRate * Time.deltaTime;
					transform.localPosition = tmpPos;
				} else {
					// Arrival within 1 unit ends the fly-away; a later StartFire sees the inactive
					// object and resets its speed.
					bGoAwayDone = true;
					gameObject.SetActive ( false );
				}
			}
		}
	}

}
