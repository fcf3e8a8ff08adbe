/*
 * Drives the main-menu animation of one of five security characters, chosen by the object's name
 * (Sec1 to Sec5, with or without an underscore), from a per-character PlayerPrefs flag. A value of
 * 1 under that character's BackgroundBuyRecruit_Nhp key sets the Animator bool isDieInMainMenu. On
 * enable, a coroutine only ever turns that bool on. AnimationUpdate can also move the Animator the
 * other way, setting GetUpFromBack and clearing isDieInMainMenu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelectWeaponSecurity : MonoBehaviour
{
    #region Variable
    public List<GameObject> weapons = new List<GameObject>();
    public List<Material> skin = new List<Material>();
    public List<GameObject> bodyParts = new List<GameObject>();
    public List<Material> skinHead = new List<Material>();

    private Animator anim;
    private string nameParent;
    /// <summary>
    /// Cached once in Awake from the transform, so a later rename of the object is not seen by
    /// either check.
    /// </summary>
    private string name;
    #endregion

    #region Main Method
    void Awake()
    {
        // Awake runs before OnEnable, so name and anim are already set when SecAnimStart first
        // reads them.
        name = transform.name;
        anim = GetComponent<Animator>();
    }

    void OnEnable()
    {
        // The coroutine is started by its string name, so renaming SecAnimStart stops it from
        // starting.
        StartCoroutine("SecAnimStart");
    }
    #endregion

    #region Support Method
    /// <summary>
    /// Any other name matches no branch and leaves the Animator untouched.
    /// </summary>
    public void AnimationUpdate()
    {
        if (name == "Sec1" || name == "Sec_1")
        {
            // GetInt returns 0 for a missing key, so a character whose key was never saved takes
            // the get-up branch.
            if (PlayerPrefs.GetInt("BackgroundBuyRecruit_1hp") == 1)
            {
                anim.SetBool("isDieInMainMenu", true);
            }
            else
            {
                anim.SetBool("GetUpFromBack", true);
                anim.SetBool("isDieInMainMenu", false);
            }
        }
        else if (name == "Sec2" || name == "Sec_2")
        {
            if (PlayerPrefs.GetInt("BackgroundBuyRecruit_2hp") == 1)
            {
                anim.SetBool("isDieInMainMenu", true);
            }
            else
            {
                anim.SetBool("GetUpFromBack", true);
                anim.SetBool("isDieInMainMenu", false);
            }
        }

        else if (name == "Sec3" || name == "Sec_3")
        {
            if (PlayerPrefs.GetInt("BackgroundBuyRecruit_3hp") == 1)
            {
                anim.SetBool("isDieInMainMenu", true);
            }
            else
            {
                anim.SetBool("GetUpFromBack", true);
                anim.SetBool("isDieInMainMenu", false);
            }
        }

        else if (name == "Sec4" || name == "Sec_4")
        {
            if (PlayerPrefs.GetInt("BackgroundBuyRecruit_4hp") == 1)
            {
                anim.SetBool("isDieInMainMenu", true);
            }
            else
            {
                anim.SetBool("GetUpFromBack", true);
                anim.SetBool("isDieInMainMenu", false);
            }
        }

        else if (name == "Sec5" || name == "Sec_5")
        {
            if (PlayerPrefs.GetInt("BackgroundBuyRecruit_5hp") == 1)
            {
                anim.SetBool("isDieInMainMenu", true);
            }
            else
            {
                anim.SetBool("GetUpFromBack", true);
                anim.SetBool("isDieInMainMenu", false);
            }
        }
    }

    /// <summary>
    /// The check is one-way: it can set isDieInMainMenu but never clears it or sets GetUpFromBack.
    /// </summary>
    private IEnumerator SecAnimStart()
    {
        if (name == "Sec1" || name == "Sec_1")
        {
            // The single & evaluates both sides. The GetBool test only skips setting a bool that
            // is already true.
            if (PlayerPrefs.GetInt("BackgroundBuyRecruit_1hp") == 1 & !anim.GetBool("isDieInMainMenu"))
            {
                anim.SetBool("isDieInMainMenu", true);
            }
        }
        else if (name == "Sec2" || name == "Sec_2")
        {
            if (PlayerPrefs.GetInt("BackgroundBuyRecruit_2hp") == 1 & !anim.GetBool("isDieInMainMenu"))
            {
                anim.SetBool("isDieInMainMenu", true);
            }
        }

        else if (name == "Sec3" || name == "Sec_3")
        {
            if (PlayerPrefs.GetInt("BackgroundBuyRecruit_3hp") == 1 & !anim.GetBool("isDieInMainMenu"))
            {
                anim.SetBool("isDieInMainMenu", true);
            }
        }

        else if (name == "Sec4" || name == "Sec_4")
        {
            if (PlayerPrefs.GetInt("BackgroundBuyRecruit_4hp") == 1 & !anim.GetBool("isDieInMainMenu"))
            {
                anim.SetBool("isDieInMainMenu", true);
            }
        }

        else if (name == "Sec5" || name == "Sec_5")
        {
            if (PlayerPrefs.GetInt("BackgroundBuyRecruit_5hp") == 1 & !anim.GetBool("isDieInMainMenu"))
            {
                anim.SetBool("isDieInMainMenu", true);
            }
        }
        // All the work happens before this first yield, so it runs inside the StartCoroutine call
        // itself.
        yield return null;
    }

    #endregion
}
