using UnityEngine;

/// <summary>
/// The in-app purchases of the main menu's gold shop.
/// </summary>
public class Test : MonoBehaviour
{
    public static Test Instance;

    public void Buy5() { }
    public void Buy15() { }
    public void Buy30() { }
    public void Buy50() { }
    public void Buy500() { }
    public void BuyKit_1() { }
    public void BuyKit_2() { }
    public void BuyKit_3() { }
    public void BuyKit_4() { }
}
