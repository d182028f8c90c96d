/*
 * Keeps a per-chicken owned flag list and can sell a chicken for Silver. UnlockCharacter charges
 * the price and appends the chicken's charID to Player.OwnedSkins. isOwnedCharacter, run every
 * physics step, maps those IDs back onto the flag list by matching charID.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class BuySkin : MonoBehaviour
{
    public PlayerInformation playerInformation;

    CharacterSelection selectedCharacter;

    /// <summary>
    /// Indexed in parallel with availableChikens, so it needs at least that many entries or
    /// indexing throws; the code here only ever sets flags to true.
    /// </summary>
    public List<bool> _isOwnedCharacter;

    void Start()
    {
        GameObject g = GameObject.Find("CharactersList");
        selectedCharacter = (CharacterSelection) g.GetComponent(typeof(CharacterSelection));
  
    }

    public void UnlockCharacter(int index)
    {
        for (int i = 0; i < playerInformation.characterClass.availableChikens.Count; i++)
        {
            // Only the iteration where i equals index does anything, so an index outside
            // 0..Count-1 buys nothing.
            if (index == i)
            {
                // An already owned chicken is skipped silently, so it is never charged twice.
                if (!_isOwnedCharacter[i])
                {
                    // An equal balance is enough to buy; otherwise only a log line is written and
                    // nothing is charged.
                    if (Player.Instance.Silver >= playerInformation.characterClass.availableChikens[i].price)
                    {
                        PayMoney(index);
                        // OwnedSkins returns a new list, so it is assigned back to keep the chicken.
                        List<int> ownedSkins = Player.Instance.OwnedSkins;
                        ownedSkins.Add(playerInformation.characterClass.availableChikens[index].charID);
                        Player.Instance.OwnedSkins = ownedSkins;
                    }
                    else
                    {
                        Debug.Log("not enough money");
                    }
                }

            }


        }
    }


    void PayMoney(int characterClassIndex)
    {
        Player.Instance.Silver = Player.Instance.Silver - playerInformation.characterClass.availableChikens[characterClassIndex].price;
    }

    void FixedUpdate()
    {
        isOwnedCharacter();
    }

    public void isOwnedCharacter()
    {

        List<Chicken> charList = playerInformation.characterClass.availableChikens;
        List<int> PurchasedSkins = Player.Instance.OwnedSkins;
        for (int i = 0; i < PurchasedSkins.Count; i++)
        {
            for (int j = 0; j < charList.Count; j++)
            {
                // An owned ID that matches no charID is ignored.
                if (charList[j].charID == PurchasedSkins[i])
                {
                    _isOwnedCharacter[j] = true;
                }
            }
        }
    }

}
