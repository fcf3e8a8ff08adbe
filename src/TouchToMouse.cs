using UnityEngine;

public class TouchToMouse : MonoBehaviour
{
    void Update ()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        // Only the Began phase forwards a click, so a held touch sends OnMouseDown once.
        foreach(Touch touch in Input.touches)
        {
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
