using UnityEngine;

/// <summary>
/// The blast of a grenade, mine, rocket or explosive prop.
/// </summary>
public class Explosion : MonoBehaviour
{
    public float power;
    public int damage;
    [HideInInspector]
    public GameObject whoShoot;
}
