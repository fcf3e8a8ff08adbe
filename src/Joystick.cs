using UnityEngine;

/// <summary>
/// An on-screen stick: the knob (this object) sits on its base (the parent). A touch that begins
/// within radius of the base takes the stick: while it is held the knob follows it, at most radius
/// away, JoystickInput is the knob's offset over radius and isAction is on; on release the knob
/// goes back and the input is zero. isMove and isRotate say what the stick is for; isLeft or
/// isRight, by the half of the screen its base is on, is on only while it is held (Sample moves
/// and turns the player by them).
/// </summary>
public class Joystick : MonoBehaviour
{
    public bool isMove;
    public bool isRotate;
    public bool isLeft;
    public bool isRight;
    public float radius = 100f;

    [HideInInspector]
    public bool isAction;
    [HideInInspector]
    public Vector2 JoystickInput;
    [HideInInspector]
    public GameObject parent;
    [HideInInspector]
    public RectTransform tempTrans;
    [HideInInspector]
    public Vector2 tempStart;

    private int fingerId = -1;

    void Awake()
    {
        parent = transform.parent.gameObject;
        tempTrans = GetComponent<RectTransform>();
        tempStart = tempTrans.anchoredPosition;
    }

    void Update()
    {
        bool held = false;
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (fingerId == -1 && touch.phase == TouchPhase.Began && Vector2.Distance(touch.position, parent.transform.position) <= radius)
            {
                fingerId = touch.fingerId;
                isAction = true;
            }
            if (touch.fingerId == fingerId && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
            {
                Vector2 offset = touch.position - (Vector2)parent.transform.position;
                if (offset.magnitude > radius)
                {
                    offset = offset.normalized * radius;
                }
                tempTrans.anchoredPosition = tempStart + offset;
                JoystickInput = offset / radius;
                held = true;
            }
        }
        if (!held && fingerId != -1)
        {
            fingerId = -1;
            isAction = false;
            JoystickInput = Vector2.zero;
            tempTrans.anchoredPosition = tempStart;
        }
        isLeft = held && parent.transform.position.x < Screen.width / 2f;
        isRight = held && !isLeft;
    }
}
