/*
 * While a virus is within reach of the plain, slows the plain through BattleManager and stretches
 * a line from the plain toward the virus. StartAI arms the component. Each Update compares the
 * centre distance with maxDistance plus both radii. Entering range adds fSlowDownValue once, and
 * leaving range or Stop adds its negative, so each add is paired with one removal. Stop also runs
 * on the virus's death and on destroy.
 */
using SLua;
using UnityEngine;
using Utils;

[CustomLuaClass]
public class SlowDownLinkMono : MonoBehaviour
{
    public Transform tfLineParent;
    public Transform tfLine;

    private Transform tfPlain;
    private VirusData virusData;
    private bool bStartAI;
    private bool bLinking;
    private float virusRadius;
    private float plainRadius;
    private float maxDistance;
    private float tmpDis;
    private float fSlowDownValue;

    private Vector3 tmpDir;
    private Vector3 tmpScale = Vector3.one * 100;

    void Update()
    {
        if (!bStartAI)
        {
            return;
        }

        if (virusData.IsDead())
        {
            Stop();
            return;
        }

        virusRadius = virusData.GetCurRadius();
        tmpDis = Vector3.Distance(virusData.obj.localPosition, tfPlain.localPosition);
        if (!bLinking)
        {
            // For example, with maxDistance 50 and radii of 30 and 20, the link starts below 100
            // units between centres.
            if (tmpDis < (maxDistance + virusRadius + plainRadius))
            {
                if (!bLinking)
                {
                    BattleManager.getInstance().AddPlainSpeedRate(fSlowDownValue);
                }
                bLinking = true;
            }
            else
            {
                return;
            }
        }

        virusRadius = virusData.GetCurRadius();
        tmpDis = Vector3.Distance(virusData.obj.localPosition, tfPlain.localPosition);
        // Entry needs strictly less and exit needs strictly greater, so at exactly the limit the
        // current state holds.
        if (tmpDis > (maxDistance + virusRadius + plainRadius))
        {
            if (bLinking)
            {
                BattleManager.getInstance().AddPlainSpeedRate(-fSlowDownValue);
            }
            bLinking = false;
            tfLine.gameObject.SetActive(false);
            return;
        }
        else
        {
            // Only the virus radius is taken off, so the line runs from the plain's centre to the
            // virus's edge.
            tmpDis = tmpDis - virusRadius;
            tfLine.gameObject.SetActive(true);

            tmpDir = (virusData.obj.localPosition - tfPlain.localPosition).normalized;
            tfLineParent.localPosition = tfPlain.localPosition;
            tfLineParent.localRotation = Quaternion.FromToRotation(Vector3.up, tmpDir);
            // A length of 248.6 gives a y scale of 100, the same as the x and z values that
            // tmpScale holds.
            tmpScale.y = 100 * tmpDis / 248.6f;
            tfLineParent.localScale = tmpScale;
        }
    }

    public void StartAI(VirusData self, Transform plain, float maxdistance, float plainRad, float fSlowDown)
    {
        bStartAI = true;
        tfPlain = plain;
        plainRadius = plainRad;
        virusData = self;
        maxDistance = maxdistance;
        fSlowDownValue = fSlowDown;
    }

    /// <summary>
    /// Clearing bLinking here means a second Stop does not remove the rate again. BattleManager's
    /// instance is checked for null before it is used.
    /// </summary>
    public void Stop()
    {
        if (bLinking && BattleManager.getInstance() != null)
        {
            BattleManager.getInstance().AddPlainSpeedRate(-fSlowDownValue);
        }
        bStartAI = false;
        bLinking = false;
        if (tfLine != null)
        {
            tfLine.gameObject.SetActive(false);
        }
        virusData = null;
    }

    public bool IsLinking()
    {
        return bLinking;
    }

    void OnDestroy()
    {
        Stop();
    }
}
