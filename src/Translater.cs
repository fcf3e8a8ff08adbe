using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the Russian or the English text on its Text, by the device language. The menu rewrites
/// both strings when a hero is renamed, so the text follows them every frame.
/// </summary>
public class Translater : MonoBehaviour
{
    public string eng;
    public string rus;

    void Update()
    {
        if (Application.systemLanguage.ToString() == "Russian")
        {
            GetComponent<Text>().text = rus;
        }
        else
        {
            GetComponent<Text>().text = eng;
        }
    }
}
