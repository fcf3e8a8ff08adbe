/*
 * Lets a carting person pick up boxes it passes. The trigger sits three levels below the person.
 * When a Box-tagged collider stays in it and the root is Untagged, the box becomes the target,
 * provided the person is carting, alive, not fighting an enemy, not intoCasses and not already
 * after a Box.
 */
using UnityEngine;

public class ForDetectBoxes : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    public void OnTriggerStay(Collider other)
    {    
        if(other.CompareTag("Box") && 
            transform.parent.parent != null && transform.parent.parent.parent.CompareTag("Untagged"))
        {
            // The controller is read from the great-grandparent, the same object whose tag was
            // checked above.
            BasePersonController personController = transform.parent.parent.parent.GetComponent<BasePersonController>();

            if (personController.isCarting && !personController.isEnemyAttack)
            {
                if (personController.target == null ||
                    (personController.target != null && !personController.target.CompareTag("Box")))
                {
                    if (personController.life > 0 && !personController.intoCasses)
                    {
                        personController.setTarget(other.gameObject);
                    }
                }
            }         
        }
    }
}
