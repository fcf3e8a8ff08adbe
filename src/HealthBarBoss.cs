/*
 * Makes a UI Image follow a boss and fill to the boss's remaining life each frame. The bar removes
 * itself once the boss is gone or its life reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarBoss : MonoBehaviour {

    private float rangeX;
    private float rangeY;
    private float rangeZ;
    public GameObject boss;
    private Camera cam;

    private string barKind;

    private Image persentLife;
    private BasePersonController bossLife;
    private string nameBoss;
	
	void Start () {
        // Needs a boss name of at least four characters; this prefix picks which maximum life
        // value the fill divides by.
        nameBoss = boss.name.Substring(0, 4);
        bossLife = boss.GetComponent<BasePersonController>();
        persentLife = this.transform.GetComponent<Image>();
        // The bar's own name needs at least seven characters; its seventh one selects the bar's
        // placement.
        barKind = this.transform.name.Substring(6,1);
        cam = Camera.main;
    }

    void Update () {
        if (boss) {
            if (bossLife.life > 0)
            {
                rangeX = boss.transform.position.x;
                rangeY = boss.transform.position.y;
                rangeZ = boss.transform.position.z;
                // A "C" bar is placed on the boss itself; any other bar sits 1.84 units higher.
                if (barKind=="C")
                {
                    this.transform.position = new Vector3(rangeX, rangeY, rangeZ);
                } else {
                    this.transform.position = new Vector3(rangeX, rangeY + 1.84f, rangeZ);
                }

                // A prefix other than these three leaves the fill amount unchanged.
                if (nameBoss == "Secu" || nameBoss == "Wild") {
                    persentLife.fillAmount = bossLife.life / bossLife.allLife;
                }
                else if(nameBoss == "Boss")
                {
                    persentLife.fillAmount = bossLife.life / bossLife.maxHpBoss;
                }
            }
            else
            {
                Destroy(this.gameObject);
            }
        } else
        {
            Destroy(this.gameObject);
        }
    }
}
