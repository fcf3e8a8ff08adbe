/*
 * Cycles the weapon shown in each of two main-menu weapon slots forward or backward through the
 * parallel lists allWeapons, allWeaponsBad and allBullets, which share one index per weapon. The
 * four public handlers find the slot's current index by sprite name and call a shared step helper,
 * passing the PlayerPrefs keys of the weapon at the target index and of the one beyond it. The
 * helper shows the normal sprite when the target key holds anything but "no" or empty, and
 * otherwise the sprite from allWeaponsBad. If the step lands on the sprite the other slot already
 * shows, it moves one index further so the two slots differ. Each step writes the chosen weapon
 * and bullet sprite names to slot-specific keys, and the handler then copies the sprite name to a
 * "...BuyingWeapon" key, but only when the sprite comes from allWeapons.
 */
#region Using

using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

using UnityEngine.SceneManagement;

using Facebook.Unity;

#endregion


public partial class ForMainMenu : MonoBehaviour, IRewardedVideoAdListener
{
	/// <summary>
	/// Steps the given slot from index i to i+1. nameWeapon is the key for index i+1 and nextWeapon
	/// is the key for index i+2. For example, i=0 with "Revolver" shows allWeaponsBad[1] if that
	/// key is "no" or unset, and allWeapons[1] otherwise.
	/// </summary>
	void ChangeFirstWeaponsPlusMetod(int i, string nameWeapon, GameObject weapon, string whichWeapon, string whichWeaponBullets, string countBullets, string nextWeapon)
	{
		if (PlayerPrefs.GetString(nameWeapon) == "no" || PlayerPrefs.GetString(nameWeapon) == string.Empty)
		{
			// Child 0 of the slot holds the bullet-count Text and child 1 holds the bullet Image,
			// so every slot object needs at least two children.
			weapon.GetComponent<Image>().sprite = allWeaponsBad[i + 1];
			weapon.transform.GetChild(1).GetComponent<Image>().sprite = allBullets[i + 1];
			// The count is read from an int pref keyed by the bullet sprite's name, so a missing
			// key shows 0.
			weapon.transform.GetChild(0).GetComponentInChildren<Text>().text = PlayerPrefs.GetInt(allBullets[i + 1].name).ToString();

			// Stores the sprite names, not indices, under the slot's keys. The handlers later
			// recover the index by matching names.
			PlayerPrefs.SetString(whichWeapon, allWeaponsBad[i + 1].name);
			PlayerPrefs.SetString(whichWeaponBullets, allBullets[i + 1].name);
			// Runs after the slot is updated, so it compares the new sprite with the other slot's
			// sprite. It triggers only when both sprite names are identical.
			if (weaponOne.GetComponent<Image>().sprite.name == weaponTwo.GetComponent<Image>().sprite.name)
			{
				int nextIndex;
				// Wraps forward. For example, i=10 gives i+2=12, which becomes 0 when the lists
				// hold 12 entries, and i=-1 gives 1.
				if (i + 2 >= allWeaponsBad.Count)
				{
					nextIndex = 0;
				}
				else
				{
					nextIndex = i + 2;
				}

				// The skipped-to index is checked against the caller's nextWeapon key rather than
				// nameWeapon, because it is a different weapon.
				if (PlayerPrefs.GetString(nextWeapon) == "no" || PlayerPrefs.GetString(nextWeapon) == string.Empty)
				{
					weapon.GetComponent<Image>().sprite = allWeaponsBad[nextIndex];
					weapon.transform.GetChild(1).GetComponent<Image>().sprite = allBullets[nextIndex];
					weapon.transform.GetChild(0).GetComponentInChildren<Text>().text = PlayerPrefs.GetInt(allBullets[nextIndex].name).ToString();

					PlayerPrefs.SetString(whichWeapon, allWeaponsBad[nextIndex].name);
					PlayerPrefs.SetString(whichWeaponBullets, allBullets[nextIndex].name);
				}
				else
				{
					weapon.GetComponent<Image>().sprite = allWeapons[nextIndex];
					weapon.transform.GetChild(1).GetComponent<Image>().sprite = allBullets[nextIndex];
					weapon.transform.GetChild(0).GetComponentInChildren<Text>().text = PlayerPrefs.GetInt(allBullets[nextIndex].name).ToString();

					PlayerPrefs.SetString(whichWeapon, allWeapons[nextIndex].name);
					PlayerPrefs.SetString(whichWeaponBullets, allBullets[nextIndex].name);
				}
			}
		}
		else
		{
			// The same step as above, but the target key marks the weapon as available, so the
			// normal sprite is shown.
			weapon.GetComponent<Image>().sprite = allWeapons[i + 1];
			weapon.transform.GetChild(1).GetComponent<Image>().sprite = allBullets[i + 1];
			weapon.transform.GetChild(0).GetComponentInChildren<Text>().text = PlayerPrefs.GetInt(allBullets[i + 1].name).ToString();

			PlayerPrefs.SetString(whichWeapon, allWeapons[i + 1].name);
			PlayerPrefs.SetString(whichWeaponBullets, allBullets[i + 1].name);


			if (weaponOne.GetComponent<Image>().sprite.name == weaponTwo.GetComponent<Image>().sprite.name)
			{
				int nextIndex;
				// The bound here uses allWeapons.Count, while the branch above uses
				// allWeaponsBad.Count. The wrap to 0 is the same whenever the lists match in
				// length.
				if (i + 2 >= allWeapons.Count)
				{
					nextIndex = 0;
				}
				else
				{
					nextIndex = i + 2;
				}

				// Even when the first target is normal, the skipped-to weapon gets its own check
				// and can still show the alternate sprite.
				if (PlayerPrefs.GetString(nextWeapon) == "no" || PlayerPrefs.GetString(nextWeapon) == string.Empty)
				{
					weapon.GetComponent<Image>().sprite = allWeaponsBad[nextIndex];
					weapon.transform.GetChild(1).GetComponent<Image>().sprite = allBullets[nextIndex];
					weapon.transform.GetChild(0).GetComponentInChildren<Text>().text = PlayerPrefs.GetInt(allBullets[nextIndex].name).ToString();

					PlayerPrefs.SetString(whichWeapon, allWeaponsBad[nextIndex].name);
					PlayerPrefs.SetString(whichWeaponBullets, allBullets[nextIndex].name);
				}
				else
				{
					weapon.GetComponent<Image>().sprite = allWeapons[nextIndex];
					weapon.transform.GetChild(1).GetComponent<Image>().sprite = allBullets[nextIndex];
					weapon.transform.GetChild(0).GetComponentInChildren<Text>().text = PlayerPrefs.GetInt(allBullets[nextIndex].name).ToString();

					PlayerPrefs.SetString(whichWeapon, allWeapons[nextIndex].name);
					PlayerPrefs.SetString(whichWeaponBullets, allBullets[nextIndex].name);
				}
			}
		}

		// Compares the final sprite against these two literal names. For them, sibling 1 under the
		// slot's parent is shown and sibling 0 hidden; for any other sprite this is reversed, so
		// switching away from them restores sibling 0.
		if (weapon.GetComponent<Image>().sprite.name == "Gold_Ak-47_1" || (weapon.GetComponent<Image>().sprite.name == "Gold_Ak-47_1_black"))
		{
			weapon.transform.parent.GetChild(1).gameObject.SetActive(true);
			weapon.transform.parent.GetChild(0).gameObject.SetActive(false);
		}
		else
		{
			weapon.transform.parent.GetChild(1).gameObject.SetActive(false);
			weapon.transform.parent.GetChild(0).gameObject.SetActive(true);
		}

		// Writes the pending prefs to storage so the selection persists even if the app exits
		// without a normal shutdown.
		PlayerPrefs.Save();
		
	}

