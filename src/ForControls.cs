using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Walks a NavMeshAgent between randomly chosen points. Within 0.4 units of the target, it disables
/// the agent, stops the walk animation, waits 3 to 5 seconds, then picks a new point and walks on.
/// </summary>
public class ForControls : MonoBehaviour
{
    private UnityEngine.AI.NavMeshAgent navMeshAgent;
    private Animator animator;
    public GameObject target;
    public List<GameObject> points = new List<GameObject>();
    private bool isNewPosition;

    void Start()
    {
        navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        animator = GetComponent<Animator>();
        // points must not be empty. The same point can be chosen twice in a row.
        target = points[Random.Range(0, points.Count)];
        if (navMeshAgent.enabled)
        {
            navMeshAgent.destination = target.transform.position;
        }
    }

    void Update()
    {
        if (target)
        {
            if (navMeshAgent.enabled)
            {
                // The facing is turned by hand toward the target, at a Slerp factor of 7 ×
                // deltaTime per frame.
                var rotation = Quaternion.LookRotation(target.transform.position - transform.position);
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 7 * Time.deltaTime);
                animator.SetBool("isWalk", true);
            }
        }
        // isNewPosition is set in the first line of the coroutine, so the wait starts only once
        // per arrival rather than every frame.
        if (Vector3.Distance(transform.position, target.transform.position) < 0.4f & !isNewPosition)
        {
            if (navMeshAgent.enabled)
            {
                // The float Random.Range includes both ends, so the pause lasts from 3 to 5
                // seconds.
                StartCoroutine("SetTarget", Random.Range(3f, 5f));
            }
        }
    }

    IEnumerator SetTarget(float delay)
    {
        // Disabling the agent first stops its movement, and the disabled agent also stops the
        // facing update in Update during the pause.
        navMeshAgent.enabled = false;
        isNewPosition = true;
        animator.SetBool("isWalk", false);
        yield return new WaitForSeconds(delay);
        navMeshAgent.enabled = true;
        target = points[Random.Range(0, points.Count)];
        navMeshAgent.destination = target.transform.position;
        isNewPosition = false;
    }
}
