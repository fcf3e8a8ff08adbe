/*
 * Decides, on each physics step a person spends inside this cart's trigger, whether that person
 * should head for the cart itself or for whoever holds it. It reads the cart's contents and
 * importance from the ForCartMass on the same object, cached in Awake. After filtering the
 * collider and the person's state, the choice branches on three things. The first is whether count
 * has reached countToDo. The second is whether the cart lies free, sits under a Player-tagged root
 * or sits under an Untagged root. The third is whether it holds items. Most branches end by
 * raising count to 100 and calling detectCart or setTarget.
 */
using UnityEngine;

public class ForDetect : MonoBehaviour
{
    /// <summary>
    /// Cached once in Awake, which runs before any trigger callback, so each stay skips a
    /// GetComponent lookup.
    /// </summary>
    private ForCartMass cartMass;

    void Awake()
    {
        cartMass = GetComponent<ForCartMass>();
    }

    /// <summary>
    /// Only Untagged colliders that carry a BasePersonController and are not burning get through,
    /// so a person on fire ignores carts.
    /// </summary>
    public void OnTriggerStay(Collider other)
    {
        // Colliders whose names start with these prefixes are skipped; a name shorter than a
        // prefix simply does not match it.
        if(other.CompareTag("Untagged") && 
            !other.name.StartsWith("Wild") && !other.name.StartsWith("ATM") && 
            !other.name.StartsWith("Eme") && !other.name.StartsWith("Bomb") &&
            !other.name.StartsWith("Boss") && !other.name.StartsWith("Sec") &&
            other.GetComponent<BasePersonController>() && 
            !other.GetComponent<BasePersonController>().isFire)
        {
            BasePersonController personController = other.GetComponent<BasePersonController>();

            // A person who already has a cart is never redirected.
            if (personController.cart == null)
            {
                // A person keeps a target that is already a Cart or an Untagged object; only one
                // with no target, or another kind of target, is considered.
                if (personController.target == null || 
                    (personController.target != null && !personController.target.CompareTag("Cart") && !personController.target.CompareTag("Untagged")))
                {
                    // People who are exploding, shooting or out of life are left alone.
                    if (!personController.isExploid && !personController.isWeaponShoot && personController.life > 0)
                    {
                        // For example, count 5 with countToDo 5 takes this branch, while count 3
                        // takes the else branch below.
                        if (personController.count >= personController.countToDo)
                        {
                            // A free cart lying in the scene is reported through detectCart here,
                            // not setTarget.
                            if (transform.parent == null)
                            {
                                // An empty free cart draws only people with pointTrueCartNotImp,
                                // and one with items draws everyone who got this far. isImportant
                                // is not checked, so an empty important cart is skipped when that
                                // flag is off.
                                if (cartMass.getUpedItems.Count == 0 && personController.pointTrueCartNotImp == true)
                                {
                                    personController.detectCart(gameObject);
                                }
                                else if (cartMass.getUpedItems.Count > 0)
                                {
                                    personController.detectCart(gameObject);
                                }
                            }
                            else if (transform.parent != null && transform.parent.parent.CompareTag("Player"))
                            {
                                // The cart hangs under a Player-tagged root, and its grandparent
                                // is taken as the holder to chase. On easy difficulty only a cart
                                // with items draws people; otherwise an empty one also needs
                                // pointsTrueCartNotImpGG.
                                if (PlayerPrefs.GetString("Difficulty_str") == "easy")
                                {
                                    if (cartMass.getUpedItems.Count > 0)
                                    {
                                        // Setting count to 100 keeps this person in the count >=
                                        // countToDo branch on later stays whenever countToDo is
                                        // 100 or less.
                                        personController.count = 100;
                                        personController.setTarget(transform.parent.parent.gameObject);
                                    }
                                }
                                else if (cartMass.getUpedItems.Count == 0 && personController.pointsTrueCartNotImpGG == true)
                                {
                                    personController.count = 100;
                                    personController.setTarget(transform.parent.parent.gameObject);
                                }
                                else if (cartMass.getUpedItems.Count > 0)
                                {
                                    personController.count = 100;
                                    personController.setTarget(transform.parent.parent.gameObject);
                                }
                            }
                            else if (transform.parent != null && transform.parent.parent.CompareTag("Untagged"))
                            {
                                // Under an Untagged root the holder is chased; unlike the free
                                // case, an important empty cart also qualifies here, and count is
                                // left as it is.
                                if (cartMass.getUpedItems.Count == 0 && personController.pointTrueCartNotImp == true)
                                {
                                    personController.setTarget(transform.parent.parent.gameObject);
                                }
                                else if (cartMass.getUpedItems.Count > 0)
                                {
                                    personController.setTarget(transform.parent.parent.gameObject);
                                }
                                else if (cartMass.isImportant)
                                {
                                    personController.setTarget(transform.parent.parent.gameObject);
                                }                                
                            }
                        }
                        else if(personController.count <= personController.countToDo)
                        {
                            // Below the threshold the branch depends on the cart's kind (empty and
                            // unimportant, unimportant with items, or important), each checked
                            // against its own person flag.
                            if (!cartMass.isImportant && cartMass.getUpedItems.Count == 0)
                            {
                                // A free cart is chased directly through setTarget rather than
                                // detectCart.
                                if (transform.parent == null && personController.pointFalseCartNotImp == true)
                                {
                                    personController.count = 100;
                                    personController.setTarget(gameObject);
                                }
                                else if (transform.parent != null)
                                {
                                    // A held cart sends the person after its holder and clears
                                    // intoCasses.
                                    if (transform.parent.parent.CompareTag("Untagged") && personController.pointFalseCartNotImp == true)
                                    {
                                        personController.count = 100;
                                        personController.intoCasses = false;
                                        personController.setTarget(transform.parent.parent.gameObject);
                                    }
                                    else if (transform.parent.parent.CompareTag("Player") && personController.pointFalseCartNotImpGG == true)
                                    {
                                        // On easy the holder is targeted only if the cart has
                                        // items; any other Difficulty_str value, including the
                                        // empty string returned for a missing key, targets it at
                                        // once.
                                        if (PlayerPrefs.GetString("Difficulty_str") == "easy")
                                        {
                                            if (cartMass.getUpedItems.Count > 0)
                                            {
                                                personController.count = 100;
                                                personController.intoCasses = false;
                                                personController.setTarget(transform.parent.parent.gameObject);
                                            }
                                        }
                                        else
                                        {
                                            personController.count = 100;
                                            personController.intoCasses = false;
                                            personController.setTarget(transform.parent.parent.gameObject);
                                        }
                                    }
                                }
                            }
                            else if (!cartMass.isImportant && cartMass.getUpedItems.Count > 0)
                            {
                                // Unimportant carts with items use the 05 flags:
                                // pointFalseCartImp05 for free or Untagged-held carts, and
                                // pointFalseCartNotImpGG05 for a Player-held one.
                                if (transform.parent == null && personController.pointFalseCartImp05 == true)
                                {
                                    personController.count = 100;
                                    personController.setTarget(gameObject);
                                }
                                else if (transform.parent != null)
                                {
                                    if (transform.parent.parent.CompareTag("Untagged") && personController.pointFalseCartImp05 == true)
                                    {
                                        personController.count = 100;
                                        personController.intoCasses = false;
                                        personController.setTarget(transform.parent.parent.gameObject);
                                    }
                                    else if (transform.parent.parent.CompareTag("Player") && personController.pointFalseCartNotImpGG05 == true)
                                    {
                                        if (PlayerPrefs.GetString("Difficulty_str") == "easy")
                                        {
                                            if (cartMass.getUpedItems.Count > 0)
                                            {
                                                personController.count = 100;
                                                personController.intoCasses = false;
                                                personController.setTarget(transform.parent.parent.gameObject);
                                            }
                                        }
                                        else
                                        {
                                            personController.count = 100;
                                            personController.intoCasses = false;
                                            personController.setTarget(transform.parent.parent.gameObject);
                                        }
                                    }
                                }
                            }
                            else if (cartMass.isImportant)
                            {
                                // Important carts leave count untouched, so the person stays below
                                // countToDo and comes back to this branch on later stays.
                                if (transform.parent == null && personController.pointFalseCartImp == true)
                                {
                                    personController.setTarget(gameObject);
                                }
                                else if (transform.parent != null)
                                {
                                    // An Untagged holder is checked against pointFalseCartImp,
                                    // while a Player holder is checked against
                                    // pointFalseCartImpGG.
                                    if (transform.parent.parent.CompareTag("Untagged") && personController.pointFalseCartImp == true)
                                    {
                                        personController.intoCasses = false;
                                        personController.setTarget(transform.parent.parent.gameObject);
                                    }
                                    else if (transform.parent.parent.CompareTag("Player") && personController.pointFalseCartImpGG == true)
                                    {
                                        // On easy a Player-held important cart draws people only
                                        // when it holds items.
                                        if(PlayerPrefs.GetString("Difficulty_str") == "easy")
                                        {
                                            if(cartMass.getUpedItems.Count > 0)
                                            {
                                                personController.intoCasses = false;
                                                personController.setTarget(transform.parent.parent.gameObject);
                                            }
                                        }
                                        else
                                        {
                                            personController.intoCasses = false;
                                            personController.setTarget(transform.parent.parent.gameObject);
                                        }
                                    }
                                }
                            } 
                        }                                              
                    }
                }
            }
        }
    }
}
