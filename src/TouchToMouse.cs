using UnityEngine;

public class TouchToMouse : MonoBehaviour
{
    void Update ()
    {
        // Only the Began phase forwards a click, so a held touch sends OnMouseDown once; each
        // touch casts its ray from its own screen position.
        foreach(Touch touch in Input.touches)
        {
            Ray ray = Camera.main.ScreenPointToRay(touch.position);
            RaycastHit hit;

            if(Physics.Raycast(ray, out hit))
            {
                if(touch.phase == TouchPhase.Began)
                {
                    hit.transform.gameObject.SendMessage("OnMouseDown");
                }
            }
        }
    }
}
