/*
 * A first-game tutorial pointer runs while PlayerPrefs FirstGame is not "no". It places two canvas
 * images: an icon for the current target and a green arrow that points from this object's parent
 * toward that target. The target is the cart, box or cass, taken in that priority order from the
 * flags. When the target is inside the central 0.2–0.8 viewport box, both images are hidden;
 * otherwise they are pinned to that box's edge. When all flags are false, both are hidden and the
 * component disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForLearning : MonoBehaviour {
	
	public bool isCart=true;
	public GameObject cart;
	public GameObject toCart;

	public GameObject box;
	public bool isBox=false;

	public GameObject cass;
	public bool isCass=false;

	public float timer=0.5f;
	private float rangeX;
	private float rangeY;
	private float x;
	private float y;
	private GameObject canvas;
	private GameObject arrow;
	private GameObject forArrow;

	public Sprite image_cart;
	public Sprite image_cart_no;
	public Sprite image_cass;
	public Sprite image_cass_no;
	public Sprite image_box;
	public Sprite image_box_no;
	Vector3 diff;
	public GameObject forArrowGreen;
	private Image arrow_sprite;
	private Image forArrow_sprite;
	bool change;
    RectTransform arrow_trans;
    RectTransform forArrow_trans;

    Camera cam;
	void Start () {
        cam = Camera.main;
		// The canvas images are only created on a first game; Update checks the same key before it
		// uses them.
		if(PlayerPrefs.GetString("FirstGame")!="no"){
			canvas=GameObject.Find("Canvas").gameObject;
			arrow = Instantiate(toCart,transform.position,Quaternion.Euler(0,0,0));
			arrow.transform.SetParent(canvas.transform);
			arrow.GetComponent<RectTransform>().localScale=Vector3.one;
			forArrow = Instantiate(forArrowGreen,transform.position,Quaternion.Euler(0,0,0));
			forArrow.transform.SetParent(canvas.transform);
			forArrow.GetComponent<RectTransform>().localScale=Vector3.one;
            arrow_trans = arrow.GetComponent<RectTransform>();
            forArrow_trans = forArrow.GetComponent<RectTransform>();
			arrow_sprite=arrow.GetComponent<Image>();
			forArrow_sprite=forArrow.GetComponent<Image>();
		}
	}

	void Update () {
		
		if(PlayerPrefs.GetString("FirstGame")!="no"){
			if(isCart || isBox || isCass ){
			if(isCart){
                rangeX = cam.WorldToViewportPoint(cart.transform.position).x;
                rangeY = cam.WorldToViewportPoint(cart.transform.position).y;
					// The sprite is replaced only if it is neither variant for this target, so an
					// image_cart_no already in place is kept.
					if(arrow_sprite.sprite!=image_cart && arrow_sprite.sprite!=image_cart_no){
						arrow_sprite.sprite=image_cart;
					}
					
				
			}
			else if(isBox){
                rangeX = cam.WorldToViewportPoint(box.transform.position).x;
                rangeY = cam.WorldToViewportPoint(box.transform.position).y;
           
					
					if(arrow_sprite.sprite!=image_box && arrow_sprite.sprite!=image_box_no){
						arrow_sprite.sprite=image_box;
					}
				
			}
			else if(isCass){
                rangeX = cam.WorldToViewportPoint(cass.transform.position).x;
                rangeY = cam.WorldToViewportPoint(cass.transform.position).y;
					if(arrow_sprite.sprite!=image_cass && arrow_sprite.sprite!=image_cass_no){
						arrow_sprite.sprite=image_cass;
					}
			}
				// The target counts as on screen only inside the middle 60% of the view on both
				// axes.
				if(rangeX<=0.8f && rangeX>=0.2f && rangeY<=0.8f && rangeY>=0.2f){
					arrow_sprite.enabled=false;
					forArrow_sprite.enabled=false;
				}
				else{

					arrow_sprite.enabled=true;
					forArrow_sprite.enabled=true;
					x=rangeX;
					y=rangeY;
					
					// Clamping pins the pointer to the box edge; for example, a target at viewport
					// x 1.3 and y 0.5 puts both images at x 0.8 and y 0.5.
					if(rangeX>0.8f){
						x=0.8f;
					}
					else if(rangeX<0.2f){
						x=0.2f;
					}
					
						if(rangeY>0.8f){
							y=0.8f;
						}
						else if(rangeY<0.2f){
							y=0.2f;
						}
						
						arrow_trans.position=cam.ViewportToScreenPoint(new Vector3(x,y,0));
						forArrow_trans.position=cam.ViewportToScreenPoint(new Vector3(x,y,0));
						
						if(isCart){
                            // The vector from the target to the parent in screen space gives the
                            // angle. A target straight to the right gives diff (-1, 0), an angle
                            // of 180, and a rotation of 270 after the +90 sprite offset.
                            diff = cam.WorldToScreenPoint(transform.parent.position) - cam.WorldToScreenPoint(cart.transform.position);
						}else if(isBox){
                            diff = cam.WorldToScreenPoint(transform.parent.position) - cam.WorldToScreenPoint(box.transform.position);
						}else if(isCass){
                            diff = cam.WorldToScreenPoint(transform.parent.position) - cam.WorldToScreenPoint(cass.transform.position);
						}
						diff.Normalize();

						float rotZ=Mathf.Atan2(diff.y,diff.x)*Mathf.Rad2Deg;
						
						forArrow_trans.rotation=Quaternion.Euler(0,0,rotZ+90);

				}
			}
				else{
					// With no target left, both images are hidden and the component disables
					// itself, so Update stops running.
					arrow.SetActive(false);
					forArrow.SetActive(false);
					this.enabled=false;
				}
		}
	}

}
