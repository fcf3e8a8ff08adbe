/*
 * Lets the player turn glasses and a cap on or off and colour them by clicking a gradient image,
 * saving the choices in PlayerPrefs. Start finds the two pickers and two colour buttons under
 * panel, then hides or disables them. SetGlass and SetCap show an item and unlock its colour
 * button, the SetGradient methods keep at most one picker open, and the SelectColor methods read
 * the texture pixel under the cursor. Saved keys are "Glass" and "Cap" as "yes" or "no", plus the
 * R, G and B of each colour.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SelectHeroAttributes : MonoBehaviour {

    //hats and glass for PLAYER!!!!
    public GameObject glass;
    public GameObject cap;
    bool isGlass;
    bool isCap;
    GameObject glassColor;
    GameObject gradient;
    GameObject capColor;
    GameObject gradientCap;

    public List<Texture> skinsBody = new List<Texture>();
    public List<Texture> skinsHead = new List<Texture>();
    public List<Texture> skinsBodyNormal = new List<Texture>();
    public List<Texture> skinsHeadNormal = new List<Texture>();

    public GameObject panel;
    #region Glass and Hats for using
    void Start()
    {
        // GameObject.Find only finds active objects, so panel and these children must be active
        // when Start runs; the pickers are hidden only after they are found.
        gradient = GameObject.Find(panel.name + "/Gradient").gameObject;
        gradient.SetActive(false);
        gradientCap = GameObject.Find(panel.name + "/GradientCap").gameObject;
        gradientCap.SetActive(false);
        glassColor = GameObject.Find(panel.name + "/GlassColor").gameObject;
        glassColor.GetComponent<Button>().interactable = false;
        glassColor.GetComponent<Outline>().enabled = false;
        capColor= GameObject.Find(panel.name + "/CapColor").gameObject;
        capColor.GetComponent<Button>().interactable = false;
        capColor.GetComponent<Outline>().enabled = false;
    }
    public void SetGlass()
    {
        gradientCap.SetActive(false);
        // The state is read from whatever the EventSystem has selected, so this must be called
        // from the toggle's own event, and that object needs a Toggle component.
        if (EventSystem.current.currentSelectedGameObject.GetComponent<Toggle>().isOn)
        {
            glassColor.GetComponent<Button>().interactable = true;
            glassColor.GetComponent<Outline>().enabled = true;            
            glass.SetActive(true);
            PlayerPrefs.SetString("Glass", "yes");
        }
        else
        {
            glassColor.GetComponent<Button>().interactable = false;
            glassColor.GetComponent<Outline>().enabled = false;
            // Turning the glasses off also closes their picker if it is open.
            gradient.SetActive(false);
            glass.SetActive(false);
            PlayerPrefs.SetString("Glass", "no");
        }
    }
    public void SetGradient()
    {
        // Opening this picker closes the cap picker, so only one is shown at a time.
        if (gradient.activeSelf ==false)
        {            
            gradientCap.SetActive(false);
            gradient.SetActive(true);
        }
        else
        {
            gradient.SetActive(false);
        }
    }
    public void SetGradientCap()
    {

        if (gradientCap.activeSelf == false)
        {
            gradient.SetActive(false);
            gradientCap.SetActive(true);
        }
        else
        {
            gradientCap.SetActive(false);
        }
    }

    public void SelectColorGlass()
    {
        // Divides the rect width by 1920 / Screen.width: a 480-wide rect on a 960-pixel screen
        // gives 480 / 2 = 240.
        float gradientWidth = gradient.GetComponent<RectTransform>().rect.size.x / (1920f / Screen.width);

        Texture2D rainbowTexture = gradient.GetComponent<Image>().sprite.texture;

        // The rect's y is measured from the top by subtracting it from Screen.height.
        Vector2 cornerPos = new Vector2(gradient.GetComponent<RectTransform>().position.x, Screen.height - gradient.GetComponent<RectTransform>().position.y);
        Vector2 mousePos = Input.mousePosition;
        float scaleX = rainbowTexture.width / gradientWidth;
        // Both scales divide by the on-screen width. A 512 x 256 texture over 240 pixels gives
        // scaleX ≈ 2.13 and scaleY ≈ 1.07.
        float scaleY = rainbowTexture.height / gradientWidth;
        Vector2 offset = mousePos - cornerPos;
        // The sampled row starts at half the texture height. With scaleX 2.13, a cursor 120 pixels
        // right of the rect's position picks column 255.
        Color pixel = rainbowTexture.GetPixel((int)(scaleX * offset.x), (rainbowTexture.height / 2) + (int)(scaleY * offset.y));
        // Renderer.material gives this renderer its own material copy, so only this glasses mesh
        // changes colour.
        glass.GetComponent<MeshRenderer>().material.color = pixel;
        glassColor.GetComponent<Image>().color = pixel;
        // Only the three colour channels are saved; alpha is not.
        PlayerPrefs.SetFloat("GlassColorR", pixel.r);
        PlayerPrefs.SetFloat("GlassColorG", pixel.g);
        PlayerPrefs.SetFloat("GlassColorB", pixel.b);
    }
    public void SelectColorCap()
    {
        float gradientWidth = gradientCap.GetComponent<RectTransform>().rect.size.x / (1920f / Screen.width);

        Texture2D rainbowTextureCap = gradientCap.GetComponent<Image>().sprite.texture;

        Vector2 cornerPosCap = new Vector2(gradientCap.GetComponent<RectTransform>().position.x, Screen.height - gradientCap.GetComponent<RectTransform>().position.y);
        Vector2 mousePosCap = Input.mousePosition;
        float scaleXCap = rainbowTextureCap.width / gradientWidth;
        float scaleYCap = rainbowTextureCap.height / gradientWidth;
        Vector2 offsetCap = mousePosCap - cornerPosCap;
        // The cap row starts at 1.58 times the texture height instead of half of it; for a texture
        // 256 high, that base is row 404.
        Color pixelCap = rainbowTextureCap.GetPixel((int)(scaleXCap * offsetCap.x), (int)(1.58f*rainbowTextureCap.height) + (int)(scaleYCap * offsetCap.y));

        cap.GetComponent<MeshRenderer>().material.color = pixelCap;
        capColor.GetComponent<Image>().color = pixelCap;
        PlayerPrefs.SetFloat("CapColorR", pixelCap.r);
        PlayerPrefs.SetFloat("CapColorG", pixelCap.g);
        PlayerPrefs.SetFloat("CapColorB", pixelCap.b);
    }
    public void SetCap()
    {
        // Opening the cap controls closes the glasses picker, mirroring SetGlass.
        gradient.SetActive(false);
        if (EventSystem.current.currentSelectedGameObject.GetComponent<Toggle>().isOn)
        {
            capColor.GetComponent<Button>().interactable = true;
            capColor.GetComponent<Outline>().enabled = true;
            cap.SetActive(true);
            PlayerPrefs.SetString("Cap", "yes");
        }
        else
        {
            gradientCap.SetActive(false);
            capColor.GetComponent<Button>().interactable = false;
            capColor.GetComponent<Outline>().enabled = false;
            cap.SetActive(false);
            PlayerPrefs.SetString("Cap", "no");
        }
    }


   
    #endregion
}
