/*
 * Thin public wrappers that let callers show, hide, aim, message, reparent or move this object
 * without reaching into its GameObject or Transform.
 */
using UnityEngine;

public class BaseActionMono : MonoBehaviour {

    public void Active()
    {
        this.gameObject.SetActive(true);
    }

    public void Deactive()
    {
        this.gameObject.SetActive(false);
    }

    public void Lookat(Transform target)
    {
        this.gameObject.transform.LookAt(target);
    }
    /// <summary>
    /// 给下级或上级发消息
    /// </summary>
    public void SendMessage(string strMsg)
    {
        this.gameObject.SendMessage(strMsg);
    }

    public void SetParent(Transform parent)
    {
        this.gameObject.transform.SetParent(parent);
    }

    /// <summary>
    /// Copies the world position only; rotation and scale are left unchanged.
    /// </summary>
    public void MoveTo(Transform target)
    {
        this.gameObject.transform.position = target.position;
    }
}
