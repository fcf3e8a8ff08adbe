using UnityEngine;
using System.Collections;

public class AfterExplosion : MonoBehaviour {

    Color expColor;
    bool isReady = false;
    public bool isTNT;

	// Runs on each spawn from the pool, so a reused mark takes its colour and waits again.
	void OnEnable () {
        expColor = transform.GetComponent<SpriteRenderer>().color;
        StartCoroutine("GetIsReady");
	}

    IEnumerator GetIsReady()
    {
        // The mark stays fully visible for 20 seconds before fading begins.
        yield return new WaitForSeconds(20);
        isReady = true;
    }
	
	
	void Update () {
        if(isReady)
        {
            // Alpha drops by deltaTime/10 per frame, so a starting alpha of 1 reaches 0 in about
            // 10 seconds.
            expColor = new Color(expColor.r, expColor.g, expColor.b, expColor.a - Time.deltaTime / 10);
            transform.GetComponent<SpriteRenderer>().color = expColor;
        }

        if (transform.GetComponent<SpriteRenderer>().color.a <= 0)
        {
            // Reset to opaque white and not fading, so a reused pooled mark starts visible.
            transform.GetComponent<SpriteRenderer>().color = Color.white;            
            isReady = false;
            GameObjectPool.Unspawn(this.gameObject);
        }
    }
}
