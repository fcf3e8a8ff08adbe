using UnityEngine;
using System.Collections;

/// <summary>
/// Opens and closes a description window by animating its vertical scale. Each SetDescription call
/// runs a coroutine that grows the scale to 1 or shrinks it to 0 at speed units per second. toMore
/// decides which way the next call goes.
/// </summary>
public class ForDescription : MonoBehaviour
{

    /// <summary>
    /// The window's RectTransform, the one the coroutines scale.
    /// </summary>
    private RectTransform windowRect;
    public GameObject window;
    public float speed = 5f;
    private bool toMore = true;

    public void SetDescription()
    {
        // The RectTransform is fetched again on every call, so the window can be reassigned
        // between calls.
        windowRect = window.GetComponent<RectTransform>();
        if(toMore)
        {
            // At the default speed of 5, going from 0 to 1 takes about 0.2 seconds.
            StartCoroutine("ScaleDiscription", windowRect);
        }
        else
        {
            StartCoroutine("ScaleLessDiscription", windowRect);
        }
    }

    IEnumerator ScaleDiscription(RectTransform window)
    {
        while(window.localScale.y < 1)
        {
            window.localScale = new Vector3(1f, window.localScale.y + Time.deltaTime * speed, 1);
            // toMore flips only once the end is reached, so a call made mid-animation starts
            // another coroutine in the same direction.
            if (windowRect.localScale.y >= 1)
            {
                // The scale is snapped to exactly 1, because the last step usually overshoots.
                windowRect.localScale = new Vector3(1, 1, 1);
                toMore = false;
            }
            yield return null;
        }
    }

    IEnumerator ScaleLessDiscription(RectTransform window)
    {
        while (window.localScale.y > 0)
        {
            window.localScale = new Vector3(1f, window.localScale.y - Time.deltaTime * speed, 1);
            if (windowRect.localScale.y <= 0)
            {
                // The scale is snapped to exactly 0, which also ends the loop.
                windowRect.localScale = new Vector3(1, 0, 1);
                toMore = true;
            }
            yield return null;
        }
    }

}
