/*
 * Sets inSmoke on the parent BasePersonController of each Enemy-tagged collider inside this
 * trigger, and clears it when that collider leaves.
 */
using UnityEngine;

public class ForSmoke : MonoBehaviour 
{	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}


	void OnTriggerStay(Collider other)
	{
		if(other.tag == "Enemy")
		{
            other.transform.parent.GetComponent<BasePersonController>().inSmoke = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Enemy")
		{
            other.transform.parent.GetComponent<BasePersonController>().inSmoke = false;
		}
	}
}
