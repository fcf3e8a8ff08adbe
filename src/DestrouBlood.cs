/*
 * The coroutine waits three seconds, then hands the object to GameObjectPool.Unspawn.
 */
using System.Collections;
using System.CodeDom;
using System.Collections.Generic;
using UnityEngine;

public class DestrouBlood : MonoBehaviour {
	
	 IEnumerator DestroyThisObject (){
	yield return new WaitForSeconds(3);
	GameObjectPool.Unspawn(this.transform.gameObject);
	}
}