	/// <summary>
	/// Mirror of the plus helper. It shows index i-1 keyed by nameWeapon and, on a clash with the
	/// other slot, index i-2 keyed by prevWeapon. For example, i=12, passed from the index-0 case,
	/// shows index 11.
	/// </summary>
	void ChangeFirstWeaponsMinusMetod(int i, string nameWeapon, GameObject weapon, string whichWeapon, string whichWeaponBullets, string countBullets, string prevWeapon)
	{
		if (PlayerPrefs.GetString(nameWeapon) == "no" || PlayerPrefs.GetString(nameWeapon) == string.Empty)
		{
			weapon.GetComponent<Image>().sprite = allWeaponsBad[i - 1];
			weapon.transform.GetChild(1).GetComponent<Image>().sprite = allBullets[i - 1];
			weapon.transform.GetChild(0).GetComponentInChildren<Text>().text = PlayerPrefs.GetInt(allBullets[i - 1].name).ToString();

			PlayerPrefs.SetString(whichWeapon, allWeaponsBad[i - 1].name);
			PlayerPrefs.SetString(whichWeaponBullets, allBullets[i - 1].name);

			if (weaponOne.GetComponent<Image>().sprite.name == weaponTwo.GetComponent<Image>().sprite.name)
			{
				int nextIndex;
				// Wraps backward. For example, i=1 gives -1, which becomes the last index, while
				// i=12 gives 10 with no wrap.
				if (i - 2 < 0)
				{
					nextIndex = allWeaponsBad.Count - 1;
				}
				else
				{
					nextIndex = i - 2;
				}

				// prevWeapon describes the weapon two steps back, the one reached after skipping
				// the other slot's weapon.
				if (PlayerPrefs.GetString(prevWeapon) == "no" || PlayerPrefs.GetString(prevWeapon) == string.Empty)
				{
					weapon.GetComponent<Image>().sprite = allWeaponsBad[nextIndex];
					weapon.transform.GetChild(1).GetComponent<Image>().sprite = allBullets[nextIndex];
					weapon.transform.GetChild(0).GetComponentInChildren<Text>().text = PlayerPrefs.GetInt(allBullets[nextIndex].name).ToString();

					PlayerPrefs.SetString(whichWeapon, allWeaponsBad[nextIndex].name);
					PlayerPrefs.SetString(whichWeaponBullets, allBullets[nextIndex].name);
				}
				else
				{
					weapon.GetComponent<Image>().sprite = allWeapons[nextIndex];
					weapon.transform.GetChild(1).GetComponent<Image>().sprite = allBullets[nextIndex];
					weapon.transform.GetChild(0).GetComponentInChildren<Text>().text = PlayerPrefs.GetInt(allBullets[nextIndex].name).ToString();


					PlayerPrefs.SetString(whichWeapon, allWeapons[nextIndex].name);
					PlayerPrefs.SetString(whichWeaponBullets, allBullets[nextIndex].name);
				}
			}
		}
		else
		{
			weapon.GetComponent<Image>().sprite = allWeapons[i - 1];
			weapon.transform.GetChild(1).GetComponent<Image>().sprite = allBullets[i - 1];
			weapon.transform.GetChild(0).GetComponentInChildren<Text>().text = PlayerPrefs.GetInt(allBullets[i - 1].name).ToString();

			PlayerPrefs.SetString(whichWeapon, allWeapons[i - 1].name);
			PlayerPrefs.SetString(whichWeaponBullets, allBullets[i - 1].name);
			if (weaponOne.GetComponent<Image>().sprite.name == weaponTwo.GetComponent<Image>().sprite.name)
			{
				int nextIndex;
				// Same backward wrap as above, bounded by allWeapons.Count in this branch.
				if (i - 2 < 0)
				{
					nextIndex = allWeapons.Count - 1;
				}
				else
				{
					nextIndex = i - 2;
				}

				if (PlayerPrefs.GetString(prevWeapon) == "no" || PlayerPrefs.GetString(prevWeapon) == string.Empty)
				{
					weapon.GetComponent<Image>().sprite = allWeaponsBad[nextIndex];
					weapon.transform.GetChild(1).GetComponent<Image>().sprite = allBullets[nextIndex];
					weapon.transform.GetChild(0).GetComponentInChildren<Text>().text =	PlayerPrefs.GetInt(allBullets[nextIndex].name).ToString();

					PlayerPrefs.SetString(whichWeapon, allWeaponsBad[nextIndex].name);
					PlayerPrefs.SetString(whichWeaponBullets, allBullets[nextIndex].name);
				}
				else
				{
					weapon.GetComponent<Image>().sprite = allWeapons[nextIndex];
					weapon.transform.GetChild(1).GetComponent<Image>().sprite = allBullets[nextIndex];
					weapon.transform.GetChild(0).GetComponentInChildren<Text>().text = PlayerPrefs.GetInt(allBullets[nextIndex].name).ToString();

					PlayerPrefs.SetString(whichWeapon, allWeapons[nextIndex].name);
					PlayerPrefs.SetString(whichWeaponBullets, allBullets[nextIndex].name);
				}
			}
		}

		// Same sibling toggle as in the plus helper, applied after the backward step.
		if (weapon.GetComponent<Image>().sprite.name == "Gold_Ak-47_1" || (weapon.GetComponent<Image>().sprite.name == "Gold_Ak-47_1_black"))
		{
			weapon.transform.parent.GetChild(1).gameObject.SetActive(true);
			weapon.transform.parent.GetChild(0).gameObject.SetActive(false);
		}
		else
		{
			weapon.transform.parent.GetChild(1).gameObject.SetActive(false);
			weapon.transform.parent.GetChild(0).gameObject.SetActive(true);
		}

		// Persists the keys written during the step.
		PlayerPrefs.Save();
		
	}


