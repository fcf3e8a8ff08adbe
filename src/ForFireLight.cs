using UnityEngine;
using System.Collections;

/// <summary>
/// Fire light that holds for 7 s, then dims by 0.1 intensity per second and returns to the pool at
/// zero.
/// </summary>
public class ForFireLight : MonoBehaviour {

    private bool isDeactive;
    private float currentIntensity = 1f;
    private float intensity;

    void OnEnable()
    {
        // Runs on each spawn from the pool and starts dimming from the light's own intensity,
        // which is given back when it returns to the pool.
        intensity = currentIntensity = GetComponent<Light>().intensity;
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
            currentIntensity -= Time.deltaTime / 10;
            GetComponent<Light>().intensity = currentIntensity;

            if(currentIntensity <= 0)
            {
                isDeactive = false;
                GetComponent<Light>().intensity = intensity;
                GameObjectPool.Unspawn(gameObject);
            }
        }
    }
}
