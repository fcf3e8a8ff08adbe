using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Blinks a button: while enabled, its Image swaps between sprStart and sprChange every time
/// seconds. Callers disable it and put sprStart back to stop the blinking.
/// </summary>
public class changeSprite : MonoBehaviour
{
    public Sprite sprStart;
    public Sprite sprChange;
    public float time = 0.5f;

    private float timer;

    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= time)
        {
            timer = 0f;
            Image image = GetComponent<Image>();
            image.sprite = image.sprite == sprStart ? sprChange : sprStart;
        }
    }
}
