using UnityEngine;
using System.Collections;

/// <summary>
/// Fire light that holds for 7 s, then dims by 0.1 intensity per second and returns to the pool at
/// zero.
/// </summary>
public class ForFireLight : MonoBehaviour {

    private bool isDeactive;
    private float lerpRange = 1f;

    void Start()
    {
        // Starts dimming from the light's own intensity, so the default 1 is only used if Start
        // has not yet run.
        lerpRange = GetComponent<Light>().intensity;
        StartCoroutine("DeactiveLight");
    }

    IEnumerator DeactiveLight()
    {
        yield return new WaitForSeconds(7);
        isDeactive = true;
    }
    void Update()
    {       
        if(isDeactive)
        {
            lerpRange -= Time.deltaTime / 10;
            GetComponent<Light>().intensity = lerpRange;

            if(lerpRange <= 0)
            {
                GameObjectPool.Unspawn(gameObject);
            }
        }
    }
}
