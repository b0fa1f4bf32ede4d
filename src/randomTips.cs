/*
 * Runs nothing when enabled, since its OnEnable body is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class randomTips : MonoBehaviour
{
    void OnEnable()
    {
    }
}
