/*
 * Holds a hero's health, speed, accuracy and luck values.
 */
using UnityEngine;

public class HeroParameters : MonoBehaviour {

    public float health;
    public float speed;
    public float accur;
    public float lucky;
}
