/*
 * Spawns every chicken model under this object, shows one at a time, and keeps the rest of the
 * menu in step with the shown index. Start, the two arrow handlers and Toggle all change the index
 * in the same way: hide the other models, ask BuyButton to re-evaluate, make the chicken current
 * if it is owned, refresh the PickCharacter icons and recompute the rank display. Other menu
 * scripts read the index back through GetIndex.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelection : MonoBehaviour
{
    GameObject[] characterList;
    public PlayerInformation playerInformation;

    BuyButton buyButton;
    MenuGUI menuGUI;
    int index;
	PickCharacter _pickCharacter;
	[SerializeField]
	private Image RankIcon;
	[SerializeField]
	private Slider progressBar;
	[SerializeField]
	private TextMeshProUGUI progressBarText;

	void Start()
    {
        // Makes sure game time runs at normal speed whenever this menu starts.
        Time.timeScale = 1;

        characterList = new GameObject[playerInformation.characterClass.availableChikens.Count];
        GameObject g = GameObject.Find("Character_Container");
		_pickCharacter = GameObject.Find("PickCharacter").GetComponent<PickCharacter>();
		buyButton = (BuyButton) g.GetComponent(typeof(BuyButton));

        GameObject h = GameObject.Find("Canvas");
        menuGUI = (MenuGUI)h.GetComponent(typeof(MenuGUI));

        for (int i = 0; i < playerInformation.characterClass.availableChikens.Count; i++) {
            GameObject created = Instantiate(playerInformation.characterClass.availableChikens[i].chikenPrefab, transform.position, transform.rotation);
            created.transform.parent = gameObject.transform;
            created.transform.localScale = new Vector3(1f, 1f, 1f);
			// Each charID is set to its list position, so charID and index coincide in every later
			// lookup and ownership check.
			playerInformation.characterClass.availableChikens[i].charID = i;
        }

		// Children are read by position, which relies on the spawned models being this object's
		// first children, in spawn order.
		for (int i = 0; i < characterList.Length; i++) {
            characterList[i] = transform.GetChild(i).gameObject;
        }

        foreach(GameObject go in characterList)
		    go.SetActive(false);

        // index starts at 0, so the first chicken is shown and evaluated first.
        if (characterList[index])
            characterList[index].SetActive(true);
		buyButton.CheckButtonState(index);
    }

    public void ToggleLeft()
    {
        characterList[index].SetActive(false);
        index--;
        // Wraps around: with 4 chickens, going left from 0 gives 3, and going right from 3 gives
        // 0.
        if (index < 0) {
            index = characterList.Length - 1;
        }
        characterList[index].SetActive(true);
        buyButton.CheckButtonState(index);
		// When the chicken is not owned, CurrentChicken keeps the previously chosen owned chicken.
		if (Player.Instance.OwnedSkins.Contains(playerInformation.characterClass.availableChikens[index].charID))
		{
		    Player.Instance.CurrentChicken = playerInformation.characterClass.availableChikens[index].charID;

        }
		_pickCharacter.UpdateIconsState();
        UpdateSkinRank();
    }

    public void ToggleRigth()
    {

        characterList[index].SetActive(false);
        index++;
        if (index == characterList.Length) {
            index = 0;
        }
        characterList[index].SetActive(true);
        buyButton.CheckButtonState(index);

		if (Player.Instance.OwnedSkins.Contains(playerInformation.characterClass.availableChikens[index].charID))
		{
		    Player.Instance.CurrentChicken = playerInformation.characterClass.availableChikens[index].charID;

        }
		_pickCharacter.UpdateIconsState();
        UpdateSkinRank();
    }

	public void Toggle(int n)
	{
		for (int i = 0; i < characterList.Length; i++)
		{
			characterList[i].SetActive(n == i);
		}
		
		index = n;
		buyButton.CheckButtonState(index);
		
		if (Player.Instance.OwnedSkins.Contains(playerInformation.characterClass.availableChikens[index].charID))
		{
		    Player.Instance.CurrentChicken = playerInformation.characterClass.availableChikens[index].charID;

        }
		
		_pickCharacter.UpdateIconsState();
        UpdateSkinRank();
	}
	private void UpdateSkinRank()
	{
		// The score is stored per skin under a key built from the prefab name, and defaults to 0
		// when absent.
		int Score = PlayerPrefs.GetInt("SkinRoads" + playerInformation.characterClass.availableChikens[index].chikenPrefab.name, 0);
        Settings.Instance.bSkinOriginal = playerInformation.characterClass.availableChikens[index].chikenPrefab;
		// Every rank whose threshold the score meets overwrites the display, so the last match in
		// list order wins. With thresholds 0, 10, 30 and a score of 15, ranks 0 and 1 match, and
		// the result is "15/30" with the bar at 0.5. If no threshold is met, the display is left
		// unchanged.
		for (int i = 0;i<Settings.Instance.RankInfo.Count;i++)
		{
			if (Score >= Settings.Instance.RankInfo[i].ScoreToGain)
			{
				RankIcon.sprite = Settings.Instance.RankInfo[i].Icon;
                Settings.Instance.thisSkinRank = Settings.Instance.RankInfo[i].Name;
                int max = Settings.Instance.RankInfo.Count - 1;
				// At the final rank there is no next threshold, so the bar is shown full with the
				// bare score.
				if (i == max)
				{
					progressBarText.text = Score.ToString();
					progressBar.value = 1;
				}
				else
				{
					progressBarText.text = Score + "/" + Settings.Instance.RankInfo[i + 1].ScoreToGain;
					progressBar.value = Score / (float)Settings.Instance.RankInfo[i+1].ScoreToGain;
				}
			}
		}
	}

    public int GetIndex()
    {
        return index;
    }
}
