/*
 * Spawns pooled goods at free spawn points and runs the timed get-up sequences for knocked-down
 * characters. SetupItem matches this object's name against fixed strings and uses that to pick a
 * spawn list, a prefab and a sell value on levelController. It then fills the first free point in
 * that list. The WakeUping and WakeUpHero chains are coroutines that run on this component but
 * change another object. Each stage waits, changes that object's components or animator flags,
 * then starts the next stage by name, so stopping a pending stage by name also cancels every stage
 * after it.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public partial class PlayerController : MonoBehaviour, IRewardedVideoAdListener
{
    /// <summary>
    /// The object's own name selects the item kind, and a name outside the fourteen listed strings
    /// does nothing. Each branch scans its spawn list in order and uses the first point whose
    /// ForSpawnItems.isEmpty is true. With points [full, empty, empty], the item goes to index 1
    /// and index 2 stays free. If every point is full or the list is empty, nothing spawns and
    /// itemNew keeps whatever it held before.
    /// </summary>
    public void SetupItem()
    {
      
            // The comparison is exact and case-sensitive, so "Microwave_m" needs its capital M
            // while the other names are lower case.
            if (name == "fridge_m")
            {
                for (int i = 0; i < levelController.spawnRefr.Count; i++)
                {
                    if (levelController.spawnRefr[i].GetComponent<ForSpawnItems>().isEmpty)
                    {
                        // The copy takes the spawn point's position but the prefab's own rotation,
                        // not the point's.
                        itemNew = GameObjectPool.Spawn(levelController.Refr, levelController.spawnRefr[i].transform.position, levelController.Refr.transform.rotation);
                        // The collider and tag are set on each spawn, so the copy gets them
                        // whatever state GameObjectPool.Spawn returns it in.
                        itemNew.GetComponent<BoxCollider>().enabled = true;
                    itemNew.tag = "Box";
                        // sell takes the per-kind value from levelController, and point keeps the
                        // spawn point object this copy occupies.
                        itemNew.GetComponent<ForBox>().sell = levelController.sellRefr;
                        itemNew.GetComponent<ForBox>().point = levelController.spawnRefr[i].gameObject;
                        // Marking the point as full makes later calls skip it. Nothing in this
                        // method sets isEmpty back to true, so the point stays taken until other
                        // code clears it.
                        levelController.spawnRefr[i].GetComponent<ForSpawnItems>().isEmpty = false;
                        // Activation comes last, after sell, point and the tag are already in
                        // place.
                        itemNew.SetActive(true);
                        // break limits each call to one item, even when several points are free.
                        break;
                    }
                }

            }
            else if (name == "washer_m")
            {
                // Same steps as the fridge branch, using spawnWash, Wash and sellWash.
                for (int i = 0; i < levelController.spawnWash.Count; i++)
                {
                    if (levelController.spawnWash[i].GetComponent<ForSpawnItems>().isEmpty)
                    {
                        itemNew = GameObjectPool.Spawn(levelController.Wash, levelController.spawnWash[i].transform.position, levelController.Wash.transform.rotation);
                        itemNew.GetComponent<BoxCollider>().enabled = true;
                    itemNew.tag = "Box";
                    itemNew.GetComponent<ForBox>().sell = levelController.sellWash;
                        itemNew.GetComponent<ForBox>().point = levelController.spawnWash[i].gameObject;
                        levelController.spawnWash[i].GetComponent<ForSpawnItems>().isEmpty = false;
                        itemNew.SetActive(true);
                        break;
                    }
                }
            }
            else if (name == "tv_m")
            {
                for (int i = 0; i < levelController.spawnTV.Count; i++)
                {
                    if (levelController.spawnTV[i].GetComponent<ForSpawnItems>().isEmpty)
                    {
                        itemNew = GameObjectPool.Spawn(levelController.TV, levelController.spawnTV[i].transform.position, levelController.TV.transform.rotation);
                        itemNew.GetComponent<BoxCollider>().enabled = true;
                    itemNew.tag = "Box";
                    itemNew.GetComponent<ForBox>().sell = levelController.sellTV;
                        itemNew.GetComponent<ForBox>().point = levelController.spawnTV[i].gameObject;
                        levelController.spawnTV[i].GetComponent<ForSpawnItems>().isEmpty = false;
                        itemNew.SetActive(true);
                        break;
                    }
                }
            }
            else if (name == "Microwave_m")
            {
                // Same steps using spawnMicro, Micro and sellMicro; only this name starts with a
                // capital letter.
                for (int i = 0; i < levelController.spawnMicro.Count; i++)
                {
                    if (levelController.spawnMicro[i].GetComponent<ForSpawnItems>().isEmpty)
                    {
                        itemNew = GameObjectPool.Spawn(levelController.Micro, levelController.spawnMicro[i].transform.position, levelController.Micro.transform.rotation);
                        itemNew.GetComponent<BoxCollider>().enabled = true;
                    itemNew.tag = "Box";
                    itemNew.GetComponent<ForBox>().sell = levelController.sellMicro;
                        itemNew.GetComponent<ForBox>().point = levelController.spawnMicro[i].gameObject;
                        levelController.spawnMicro[i].GetComponent<ForSpawnItems>().isEmpty = false;
                        itemNew.SetActive(true);
                        break;
                    }
                }
            }
            else if (name == "cookinghobs_m")
            {
                for (int i = 0; i < levelController.spawnCooc.Count; i++)
                {
                    if (levelController.spawnCooc[i].GetComponent<ForSpawnItems>().isEmpty)
                    {
                        itemNew = GameObjectPool.Spawn(levelController.Cooc, levelController.spawnCooc[i].transform.position, levelController.Cooc.transform.rotation);
                        itemNew.GetComponent<BoxCollider>().enabled = true;
                    itemNew.tag = "Box";
                    itemNew.GetComponent<ForBox>().sell = levelController.sellCooc;
                        itemNew.GetComponent<ForBox>().point = levelController.spawnCooc[i].gameObject;
                        levelController.spawnCooc[i].GetComponent<ForSpawnItems>().isEmpty = false;
                        itemNew.SetActive(true);
                        break;
                    }
                }
            }
            else if (name == "multicooker_m")
            {
                for (int i = 0; i < levelController.spawnMultiCooc.Count; i++)
                {
                    if (levelController.spawnMultiCooc[i].GetComponent<ForSpawnItems>().isEmpty)
                    {
                        itemNew = GameObjectPool.Spawn(levelController.MultiCooc, levelController.spawnMultiCooc[i].transform.position, levelController.MultiCooc.transform.rotation);
                        itemNew.GetComponent<BoxCollider>().enabled = true;
                    itemNew.tag = "Box";
                    itemNew.GetComponent<ForBox>().sell = levelController.sellMultiCooc;
                        itemNew.GetComponent<ForBox>().point = levelController.spawnMultiCooc[i].gameObject;
                        levelController.spawnMultiCooc[i].GetComponent<ForSpawnItems>().isEmpty = false;
                        itemNew.SetActive(true);
                        break;
                    }
                }
            }
            else if (name == "toaster_m")
            {
                // Same steps using spawnToster, Toster and sellToster.
                for (int i = 0; i < levelController.spawnToster.Count; i++)
                {
                    if (levelController.spawnToster[i].GetComponent<ForSpawnItems>().isEmpty)
                    {
                        itemNew = GameObjectPool.Spawn(levelController.Toster, levelController.spawnToster[i].transform.position, levelController.Toster.transform.rotation);
                        itemNew.GetComponent<BoxCollider>().enabled = true;
                    itemNew.tag = "Box";
                    itemNew.GetComponent<ForBox>().sell = levelController.sellToster;
                        itemNew.GetComponent<ForBox>().point = levelController.spawnToster[i].gameObject;
                        levelController.spawnToster[i].GetComponent<ForSpawnItems>().isEmpty = false;
                        itemNew.SetActive(true);
                        break;
                    }
                }
            }
            else if (name == "kettle_m")
            {
                for (int i = 0; i < levelController.spawnTeapot.Count; i++)
                {
                    if (levelController.spawnTeapot[i].GetComponent<ForSpawnItems>().isEmpty)
                    {
                        itemNew = GameObjectPool.Spawn(levelController.Teapot, levelController.spawnTeapot[i].transform.position, levelController.Teapot.transform.rotation);
                        itemNew.GetComponent<BoxCollider>().enabled = true;
                    itemNew.tag = "Box";
                    itemNew.GetComponent<ForBox>().sell = levelController.sellTeapot;
                        itemNew.GetComponent<ForBox>().point = levelController.spawnTeapot[i].gameObject;
                        levelController.spawnTeapot[i].GetComponent<ForSpawnItems>().isEmpty = false;
                        itemNew.SetActive(true);
                        break;
                    }
                }
            }
            else if (name == "iron_m")
            {
                for (int i = 0; i < levelController.spawnIron.Count; i++)
                {
                    if (levelController.spawnIron[i].GetComponent<ForSpawnItems>().isEmpty)
                    {
                        itemNew = GameObjectPool.Spawn(levelController.Iron, levelController.spawnIron[i].transform.position, levelController.Iron.transform.rotation);
                        itemNew.GetComponent<BoxCollider>().enabled = true;
                    itemNew.tag = "Box";
                    itemNew.GetComponent<ForBox>().sell = levelController.sellIron;
                        itemNew.GetComponent<ForBox>().point = levelController.spawnIron[i].gameObject;
                        levelController.spawnIron[i].GetComponent<ForSpawnItems>().isEmpty = false;
                        itemNew.SetActive(true);
                        break;
                    }
                }
            }
            else if (name == "speakers_m")
            {
                // Same steps using spawnSub, Sub and sellSub.
                for (int i = 0; i < levelController.spawnSub.Count; i++)
                {
                    if (levelController.spawnSub[i].GetComponent<ForSpawnItems>().isEmpty)
                    {
                        itemNew = GameObjectPool.Spawn(levelController.Sub, levelController.spawnSub[i].transform.position, levelController.Sub.transform.rotation);
                        itemNew.GetComponent<BoxCollider>().enabled = true;
                    itemNew.tag = "Box";
                    itemNew.GetComponent<ForBox>().sell = levelController.sellSub;
                        itemNew.GetComponent<ForBox>().point = levelController.spawnSub[i].gameObject;
                        levelController.spawnSub[i].GetComponent<ForSpawnItems>().isEmpty = false;
                        itemNew.SetActive(true);
                        break;
                    }
                }
            }
            else if (name == "hairdryer_m")
            {
                for (int i = 0; i < levelController.spawnDryer.Count; i++)
                {
                    if (levelController.spawnDryer[i].GetComponent<ForSpawnItems>().isEmpty)
                    {
                        itemNew = GameObjectPool.Spawn(levelController.Dryer, levelController.spawnDryer[i].transform.position, levelController.Dryer.transform.rotation);
                        itemNew.GetComponent<BoxCollider>().enabled = true;
                    itemNew.tag = "Box";
                    itemNew.GetComponent<ForBox>().sell = levelController.sellDryer;
                        itemNew.GetComponent<ForBox>().point = levelController.spawnDryer[i].gameObject;
                        levelController.spawnDryer[i].GetComponent<ForSpawnItems>().isEmpty = false;
                        itemNew.SetActive(true);
                        break;
                    }
                }
            }
            else if (name == "playstation_m")
            {
                for (int i = 0; i < levelController.spawnPS.Count; i++)
                {
                    if (levelController.spawnPS[i].GetComponent<ForSpawnItems>().isEmpty)
                    {
                        itemNew = GameObjectPool.Spawn(levelController.PS, levelController.spawnPS[i].transform.position, levelController.PS.transform.rotation);
                        itemNew.GetComponent<BoxCollider>().enabled = true;
                    itemNew.tag = "Box";
                    itemNew.GetComponent<ForBox>().sell = levelController.sellPS;
                        itemNew.GetComponent<ForBox>().point = levelController.spawnPS[i].gameObject;
                        levelController.spawnPS[i].GetComponent<ForSpawnItems>().isEmpty = false;
                        itemNew.SetActive(true);
                        break;
                    }
                }
            }
            else if (name == "tablet_m")
            {
                for (int i = 0; i < levelController.spawnIpad.Count; i++)
                {
                    if (levelController.spawnIpad[i].GetComponent<ForSpawnItems>().isEmpty)
                    {
                        itemNew = GameObjectPool.Spawn(levelController.Ipad, levelController.spawnIpad[i].transform.position, levelController.Ipad.transform.rotation);
                        itemNew.GetComponent<BoxCollider>().enabled = true;
                    itemNew.tag = "Box";
                    itemNew.GetComponent<ForBox>().sell = levelController.sellIpad;
                        itemNew.GetComponent<ForBox>().point = levelController.spawnIpad[i].gameObject;
                        levelController.spawnIpad[i].GetComponent<ForSpawnItems>().isEmpty = false;
                        itemNew.SetActive(true);
                        break;
                    }
                }
            }
            else if (name == "mixer_m")
            {
                // The last branch, using spawnMixer, Mixer and sellMixer; a name matching none of
                // the branches leaves the scene unchanged.
                for (int i = 0; i < levelController.spawnMixer.Count; i++)
                {
                    if (levelController.spawnMixer[i].GetComponent<ForSpawnItems>().isEmpty)
                    {
                        itemNew = GameObjectPool.Spawn(levelController.Mixer, levelController.spawnMixer[i].transform.position, levelController.Mixer.transform.rotation);
                        itemNew.GetComponent<BoxCollider>().enabled = true;
                    itemNew.tag = "Box";
                    itemNew.GetComponent<ForBox>().sell = levelController.sellMixer;
                        itemNew.GetComponent<ForBox>().point = levelController.spawnMixer[i].gameObject;
                        levelController.spawnMixer[i].GetComponent<ForSpawnItems>().isEmpty = false;
                        itemNew.SetActive(true);
                        break;
                    }
                }
            }
    }
    /// <summary>
    /// First stage of the get-up for obj: after 0.8 s, obj's Sample component is switched off and
    /// WakeUping2 starts. The whole chain takes 0.8 + 0.6 + 0.6 + 1 = 3.0 s from this start to the
    /// final animator reset. Every stage runs on this component, so deactivating this object stops
    /// the chain even if obj stays active.
    /// </summary>
    IEnumerator WakeUping(GameObject obj)
    {
        yield return new WaitForSeconds(0.8f);
        obj.GetComponent<Sample>().enabled = false;
        // Starting a coroutine by string name is what lets StopCoroutine("WakeUping2") stop it,
        // and that form passes a single argument, here obj.
        StartCoroutine("WakeUping2", obj);
    }
    IEnumerator WakeUping2(GameObject obj)
    {
        yield return new WaitForSeconds(0.6f);
        // GetUpFromBack stays true until WakeUping3 clears it 1.6 s later (0.6 + 1).
        obj.GetComponent<Animator>().SetBool("GetUpFromBack", true);
        obj.GetComponent<Animator>().SetBool("isSlip", false);
        StartCoroutine("WakeUping3", obj);
    }
    IEnumerator WakeUping3(GameObject obj)
    {
        yield return new WaitForSeconds(0.6f);
        
        // Sample is turned back on 0.6 s after the animator change, and the remaining cleanup
        // waits one more second.
        obj.GetComponent<Sample>().enabled = true;
        yield return new WaitForSeconds(1);
        // This runs only when obj was flagged isBloodTrackBody. The first child under
        // forBloodTrack, if any, is unparented and keeps its world position, then isBloodTrackBody
        // and isWater are both cleared.
        if (obj.GetComponent<PlayerController>().isBloodTrackBody)
        {
            // The childCount check stops GetChild(0) from throwing when nothing is attached.
            if (obj.GetComponent<PlayerController>().forBloodTrack.transform.childCount>0)
            {
                obj.GetComponent<PlayerController>().forBloodTrack.transform.GetChild(0).transform.parent = null;
            }
            obj.GetComponent<PlayerController>().isBloodTrackBody = false;
            obj.GetComponent<PlayerController>().isWater = false;
        }
        obj.GetComponent<Animator>().SetBool("GetUpFromBack", false);
        // Input is given back last, after the animator flag is cleared, by letting the joystick
        // graphic receive raycasts again.
        obj.GetComponent<PlayerController>().joystick.raycastTarget = true;
    }
    /// <summary>
    /// Sets this object's tag back to "Player" 5 s after starting. Each call runs its own timer, so
    /// overlapping calls each reset the tag.
    /// </summary>
    IEnumerator SetOldTag()
    {
        yield return new WaitForSeconds(5);
        transform.tag = "Player";
    }
    /// <summary>
    /// hero is a child two levels below a root that carries PlayerController, Animator, Rigidbody,
    /// BoxCollider and NavMeshAgent. Every access goes through hero.transform.parent.parent, so
    /// hero needs both a parent and a grandparent. The changes start 2 s after this coroutine
    /// begins.
    /// </summary>
    IEnumerator WakeUpHero(GameObject hero)
    {
        yield return new WaitForSeconds(2);
        hero.transform.GetComponent<CapsuleCollider>().enabled = true;
        hero.transform.parent.parent.GetComponent<BoxCollider>().isTrigger = true;
        // The root's Rigidbody becomes kinematic without gravity before the NavMeshAgent is
        // enabled, so forces and gravity no longer move the root once the agent takes over.
        hero.transform.parent.parent.GetComponent<Rigidbody>().isKinematic = true;
        hero.transform.parent.parent.GetComponent<Rigidbody>().useGravity = false;
        hero.transform.parent.parent.GetComponent<Animator>().SetBool("GetUpFromBack", true);
        hero.transform.parent.parent.GetComponent<NavMeshAgent>().enabled = true;
        // Shooting is enabled on the root's children by index, from 0 to weapons.Count - 1. With 3
        // weapons, children 0, 1 and 2 are enabled whatever the list holds, so each of those first
        // children must carry a Shooting component.
        for (int i = 0; i < hero.transform.parent.parent.GetComponent<PlayerController>().weapons.Count; i++)
        {
            hero.transform.parent.parent.transform.GetChild(i).GetComponent<Shooting>().enabled = true;
        }
        
        StartCoroutine("WakeUpHero2", hero);
    }
    /// <summary>
    /// 0.5 s after the first stage, the get-up flag is cleared and the joystick takes raycasts
    /// again, about 2.5 s after WakeUpHero started.
    /// </summary>
    IEnumerator WakeUpHero2(GameObject hero)
    {
        yield return new WaitForSeconds(0.5f);
        hero.transform.parent.parent.GetComponent<Animator>().SetBool("GetUpFromBack", false);
        hero.transform.parent.parent.GetComponent<PlayerController>().joystick.raycastTarget = true;
        StartCoroutine("WakeUpHero3", hero);
    }
    IEnumerator WakeUpHero3(GameObject hero)
    {
        // WaitForSeconds(0) still suspends the coroutine, so Sample and isExploid change on a
        // later frame than the joystick does.
        yield return new WaitForSeconds(0f);
        hero.transform.parent.parent.GetComponent<Sample>().enabled = true;
        hero.transform.parent.parent.GetComponent<PlayerController>().isExploid = false;
    }
    
}
