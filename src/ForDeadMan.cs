using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Randomises a corpse when it starts. It picks one of two death poses, one body material (with the
/// head material at the same index), and one of four death variants.
/// </summary>
public class ForDeadMan : MonoBehaviour
{

    public GameObject headPart;
    public GameObject firePlace;
    public GameObject afterExplosionPlace;
    public GameObject bloodPlace;
    public GameObject bodyPart;
    public List<Material> body = new List<Material>();
    public List<Material> head = new List<Material>();
    public List<GameObject> bodyParts = new List<GameObject>();

	void Start ()
    {
        // GenerateTexture runs before GenerateKindOfDeath, so the grey tint in variant 3 is
        // applied to the newly chosen materials.
        GenerateDiePosition();
        GenerateTexture();
        GenerateKindOfDeath();
    }

    void GenerateTexture()
    {
        // The int upper bound is exclusive, so any body material can be chosen; head must have at
        // least as many entries as body.
        int rand = Random.Range(0, body.Count);
        for (int i = 0; i < bodyParts.Count; i++)
        {
            bodyParts[i].GetComponent<SkinnedMeshRenderer>().material = body[rand];
        }
        headPart.GetComponent<SkinnedMeshRenderer>().material = head[rand];
    }

    void GenerateDiePosition()
    {
        // rand is 0 or 1, so each death pose has an even chance.
        int rand = Random.Range(0, 2);
        if (rand == 0)
        {
            GetComponent<Animator>().SetBool("isDead1", true);
        }
        else
        {
            GetComponent<Animator>().SetBool("isDead2", true);
        }
    }

    void GenerateKindOfDeath()
    {
        // The integer upper bound is exclusive, so rand is 0 to 3 and each variant has a
        // one-in-four chance.
        int rand = Random.Range(0, 4);
        switch (rand)
        {
            case 0:
                {
                    // Variant 0 only shows the blood.
                    bloodPlace.SetActive(true);
                    break;
                }
            case 1:
                {
                    // Variant 1 hides the whole body, including the head, and shows the
                    // after-explosion object in its place.
                    afterExplosionPlace.SetActive(true);
                    headPart.SetActive(false);
                    for (int i = 0; i < bodyParts.Count; i++)
                    {
                        bodyParts[i].SetActive(false);
                    }
                    break;
                }
            case 2:
                {
                    // Variant 2 hides the head, shows the separate body part and adds blood.
                    bodyPart.SetActive(true);
                    headPart.SetActive(false);
                    bloodPlace.SetActive(true);
                    break;
                }
            case 3:
                {
                    firePlace.SetActive(true);
                    for (int i = 0; i < bodyParts.Count; i++)
                    {
                        // Variant 3 shows the fire and tints every part dark grey. Reading
                        // .material gives each renderer its own instance, so other corpses are not
                        // affected.
                        bodyParts[i].GetComponent<SkinnedMeshRenderer>().material.color = new Color(0.25f, 0.25f, 0.25f, 1);
                    }
                    headPart.GetComponent<SkinnedMeshRenderer>().material.color = new Color(0.25f, 0.25f, 0.25f, 1);
                    break;
                }
        }
    }
}
