/*
 * Fades a pooled blood sprite away. Ten seconds after the object is enabled, the coroutine reads
 * the sprite's current colour and sets isReady. Update then lowers the alpha each frame and
 * returns the object to GameObjectPool once the alpha reaches zero.
 */
using UnityEngine;
using System.Collections;

public class ForBloodStep : MonoBehaviour
{

    public bool isReady;
	public Color myColor;
    public float speedColor = 0.03f;
    private SpriteRenderer mainSprite;

    void Start()
    {
        myColor = transform.GetComponent<SpriteRenderer>().color;
        mainSprite = transform.GetComponent<SpriteRenderer>();
    }
    void Update()
    {
        if (isReady)
        {
            // At the default speedColor of 0.03, the alpha drops 0.03 per second, so an opaque
            // sprite needs about 33 seconds to vanish.
            myColor.a -= Time.deltaTime * speedColor;
            mainSprite.color = myColor;
            if (myColor.a <= 0)
            {
                // Clearing isReady before Unspawn stops the fade from continuing on a pooled
                // object.
                isReady = false;
                GameObjectPool.Unspawn(transform.gameObject);
            }
        }
    }
    void OnEnable()
    {
        StartCoroutine("DeselectBlood");
    }

    IEnumerator DeselectBlood()
    {
        yield return new WaitForSeconds(10);
        // The colour is read again here so that any colour set on the sprite since Start is the
        // one that fades.
        myColor = transform.GetComponent<SpriteRenderer>().color;
        isReady = true;
    }
}
