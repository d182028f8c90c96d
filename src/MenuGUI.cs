/*
 * Main-menu labels: shows the player's name, Silver, league icon and the shown chicken's rank and
 * name, refreshing the last three every physics step. Start also clears the stored first-load flag
 * and reports the first launch to analytics.
 */
using ChickenRoad;
using UnityEngine;
using UnityEngine.UI;

public class MenuGUI : MonoBehaviour
{
    public Text gold;
    public Text silver;
    public Text chickenName;
    public InputField playerName;

    CharacterSelection selectedCharacter;

    public PlayerInformation playerInformation;
    [SerializeField]
    private Image LeagueIcon;
    void Start()
    {
        GameObject g = GameObject.Find("CharactersList");
        selectedCharacter = (CharacterSelection) g.GetComponent(typeof(CharacterSelection));
        playerName.text = Player.Instance.Name;
		// A FirstLoad value of 1 marks the first launch; it is cleared so the report is sent once,
		// and any other value resets FirstSession.
		if (Player.Instance.FirstLoad == 1)
		{
			Player.Instance.FirstLoad = 0;
			Analytics.FirstTimeLoaded();

		}
		else
		{
			Settings.Instance.FirstSession = 0;
		}
	}

    void FixedUpdate()
    {
        chickenName.text = Settings.Instance.thisSkinRank +" " + playerInformation.characterClass.availableChikens[selectedCharacter.GetIndex()].charName;
        silver.text = Player.Instance.Silver.ToString();
        // Player.League is used as an index into LeagueInfo, so it must be a valid position in
        // that list.
        LeagueIcon.sprite = Settings.Instance.LeagueInfo[Player.Instance.League].Icon;
    }


    public void UpdatePlayerName()
    {
      Player.Instance.Name = playerName.text;
    }
}
