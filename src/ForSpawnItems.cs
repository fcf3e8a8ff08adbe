/*
 * Holds only an isEmpty flag that starts as true; Start and Update do nothing.
 */
using UnityEngine;

public class ForSpawnItems : MonoBehaviour 
{
	public bool isEmpty = true;
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}
}
