/*
 * Exposes one public GameObject field, item, and has no behaviour of its own.
 */
using UnityEngine;

public class ForGetSetItems : MonoBehaviour {
    public GameObject item;
}
