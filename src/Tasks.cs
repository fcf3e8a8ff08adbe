using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A shop's task panel in the main menu: its rows, in the order of the "Tasks{shop}_{row}" keys.
/// </summary>
public class Tasks : MonoBehaviour
{
    public List<GameObject> levelsTasks = new List<GameObject>();
}
