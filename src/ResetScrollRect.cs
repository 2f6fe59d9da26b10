/*
 * Reset moves scrollRect to its top, since vertical position 1 is the top.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetScrollRect : MonoBehaviour
{
    public ScrollRect scrollRect;

    public void Reset()
    {
        scrollRect.verticalNormalizedPosition = 1f;
    }
}
