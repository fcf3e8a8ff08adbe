/*
 * A pooled grenade shows a countdown label on the Canvas that follows its screen position. After
 * the fuse time it spawns an explosion and returns both the label and itself to GameObjectPool.
 * Start handles the first spawn, and OnEnable handles later reuses. The isFirstTime gate exists
 * because OnEnable runs before Start on first activation, when canvas has not yet been found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ForGrenade : MonoBehaviour {
	public GameObject explosion;
	public GameObject player;
	public GameObject afterExplosion;
	private GameObject expl;
	public GameObject grenadeTimeTexture;
	/// <summary>
	/// Fuse length in seconds. It is both the coroutine's wait and the number counted down on the
	/// label, and it is reset at the end of Explosion.
	/// </summary>
	private float timer=3.5f;
	private float rangeX;
	private float rangeY;
	private float x;
	private float y;
	private GameObject canvas;
	private GameObject time;
    private bool isFirstTime=true;
	void Start () {
		canvas=GameObject.Find("Canvas").gameObject;
		time=GameObjectPool.Spawn(grenadeTimeTexture,transform.position,Quaternion.Euler(0,0,0));
		time.transform.SetParent(canvas.transform);
		time.GetComponent<RectTransform>().localScale=new Vector3(1,1,1);
		StartCoroutine("Explosion");
	
	}
	void OnEnable(){
        if (isFirstTime==false)
        {
            time = GameObjectPool.Spawn(grenadeTimeTexture, transform.position, Quaternion.Euler(0, 0, 0));
            time.transform.SetParent(canvas.transform);
            time.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            StartCoroutine("Explosion");
        }
	}
	void Update () {
		
		rangeX=Camera.main.WorldToViewportPoint(transform.position).x;
		rangeY=Camera.main.WorldToViewportPoint(transform.position).y;
		if(time){
			x=rangeX;
			y=rangeY;
				// Clamps to the viewport, the top less the label's lift below, so the label stays
				// on screen when the grenade is off camera.
				if(rangeX>1){
					x=1;
				}
				if(rangeX<0){
					x=0;
				}
				if(rangeY>0.9f){
					y=0.9f;
				}
				if(rangeY<0){
					y=0;
				}
				
			// The 0.1 lifts the label above the grenade. With y clamped to 0.9, a grenade at
			// viewport y 0.95 puts the label at 1.0, the top edge.
			time.GetComponent<RectTransform>().position=Camera.main.ViewportToScreenPoint(new Vector3(x,y+0.1f,0));
			timer-=Time.deltaTime;
			time.GetComponent<Text>().text=timer.ToString();
		}
		// When the round ends by loss or win, the label goes back to the pool even if the fuse is
		// still running.
		if(player.GetComponent<PlayerController>().lose.activeSelf || player.GetComponent<PlayerController>().win.activeSelf){
			GameObjectPool.Unspawn(time.gameObject);
		}
	}

	IEnumerator  Explosion()
	{
		// WaitForSeconds reads timer once, at the start (3.5), so the per-frame decrement in
		// Update changes only the displayed number, not the wait.
		yield return new WaitForSeconds(timer);
		expl=GameObjectPool.Spawn(explosion,transform.position,transform.rotation);
		float rnd=Random.Range(0f,360f);
		expl.GetComponent<Explosion>().power=10.0f;
		// Scales the explosion's damage by the saved GrenadeDamage multiplier and rounds it; for
		// example, 40 × 1.5 gives 60, and a missing key reads as 0.
		expl.GetComponent<Explosion>().damage=Mathf.RoundToInt(expl.GetComponent<Explosion>().damage*PlayerPrefs.GetFloat("GrenadeDamage"));
		expl.GetComponent<Explosion>().whoShoot=player.gameObject;
		GameObjectPool.Unspawn(time.gameObject);
		// Resets the fuse and the label text so a reused grenade and label start again from 3.5.
		timer=3.5f;
		time.GetComponent<Text>().text=timer.ToString();
		time.transform.parent=null;
		GameObjectPool.Unspawn(gameObject);
        // Marks later activations as reuses so that OnEnable respawns the label and restarts the
        // countdown.
        isFirstTime = false;
	}
}