	/// <summary>
	/// Handler for stepping the first slot forward, driven by weaponOne and the "first..." keys.
	/// </summary>
	public void ChangeFirstWeaponsPlus()
	{
		// Cycling is skipped while "firstWeapon" is unset, but the recording loop below still
		// runs.
		if (PlayerPrefs.GetString("firstWeapon") != string.Empty)
		{
			for (int i = 0; i < allWeapons.Count; i++)
			{
				// The current index matches either the normal or the alternate sprite.
				// allWeaponsBad is indexed up to allWeapons.Count, so it must be at least as long.
				if (weaponOne.GetComponent<Image>().sprite.name == allWeapons[i].name || weaponOne.GetComponent<Image>().sprite.name == allWeaponsBad[i].name)
				{
					// Each branch passes the keys for indices i+1 and i+2, so the chain of names
					// must stay in list order.
					if (i == 0)
					{
						ChangeFirstWeaponsPlusMetod(i, "Revolver", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Desert");
					}
					else if (i == 1)
					{
						ChangeFirstWeaponsPlusMetod(i, "Desert", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Double");
					}
					else if (i == 2)
					{
						ChangeFirstWeaponsPlusMetod(i, "Double", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Riffle");
					}
					else if (i == 3)
					{
						ChangeFirstWeaponsPlusMetod(i, "Riffle", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Uzi");
					}
					else if (i == 4)
					{
						ChangeFirstWeaponsPlusMetod(i, "Uzi", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Thompson");
					}
					else if (i == 5)
					{
						ChangeFirstWeaponsPlusMetod(i, "Thompson", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "M16");
					}
					else if (i == 6)
					{
						ChangeFirstWeaponsPlusMetod(i, "M16", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Autogun");
					}
					else if (i == 7)
					{
						ChangeFirstWeaponsPlusMetod(i, "Autogun", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Machinegun");
					}
					else if (i == 8)
					{
						ChangeFirstWeaponsPlusMetod(i, "Machinegun", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Launcher");
					}
					else if (i == 9)
					{
						ChangeFirstWeaponsPlusMetod(i, "Launcher", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Gold_AK");
					}
					else if (i == 10)
					{
						ChangeFirstWeaponsPlusMetod(i, "Gold_AK", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Two");
					}
					else if (i == 11)
					{
						// The last index passes -1, so the helper's i+1 and i+2 become 0 and 1.
						// This wraps the end of the list to its start.
						ChangeFirstWeaponsPlusMetod(-1, "Two", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Revolver");
					}

					// Stops after one step. Without it, the loop would reach index i+1 next, match
					// the sprite just shown, and step again on the same press.
					break;
				}
			}

		}

		// Records the sprite only when it belongs to allWeapons. An alternate sprite leaves
		// "firstBuyingWeapon" holding its previous value.
		for (int i = 0; i < allWeapons.Count; i++)
		{
			if (weaponOne.GetComponent<Image>().sprite.name == allWeapons[i].name)
			{
				PlayerPrefs.SetString("firstBuyingWeapon", weaponOne.GetComponent<Image>().sprite.name);
				PlayerPrefs.Save();
				break;
			}
		}



	}
	

	/// <summary>
	/// Handler for stepping the first slot backward, using the minus helper with the same slot and
	/// keys.
	/// </summary>
	public void ChangeFirstWeaponsMinus()
	{
		if (PlayerPrefs.GetString("firstWeapon") != string.Empty)
		{
			for (int i = 0; i < allWeapons.Count; i++)
			{
				if (weaponOne.GetComponent<Image>().sprite.name == allWeapons[i].name || weaponOne.GetComponent<Image>().sprite.name == allWeaponsBad[i].name)
				{
					if (i == 0)
					{
						// Index 0 passes 12, so the helper's i-1 and i-2 target 11 and 10,
						// wrapping backward past the start.
						ChangeFirstWeaponsMinusMetod(12, "Gold_AK", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Launcher");
					}if (i == 1)
					{
						// Passes "Two" for index 0 and "Gold_AK" for the last index, which the
						// helper reaches when i-2 wraps below zero.
						ChangeFirstWeaponsMinusMetod(i, "Two", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Gold_AK");
					}
					else if (i == 2)
					{
						ChangeFirstWeaponsMinusMetod(i, "Revolver", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Two");
					}
					else if (i == 3)
					{
						ChangeFirstWeaponsMinusMetod(i, "Desert", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Revolver");
					}
					else if (i == 4)
					{
						ChangeFirstWeaponsMinusMetod(i, "Double", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Desert");
					}
					else if (i == 5)
					{
						ChangeFirstWeaponsMinusMetod(i, "Riffle", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Double");
					}
					else if (i == 6)
					{
						ChangeFirstWeaponsMinusMetod(i, "Uzi", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Riffle");
					}
					else if (i == 7)
					{
						ChangeFirstWeaponsMinusMetod(i, "Thompson", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Uzi");
					}
					else if (i == 8)
					{
						ChangeFirstWeaponsMinusMetod(i, "M16", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Thompson");
					}
					else if (i == 9)
					{
						ChangeFirstWeaponsMinusMetod(i, "Autogun", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "M16");
					}
					else if (i == 10)
					{
						ChangeFirstWeaponsMinusMetod(i, "Machinegun", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Autogun");
					}
					else if (i == 11)
					{
						ChangeFirstWeaponsMinusMetod(i, "Launcher", weaponOne, "firstWeapon", "firstWeaponBullets", "firstWeaponBulletsCount", "Machinegun");
					}

					// Stops after one step. After a wrap from 0 to 11, the loop would otherwise
					// match at index 11 and step again.
					break;
				}
			}
		}

		// Same recording rule as the forward handler: only normal sprites update
		// "firstBuyingWeapon".
		for (int i = 0; i < allWeapons.Count; i++)
		{
			if (weaponOne.GetComponent<Image>().sprite.name == allWeapons[i].name)
			{
				PlayerPrefs.SetString("firstBuyingWeapon", weaponOne.GetComponent<Image>().sprite.name);
				PlayerPrefs.Save();
				break;
			}
		}



	}

	/// <summary>
	/// Forward handler for the second slot. It reuses the same helper with weaponTwo and the
	/// "second..." keys, so the clash check works from this side too.
	/// </summary>
	public void ChangeSeconsWeaponsPlus()
	{
        // As with the first slot, an unset "secondWeapon" skips cycling but not the recording
        // below.
        if (PlayerPrefs.GetString("secondWeapon") != string.Empty)
        {
            for (int i = 0; i < allWeapons.Count; i++)
            {
                if (weaponTwo.GetComponent<Image>().sprite.name == allWeapons[i].name || weaponTwo.GetComponent<Image>().sprite.name == allWeaponsBad[i].name)
                {
                    if (i == 0)
                    {
                        ChangeFirstWeaponsPlusMetod(i, "Revolver", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Desert");
                    }
                    else if (i == 1)
                    {
                        ChangeFirstWeaponsPlusMetod(i, "Desert", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Double");
                    }
                    else if (i == 2)
                    {
                        ChangeFirstWeaponsPlusMetod(i, "Double", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Riffle");
                    }
                    else if (i == 3)
                    {
                        ChangeFirstWeaponsPlusMetod(i, "Riffle", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Uzi");
                    }
                    else if (i == 4)
                    {
                        ChangeFirstWeaponsPlusMetod(i, "Uzi", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Thompson");
                    }
                    else if (i == 5)
                    {
                        ChangeFirstWeaponsPlusMetod(i, "Thompson", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "M16");
                    }
                    else if (i == 6)
                    {
                        ChangeFirstWeaponsPlusMetod(i, "M16", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Autogun");
                    }
                    else if (i == 7)
                    {
                        ChangeFirstWeaponsPlusMetod(i, "Autogun", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Machinegun");
                    }
                    else if (i == 8)
                    {
                        ChangeFirstWeaponsPlusMetod(i, "Machinegun", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Launcher");
                    }
                    else if (i == 9)
                    {
                        ChangeFirstWeaponsPlusMetod(i, "Launcher", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Gold_AK");
                    }
                    else if (i == 10)
                    {
                        ChangeFirstWeaponsPlusMetod(i, "Gold_AK", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Two");
                    }
                    else if (i == 11)
                    {
                        // Same -1 wrap as the first slot, sending the last index to 0.
                        ChangeFirstWeaponsPlusMetod(-1, "Two", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Revolver");
                    }
                    // One step per press; otherwise the newly shown index i+1 would match again.
                    break;
                }
            }
        }
        
        // Updates "secondBuyingWeapon" only when the shown sprite comes from allWeapons.
        for (int i = 0; i < allWeapons.Count; i++)
		{
			if (weaponTwo.GetComponent<Image>().sprite.name == allWeapons[i].name)
			{
				PlayerPrefs.SetString("secondBuyingWeapon", weaponTwo.GetComponent<Image>().sprite.name);
				PlayerPrefs.Save();
				break;
			}
		}
	}

	/// <summary>
	/// Backward handler for the second slot, mirroring the first slot's backward handler key for
	/// key.
	/// </summary>
	public void ChangeSecondWeaponsMinus()
	{
		if (PlayerPrefs.GetString("secondWeapon") != string.Empty)
		{
			for (int i = 0; i < allWeapons.Count; i++)
			{
				if (weaponTwo.GetComponent<Image>().sprite.name == allWeapons[i].name || weaponTwo.GetComponent<Image>().sprite.name == allWeaponsBad[i].name)
				{
					if (i == 0)
					{
						// Passes 12 so the helper lands on index 11, with index 10 as the fallback
						// on a clash.
						ChangeFirstWeaponsMinusMetod(12, "Gold_AK", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Launcher");
					}
					else if (i == 1)
					{
						ChangeFirstWeaponsMinusMetod(i, "Two", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Gold_AK");
					}
					else if (i == 2)
					{
						ChangeFirstWeaponsMinusMetod(i, "Revolver", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Two");
					}
					else if (i == 3)
					{
						ChangeFirstWeaponsMinusMetod(i, "Desert", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Revolver");
					}
					else if (i == 4)
					{
						ChangeFirstWeaponsMinusMetod(i, "Double", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Desert");
					}
					else if (i == 5)
					{
						ChangeFirstWeaponsMinusMetod(i, "Riffle", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Double");
					}
					else if (i == 6)
					{
						ChangeFirstWeaponsMinusMetod(i, "Uzi", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Riffle");
					}
					else if (i == 7)
					{
						ChangeFirstWeaponsMinusMetod(i, "Thompson", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Uzi");
					}
					else if (i == 8)
					{
						ChangeFirstWeaponsMinusMetod(i, "M16", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Thompson");
					}
					else if (i == 9)
					{
						ChangeFirstWeaponsMinusMetod(i, "Autogun", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "M16");
					}
					else if (i == 10)
					{
						ChangeFirstWeaponsMinusMetod(i, "Machinegun", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Autogun");
					}
					else if (i == 11)
					{
						ChangeFirstWeaponsMinusMetod(i, "Launcher", weaponTwo, "secondWeapon", "secondWeaponBullets", "secondWeaponBulletsCount", "Machinegun");
					}
					// Ends the search so a wrap to index 11 is not matched and stepped again.
					break;
				}
			}
		}

		// Records normal sprites only, leaving the previous "secondBuyingWeapon" in place for
		// alternate ones.
		for (int i = 0; i < allWeapons.Count; i++)
		{
			if (weaponTwo.GetComponent<Image>().sprite.name == allWeapons[i].name)
			{
				PlayerPrefs.SetString("secondBuyingWeapon", weaponTwo.GetComponent<Image>().sprite.name);
				PlayerPrefs.Save();
				break;
			}
		}
	}


}
