using UnityEngine;

/// <summary>
/// A cash desk where shoppers pay.
/// </summary>
public class GetPoints : MonoBehaviour
{
    public void setNewItemsOnLevel(GameObject item, float pers30, float pers50, float pers70)
    {
    }
}
