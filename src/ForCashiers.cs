using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Picks one random material for all of the cashier's skinned meshes. It then enables the parent's
/// Animator after a random delay of 0 to 1 second, so cashiers start their animations at different
/// times.
/// </summary>
public class ForCashiers : MonoBehaviour
{
    public List<Material> textures = new List<Material>();

    IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(Random.Range(0f, 1f));
        transform.parent.GetComponent<Animator>().enabled = true;
    }

    void Start()
    {
        StartCoroutine("StartAnimation");
        // One roll serves every child, so all parts share a material. textures must not be empty.
        int rand = Random.Range(0, textures.Count);
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<SkinnedMeshRenderer>())
            {
                transform.GetChild(i).GetComponent<SkinnedMeshRenderer>().material = textures[rand];
            }
        }
    }
}
