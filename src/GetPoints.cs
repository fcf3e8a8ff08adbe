using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A cash desk where shoppers pay: each sold item's kind is restocked on its shelf after a delay,
/// with a discount rolled from the item's 30/50/70 bands, and the paid coin goes back to the pool.
/// </summary>
public class GetPoints : MonoBehaviour
{
    private LevelController levelController;

    void Awake()
    {
        levelController = GameObject.Find("LEVEL_CONTROLLER").GetComponent<LevelController>();
    }

    /// <summary>
    /// The roll and the waits are the player's restock rules (PlayerController.setNewItemsOnLevel):
    /// bands only when scene minus CountShops is 2, otherwise always 30; 30 waits 0..29 s, 50 waits
    /// 15..29 s, 70 waits 45..99 s for a multicooker, 90..119 s for a tablet and 30..59 s for the rest.
    /// </summary>
    public void setNewItemsOnLevel(GameObject item, float pers30, float pers50, float pers70)
    {
        string kind = item.GetComponent<ForBox>().boxImage.name;
        int roll = Random.Range(0, 100);
        if (SceneManager.GetActiveScene().buildIndex - PlayerPrefs.GetInt("CountShops") != 2 || (roll >= 0 & roll <= pers30))
        {
            StartCoroutine(Restock(kind, 30, Random.Range(0, 30)));
        }
        else if (roll > pers30 & roll < pers30 + pers50)
        {
            StartCoroutine(Restock(kind, 50, Random.Range(15, 30)));
        }
        else if ((int)(roll * PlayerPrefs.GetFloat("HeroLucky")) >= pers30 + pers50)
        {
            StartCoroutine(Restock(kind, 70, kind == "multicooker_m" ? Random.Range(45, 100) : kind == "tablet_m" ? Random.Range(90, 120) : Random.Range(30, 60)));
        }
    }

    /// <summary>
    /// Puts one item of the kind into the first empty shelf slot of that kind; with every slot taken
    /// nothing is placed.
    /// </summary>
    IEnumerator Restock(string kind, int saleOff, int wait)
    {
        yield return new WaitForSeconds(wait);
        LevelController lc = levelController;
        var kinds = new Dictionary<string, (GameObject prefab, List<GameObject> shelf, float sell)>
        {
            { "fridge_m", (lc.Refr, lc.spawnRefr, lc.sellRefr) }, { "washer_m", (lc.Wash, lc.spawnWash, lc.sellWash) },
            { "tv_m", (lc.TV, lc.spawnTV, lc.sellTV) }, { "Microwave_m", (lc.Micro, lc.spawnMicro, lc.sellMicro) },
            { "cookinghobs_m", (lc.Cooc, lc.spawnCooc, lc.sellCooc) }, { "multicooker_m", (lc.MultiCooc, lc.spawnMultiCooc, lc.sellMultiCooc) },
            { "toaster_m", (lc.Toster, lc.spawnToster, lc.sellToster) }, { "kettle_m", (lc.Teapot, lc.spawnTeapot, lc.sellTeapot) },
            { "iron_m", (lc.Iron, lc.spawnIron, lc.sellIron) }, { "speakers_m", (lc.Sub, lc.spawnSub, lc.sellSub) },
            { "hairdryer_m", (lc.Dryer, lc.spawnDryer, lc.sellDryer) }, { "playstation_m", (lc.PS, lc.spawnPS, lc.sellPS) },
            { "tablet_m", (lc.Ipad, lc.spawnIpad, lc.sellIpad) }, { "mixer_m", (lc.Mixer, lc.spawnMixer, lc.sellMixer) },
        };
        if (!kinds.TryGetValue(kind, out var k))
        {
            yield break;
        }
        GameObject point = k.shelf.Find(p => p.GetComponent<ForSpawnItems>().isEmpty);
        if (point == null)
        {
            yield break;
        }
        GameObject itemNew = GameObjectPool.Spawn(k.prefab, point.transform.position, k.prefab.transform.rotation);
        itemNew.GetComponent<BoxCollider>().enabled = true;
        itemNew.tag = "Box";
        ForBox box = itemNew.GetComponent<ForBox>();
        box.sell = k.sell;
        box.point = point;
        point.GetComponent<ForSpawnItems>().isEmpty = false;
        box.imageSaleOff = (Sprite)Resources.Load("-" + saleOff, typeof(Sprite));
        box.saleOff = saleOff;
        itemNew.transform.GetChild(0).GetComponent<ParticleSystem>().startColor = saleOff == 30 ? Color.yellow : saleOff == 50 ? new Color(1.00f, 0.56f, 0.00f, 1.00f) : Color.red;
        itemNew.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial = saleOff == 30 ? lc.mat30 : saleOff == 50 ? lc.mat50 : lc.mat70;
        itemNew.SetActive(true);
    }

    /// <summary>
    /// The paid coin rises and fades (ForCoin) for a second, then goes back to the pool with its
    /// colour restored, so the next spawn starts visible.
    /// </summary>
    IEnumerator DestroyCoin(GameObject coin)
    {
        Color color = coin.GetComponent<SpriteRenderer>().color;
        yield return new WaitForSeconds(1f);
        coin.GetComponent<SpriteRenderer>().color = color;
        GameObjectPool.Unspawn(coin);
    }
}
