/*
 * Drives the single buy/battle button for whichever chicken CharacterSelection is showing, and
 * reads that chicken's index again on every state change. CheckButtonState picks a state, and
 * SetButtonState rebuilds the labels and the click listener for it. A successful purchase spends
 * Silver, records ownership and switches the button to its battle role, which opens the
 * matchmaking panel. The buttonState field carries the choice between these steps, so it must be
 * set before SetButtonState runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuyButton : MonoBehaviour
{
    /// <summary>
    /// 'start' has no case in SetButtonState and falls to the default branch, which returns without
    /// touching the UI.
    /// </summary>
    public enum ButtonState
    {
	    availableForPurchase = 0,
	    purchased = 1,
	    start = 2,
	    comingSoon = 3
    };

    public ButtonState buttonState;
    public Button unlockButton;
    public Text unlockTittle;
    public Text moneyCurrency;
    public Image icon;
    [SerializeField]
    private GameObject UIMatchMaking;
		
    [SerializeField]
    private PickCharacter _pickCharacter;
		
    public Text battleTitle;
    CharacterSelection selectedCharacter;
    public PlayerInformation playerInformation;

    private void Awake()
    {
        GameObject g = GameObject.Find("CharactersList");
	    selectedCharacter = (CharacterSelection) g.GetComponent(typeof(CharacterSelection));
		   
        // Awake always shows the purchasable layout first; CharacterSelection.Start later calls
        // CheckButtonState to apply the real state.
        buttonState = ButtonState.availableForPurchase;
        SetButtonState();
    }

    public void CheckButtonState(int index)
    {
	    // The checks run in order, so an unavailable chicken shows "Coming soon" even when it is
	    // owned. Availability is read by the selection index and ownership by the passed index;
	    // the callers pass the same value.
	    if (!playerInformation.characterClass.availableChikens[selectedCharacter.GetIndex()].available)
	    {
	      buttonState = ButtonState.comingSoon;
	    }   
		else if (Player.Instance.OwnedSkins.Contains(index))
		{
		    buttonState = ButtonState.purchased;
        }
        else
        {
		    buttonState = ButtonState.availableForPurchase;
        }
        SetButtonState();
    }

    void SetButtonState()
    {
        switch (buttonState)
        {
            case (ButtonState.comingSoon):
            {
				unlockTittle.gameObject.SetActive(false);
				moneyCurrency.gameObject.SetActive(false);
                icon.gameObject.SetActive(false);
                battleTitle.gameObject.SetActive(true);
                battleTitle.text = "Coming soon";
				// Listeners are cleared in every case so repeated calls never stack handlers; here
				// none is added, so clicking does nothing.
				unlockButton.onClick.RemoveAllListeners();

			    break;
            }
		    case (ButtonState.availableForPurchase):
		    {
                unlockTittle.gameObject.SetActive(true);
                moneyCurrency.gameObject.SetActive(true);
                icon.gameObject.SetActive(true);
	
		        moneyCurrency.text = playerInformation.characterClass.availableChikens[selectedCharacter.GetIndex()].price + "";
                battleTitle.gameObject.SetActive(false);
				unlockButton.onClick.RemoveAllListeners();
				unlockButton.onClick.AddListener(()=>BuyCharacter());
				break;
			}
			case(ButtonState.purchased):
            {
                unlockTittle.gameObject.SetActive(false);
                moneyCurrency.gameObject.SetActive(false);
                icon.gameObject.SetActive(false);
                battleTitle.gameObject.SetActive(true);
                battleTitle.text = "Battle";
                unlockButton.onClick.RemoveAllListeners();
                unlockButton.onClick.AddListener(() => OpenScene());
		        // The shown chicken's prefab name is saved each time the owned layout is applied,
		        // so the last owned chicken displayed is the one stored.
		        PlayerPrefs.SetString("CharacterName", playerInformation.characterClass.availableChikens[selectedCharacter.GetIndex()].chikenPrefab.name);

				break;
            }
		   
			default:
                return;
        }


    }

    void OpenScene()
    {
	    UIMatchMaking.SetActive(true);	
    }
	void BuyCharacter()
	{
		int price = playerInformation.characterClass.availableChikens[selectedCharacter.GetIndex()].price;
		// An equal balance is enough: a price of 100 with 100 Silver succeeds and leaves 0. When
		// Silver is short, nothing happens and the state does not change.
		if (price <= Player.Instance.Silver)
		{
			Player.Instance.Silver -= price;
            // Ownership is stored as the list index; CharacterSelection.Start sets each charID to
            // its index, so the Contains checks elsewhere agree with it.
            List<int> tempList = Player.Instance.OwnedSkins;
            tempList.Add(selectedCharacter.GetIndex());
            Player.Instance.OwnedSkins = tempList;
			buttonState = ButtonState.purchased;
			SetButtonState();
            Player.Instance.CurrentChicken = selectedCharacter.GetIndex();
			_pickCharacter.UpdateIconsState();
			// The spent amount is reported as a negative number together with the chicken's
			// display name.
			Analytics.Soft_currency("CoinsSpentSkin",  -1 * playerInformation.characterClass.availableChikens[selectedCharacter.GetIndex()].price, playerInformation.characterClass.availableChikens[selectedCharacter.GetIndex()].charName);
		}
	}
}
