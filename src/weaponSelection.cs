/*
 * Cycles through this object's children as weapons, leaving only the chosen one active after each
 * step.
 */
using UnityEngine;

public class weaponSelection : MonoBehaviour
{
    public int index;
    GameObject[] allWeapons;

    /// <summary>
    /// With no children, or before Start fills the array, this throws.
    /// </summary>
    public int Index { get { return index; } set { foreach (var item in allWeapons) { item.SetActive(false); } index = value; allWeapons[index].SetActive(true); } }

    public void onNext()
    {
        index++;
        // Wraps at the ends: with three weapons, 2 goes to 0, and onPrevious sends 0 to 2.
        if(index >= allWeapons.Length) { index = 0; }
        Index = index;
    }

    public void onPrevious()
    {
        index--;
        if (index < 0) { index = allWeapons.Length - 1; }
        Index = index;
    }

    void Start()
    {
        allWeapons = new GameObject[transform.childCount];

        for (int i = 0; i < transform.childCount; i++)
        {
            allWeapons[i] = transform.GetChild(i).gameObject;
        }
    }

    void Update()
    {
        
    }

  

}
