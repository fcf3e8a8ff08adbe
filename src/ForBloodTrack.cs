/*
 * Fades a pooled blood trail by lowering the alpha of the "_TintColor" on the TrailRenderer's
 * first material, starting ten seconds after the coroutine begins. When the alpha reaches zero,
 * the tint is reset to opaque, the trail is cleared and the object is unspawned. On the first
 * activation, both OnEnable and Start launch the delay coroutine.
 */
using UnityEngine;
using System.Collections;

public class ForBloodTrack : MonoBehaviour
{
    private bool isReady;
    private Color myColor;
    public float speedColor = 0.03f;

    void OnEnable()
    {
        // Clearing removes the trail points left from the previous use, so a reused object does
        // not draw from its old position.
        transform.GetComponent<TrailRenderer>().Clear();
        StartCoroutine("SetAlphaBloodTrack");
    }

    void Start()
    {
        // Renderer.materials hands back per-renderer material instances, so fading this tint does
        // not change other trails that share the material.
        myColor = transform.GetComponent<TrailRenderer>().materials[0].GetColor("_TintColor");
        StartCoroutine("SetAlphaBloodTrack");
    }

    IEnumerator SetAlphaBloodTrack()
    {
        yield return new WaitForSeconds(10);
        myColor = transform.GetComponent<TrailRenderer>().materials[0].GetColor("_TintColor");
        isReady = true;
    }

    void Update()
    {
        if (isReady)
        {
            myColor.a -= Time.deltaTime * speedColor;
            transform.GetComponent<TrailRenderer>().materials[0].SetColor("_TintColor", myColor);
            if (myColor.a <= 0)
            {
                // Alpha is reset in the material too, so the next coroutine re-reads it opaque.
                myColor.a = 1;
                transform.GetComponent<TrailRenderer>().materials[0].SetColor("_TintColor", myColor);
                transform.GetComponent<TrailRenderer>().Clear();
                isReady = false;
                GameObjectPool.Unspawn(transform.gameObject);
            }
        }
    }
}
