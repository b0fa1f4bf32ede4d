/*
 * Runs a timed healing link from one VirusData to another and draws a line between them. StartCure
 * stores the pair and the limits, then turns on playing. While playing, Update checks every frame
 * that both are alive, within range and within the time limit. It adds blood to the target on each
 * interval and places the line across the gap between their edges. Any failed check, and
 * OnDestroy, calls Stop, which hides the line and clears the pair.
 */
using UnityEngine;
using SLua;

[SLua.CustomLuaClass]
public class CureBloodLinkMono : MonoBehaviour {
    public Transform tfLineParent;
    public Transform tfLine;	
	public int targetID;
	public Transform tfTargetObj;
	private SpriteRenderer srLine;		//line的 sprite renderer

	private VirusData cureData;
	private VirusData targetData;		
	private bool bPlaying;
	private float cureRadius;
	private float targetRadius;
	private float maxDistance;	
	private float cureInterval = 1.0f;
	private float cureTime;
	private float maxCureTime;
	private int cureBloodPercent;

	private float tmpCureTime;
	private float tmpDis;
	private Vector3 tmpDir;
	private Vector3 tmpPos1;
	private Vector3 tmpPos2;
	private Vector3 tmpScale = Vector3.one;

	void Update () {
		if (!bPlaying) return;
		if (cureData.IsDead() || targetData.IsDead()) {
			Stop();
			return;
		}
		cureRadius = cureData.GetCurRadius();		
		targetRadius = targetData.GetCurRadius();	
		tmpPos1 = cureData.obj.localPosition;
		tmpPos2 = targetData.obj.localPosition;
		tmpDis = Vector3.Distance(tmpPos1, tmpPos2);
		// Range counts both radii, e.g. maxDistance 5 with radii 2 and 3 stops once the centres
		// are more than 10 apart.
		if (tmpDis > maxDistance + cureRadius + targetRadius) {
			Stop();
			return;
		}
		tmpCureTime += Time.deltaTime;
		cureTime += Time.deltaTime;
		if (tmpCureTime >= maxCureTime) {
			Stop();
			return;
		}
		if (cureTime > cureInterval) {
			// Subtracting keeps the leftover time, so heal ticks stay on the interval even with
			// uneven frame times.
			cureTime -= cureInterval;
			if (targetData.AddBlood(cureBloodPercent, 1.2f)) {
				// Healing ends once Compare of blood against bloodHole returns 1.
				if (targetData.blood.Compare(targetData.bloodHole) == 1) {
					Stop();
					return;
				}
			} else {
				Stop();
				return;
			}
		}
		//治疗线
		tmpDis = tmpDis - cureRadius - targetRadius;
		if (tmpDis <= 1) {
			tfLine.gameObject.SetActive(false);
		} else {
			tfLine.gameObject.SetActive(true);
		}
		// Points from curer to target, reaching the middle of the gap; cureRadius 2 and gap 10
		// give length 7.
		tmpDir = (cureRadius + tmpDis / 2) * (targetData.obj.localPosition - cureData.obj.localPosition).normalized;
		tfLineParent.localPosition = cureData.obj.localPosition + tmpDir;

		tfLineParent.localRotation = Quaternion.FromToRotation(Vector3.up, tmpDir);
		// Line length grows with the gap; a gap of 40 gives y scale 3.
		tmpScale.y = tmpDis / 40.0f + 2.0f;
		tfLine.localScale = tmpScale;
		if (targetData.mono3 != null) {
			targetData.mono3.Play(0.5f);
		}
	}	

	/// <summary>
	///  开始治疗
	/// </summary>
	/// <param name="self">治疗虚拟病毒</param>
	/// <param name="target">被治疗的虚拟病毒</param>
	/// <param name="maxdistance">最大距离</param>
	/// <param name="maxTime">最大持续时间</param>
	/// <param name="fInterval">治疗间隔</param>
	/// <param name="percent">每次治疗的血量值</param>
	public void StartCure(VirusData self, VirusData target, float maxdistance, float maxTime, float fInterval, int percent) {						
		bPlaying = true;
		tmpCureTime = 0;
		cureTime = 0;
		
		cureData = self;
		targetData = target;
		targetID = target.id;

		maxDistance = maxdistance;
		maxCureTime = maxTime;
		cureInterval = fInterval;
		cureBloodPercent = percent;

		tfTargetObj = target.obj;
	}

	public void Stop() {
		targetID = 0;
		bPlaying = false;

		if (tfLine != null) {
			tfLine.gameObject.SetActive(false);
		}		

		if (targetData != null && targetData.mono3 != null) {
			targetData.mono3.Stop();
		}	

		cureData = null;
		targetData = null;

		// Clearing the cached renderer makes SetColor look it up again on its next call.
		srLine = null;		
	}

	public bool IsCuring() {
		return bPlaying;
	}
	
	public void SetColor(Color co) {
		if (srLine == null && tfLine != null)
			srLine = tfLine.GetComponent<SpriteRenderer>();
		if (srLine != null)
			srLine.color = co;
	}

	void OnDestroy() {
		Stop();
	}
}
