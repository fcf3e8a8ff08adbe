using UnityEngine;

/// <summary>
/// A target point that shoppers walk to; they take it only while it reports isReady.
/// </summary>
public class SpawnPointFollow : MonoBehaviour
{
    public bool isReady;
}
