using UnityEngine;

/// <summary>
/// A target point that shoppers walk to; they take it only while it reports isReady, which it
/// does once it is in the scene.
/// </summary>
public class SpawnPointFollow : MonoBehaviour
{
    public bool isReady;

    void Start()
    {
        isReady = true;
    }
}
