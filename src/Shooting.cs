using UnityEngine;

/// <summary>
/// A weapon held by the player or by an armed shopper.
/// </summary>
public class Shooting : MonoBehaviour
{
    public Sprite weaponSprite;
    public Sprite weaponSpriteNext;
    public Sprite ammo;
    public int weapon_number;
    public int ammoInWeapon;
    public int curAmmo;
    public int allAmmo;
    public int SellingAmmo;
    public int countBuyingAmmo;
    public string animNameProc;
    public string animNameStart;
    public Animator animator;
    public GameObject startLaserPositin;
    [HideInInspector]
    public bool isReload;
}
