/*
 * Drives the in-match HUD and the end-of-match screen. FixedUpdate refreshes the alive, place and
 * roads texts and the timed log on every physics step, and lowers Time.timeScale while a death
 * countdown runs. AnimateDeath starts that countdown. Two scaled seconds later, the GameOver
 * coroutine computes score and money, animates them into the totals, applies them to
 * Player.Instance and may change the league, waiting on ShowNewLeague's button. Start wires the
 * buttons, and OnStartClick, OnLobby and OnExitClick leave the result screen for matchmaking or
 * the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UiController : MonoBehaviour
{
    /// <summary>
    /// Each entry pairs the Time.fixedTime at which AddToLog was called with its message, and
    /// FixedUpdate turns recent entries into the log text.
    /// </summary>
    private List<KeyValuePair<float, string>> _log = new List<KeyValuePair<float, string>>();

    // Managed fields in inspector
    [SerializeField]
    private Text _positionText = null;
    [SerializeField]
    private Text _aliveText = null;
    [SerializeField]
    private Text _roadsText = null;
    [SerializeField]
    private Text _deadText = null;
    [SerializeField]
    private TextMeshProUGUI _LogText = null;
    [SerializeField]
    private GameObject _deadPanel = null;
    [SerializeField]
    private Button _startNextButton = null;
    [SerializeField]
    private Button ExitButton = null;
    [SerializeField]
    private Button _settingsButton = null;
    [SerializeField]
    private SettingsPanel _settingsPanel = null;

    //GameOver
    [SerializeField]
    private GameObject GameOverUI;
    [SerializeField]
    private TextMeshProUGUI FinalRank;
    [SerializeField]
    private TextMeshProUGUI FinalCrossed;
    [SerializeField]
    private TextMeshProUGUI FinalStanding;
    [SerializeField]
    private TextMeshProUGUI FinalScore;
    [SerializeField]
    private TextMeshProUGUI FinalMoney;
    [SerializeField]
    private TextMeshProUGUI TotalScore;
    [SerializeField]
    private GameObject _changeLeague;
    [SerializeField]
    private Image LeagueIcon;
    [SerializeField]
    private TextMeshProUGUI _changeLeagueMsg;
    [SerializeField]
    private GameObject _matchMakingUI;
    [SerializeField]
    private TextMeshProUGUI PlayerName;
    [SerializeField]
    private Button Score2XButton;
    [SerializeField]
    private Button Money2XButton;
    [SerializeField]
    private Text _scoreBenefitText;
    [SerializeField]
    private Text _moneyBenefitText;
    /// <summary>
    /// Set by GameOver and added again to the player's totals when a 2X button is pressed.
    /// </summary>
    private int _scoreBenefit;
    private int _moneyBenefit;
    [SerializeField]
    private GameObject _RateUsPanel;

    private float _timeScale = 1f;

    /// <summary>
    /// Runs on every FixedUpdate. The texts are filled as written: _positionText gets alive/total,
    /// _aliveText the place, _roadsText the roads crossed.
    /// </summary>
    public void UpdateRoadsCounter()
    {
        // Update the counter on the UI
        _positionText.text = string.Format("Alive: {0}/{1}", GameController.Instance.GetAliveChickens(), GameController.Instance.GetTotalChickens());
        _aliveText.text = string.Format("Place: {0}", GameController.Instance.GetPlayerPos());
        _roadsText.text = "Roads crossed: " + GameController.Instance.GetPlayerRoadsCrossed();

        // The flag is only ever set to true here and is not cleared again by this method.
        if (GameController.Instance.GetPlayerRoadsCrossed() > 0)
        {
            Settings.Instance.eOneRoadCrossed = true;
        }
    }

    public void AddToLog(string str)
    {
        _log.Add(new KeyValuePair<float, string>(Time.fixedTime, str));
    }

    public void Hide()
    {
        // Restores normal speed in case the death slow-down or the 1.3 speed-up from AnimateDeath
        // is in effect.
        Time.timeScale = 1;
        _deadPanel.SetActive(false);
    }

    /// <summary>
    /// The value argument is not used; finishing only reveals the start button.
    /// </summary>
    public void Finished(int value)
    {
        _startNextButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Speeds time to 1.3 and lets FixedUpdate lower it from there. At 0.009 per step, it takes
    /// about 144 fixed steps to reach 0.01. The game-over screen follows after 2 seconds of scaled
    /// time.
    /// </summary>
    public void AnimateDeath()
    {
        _deadPanel.SetActive(true);
        _countDead = true;
        Time.timeScale = 1.3f;

        Settings.Instance.eGameoverActive = true;
        StartCoroutine(GameOver(2.0f));
    }

    /// <summary>
    /// The first wait uses scaled time, so the slow-down started by AnimateDeath stretches it. The
    /// later waits use real time, so the result animation runs whatever Time.timeScale has become.
    /// </summary>
    IEnumerator GameOver(float waitTime){
        yield return new WaitForSeconds (waitTime);
        GameOverUI.SetActive(true);
        _deadPanel.SetActive(false);
        _positionText.gameObject.SetActive(false);
        _aliveText.gameObject.SetActive(false);
        _roadsText.gameObject.SetActive(false);
        _LogText.gameObject.SetActive(false);
        _startNextButton.gameObject.SetActive(false);
        ExitButton.gameObject.SetActive(false);

        // The current league, read before any promotion below, supplies the K and S values and the
        // up and down thresholds for this match.
        League league = Settings.Instance.LeagueInfo[Player.Instance.League];

        // Player's Stats
        int place = GameController.Instance.GetAliveChickens()+1;
        int roads = GameController.Instance.GetPlayerRoadsCrossed();
        // Saving road crossed
        int prevRoadsCrossed = PlayerPrefs.GetInt("SkinRoads"+Settings.Instance.bSkinOriginal.name, 0);
        PlayerPrefs.SetInt("SkinRoads"+Settings.Instance.bSkinOriginal.name, prevRoadsCrossed+roads);

        // Our Formula to count Score
        float multiplier = Mathf.Min(Mathf.Pow(1.1f, roads),2.6f);
        // Worked example: multiplier 1 (0 roads), 10 matched players, place 3, KValue 1 and SValue
        // 0 give (10 - 3) * 1 - 0 = 7. The cast truncates toward zero, and the result can be
        // negative.
        int score = (int) ((multiplier*Settings.Instance.MatchMakedPlayers - place) * league.KValue - league.SValue);
        int totalScore = Player.Instance.Score;
        int positionScore = Settings.Instance.MatchMakedPlayers - place;

        // Our Formula to count Money
        int money = (int) System.Math.Min(positionScore*0.05f + Mathf.Pow(roads,1.05f) * 15, 200);
        if(money == 0) Money2XButton.gameObject.SetActive(false);

        _moneyBenefitText.text = "X2";
        _moneyBenefit = money;

        // The stored score benefit is the absolute value, so a negative match score still yields a
        // positive 2X bonus.
        _scoreBenefitText.text = "+" + Mathf.Abs(score);
        _scoreBenefit = Mathf.Abs(score);

        // Set values to TextMeshes
        FinalRank.text = "<color=#A2A2A2>RANK <color=#FFFFFF><b>#" + place + "</b>";
        FinalCrossed.text = "<color=#A2A2A2>CROSSED <color=#FFFFFF><b>" + GameController.Instance.GetPlayerRoadsCrossed() + "</b><color=#A2A2A2> roads";
        FinalStanding.text = "<color=#FBD10E><b>#" + place +"<color=#828282>/ " + GameController.Instance.GetTotalChickens();
        FinalScore.text = "<color=#A2A2A2>SCORE: <color=#FFFFFF><b>"+score+"</b><color=#A2A2A2>";
        TotalScore.text = "<color=#A2A2A2>TOTAL SCORE: <color=#FFFFFF><b>"+totalScore+"</b><color=#A2A2A2>";

        PlayerName.text = Player.Instance.Name;
        FinalMoney.text = "<color=#A2A2A2>MONEY: <color=#FFFFFF><b>"+ money +"</b><color=#A2A2A2>";

        yield return new WaitForSecondsRealtime(0.5f);
        float time = 0f;

        // Pulses FinalScore's scale from 1 up to 1.1 and back over about 20 frames, one 0.05 step
        // per frame.
        while (time < 1f)
        {
            FinalScore.transform.localScale = Vector3.one * (1 + 0.1f * Mathf.Sin(time * Mathf.PI));
            yield return new WaitForEndOfFrame();
            time += 0.05f;
        }
        time = 0f;
        // Counts the match score down while counting the total up, in 0.05 steps every 0.05 real
        // seconds. Because the accumulated float may not land exactly on 1, the lines after the
        // loop write the exact end values.
        while (time <= 1f)
        {
            int addScore = (int) (score*time/1f);
            FinalScore.text = "<color=#A2A2A2>SCORE: <color=#FFFFFF><b>"+(score-addScore)+"</b><color=#A2A2A2>";
            TotalScore.text = "<color=#A2A2A2>TOTAL SCORE: <color=#FFFFFF><b>"+(totalScore+addScore)+"</b><color=#A2A2A2>";
            yield return new WaitForSecondsRealtime(0.05f);
            time += 0.05f;
        }

        FinalScore.text = "<color=#A2A2A2>SCORE: <color=#FFFFFF><b>"+0+"</b><color=#A2A2A2>";
        TotalScore.text = "<color=#A2A2A2>TOTAL SCORE: <color=#FFFFFF><b>"+(totalScore+score)+"</b><color=#A2A2A2>";

        // The displayed totals are only an animation; the player's score and silver change here.
        Player.Instance.Score += score;
        Player.Instance.Silver  += money;

        Analytics.Soft_currency("CoinsGainMatch", money);
        // Timer is the scaled time accumulated in Update since this component started, cast down
        // to whole seconds.
        Analytics.MatchEnd(place, (int) Timer, roads);

        // The threshold comes from the league the match was played in. Promotion stops at the last
        // entry of LeagueInfo, and relegation stops at index 0. The coroutine then waits until the
        // league popup is closed.
        if(Player.Instance.Score >= league.ScoreToUpLeague)
        {
            if(Player.Instance.League < Settings.Instance.LeagueInfo.Count-1)
            {
                Player.Instance.League++;
                Analytics.LeagueChange(Player.Instance.League, Settings.Instance.LeagueInfo[Player.Instance.League].Name, 1);
                yield return ShowNewLeague(true);
            }
        }
        else if (Player.Instance.Score < league.ScoreToDownLeague)
        {
            if(Player.Instance.League > 0)
            {
                Player.Instance.League--;
                Analytics.LeagueChange(Player.Instance.League, Settings.Instance.LeagueInfo[Player.Instance.League].Name, -1);
                yield return ShowNewLeague(false);
            }
        }

        // The buttons return only after any league popup has been dismissed.
        _startNextButton.gameObject.SetActive(true);
        ExitButton.gameObject.SetActive(true);
        GetComponent<RateUsCall>().Show();
    }

    /// <summary>
    /// Reads the league after the index has already been changed, so the message and icon show the
    /// new league. Each call adds another click listener to the popup's first child Button.
    /// </summary>
    private IEnumerator ShowNewLeague(bool promoted){
        League league = Settings.Instance.LeagueInfo[Player.Instance.League];

        _changeLeagueMsg.text = "<color=#FFFFFF>You were " + (promoted ? "promoted" : "relegated") + " <color=#FFFFFF><b>" + league.Name + "</b><color=#FFFFFF> league.";
        _changeLeague.SetActive(true);
        LeagueIcon.sprite = Settings.Instance.LeagueInfo[Player.Instance.League].Icon;
        _changeLeague.GetComponentInChildren<Button>().onClick.AddListener(()=>{
            _changeLeague.SetActive(false);
            _showNewLeagueWaitFlag = true;
        });

        // Cleared after the listener is attached and before waiting, so only a click made during
        // this call ends the wait.
        _showNewLeagueWaitFlag = false;
        yield return new WaitWhile(() => !_showNewLeagueWaitFlag);
    }

    private float Timer = 0f;
    /// <summary>
    /// Checked every frame; while no rewarded ad is loaded, both 2X buttons are hidden, and nothing
    /// here shows them again.
    /// </summary>
    private void Update(){
        Timer += Time.deltaTime;
        if(!AdModule.Instance.IsRewardedLoaded()){
            Score2XButton.gameObject.SetActive(false);
            Money2XButton.gameObject.SetActive(false);
        }
    }

    private bool _countDead = false;
    private void FixedUpdate()
    {
        // Update roads counter
        UpdateRoadsCounter();

        // Update log
        var text = _log.Aggregate("", (s, p) => s + (Time.fixedTime < p.Key + Settings.Instance.LogShowTime ? string.Format("{0}\n", p.Value) : ""));
        _LogText.text = text;

        // Process death countdown if needed
        if (!_countDead) return;
        // Lowered by a fixed 0.009 per physics step; the countdown stops once the scale is at or
        // below 0.01, which leaves time nearly frozen until Hide or OnStartClick sets it back to
        // 1.
        Time.timeScale -= 0.009f;
        if (Time.timeScale <= 0.01f) // To avoid floating point errors
        {
            _countDead = false;
        }
    }

    bool _showNewLeagueWaitFlag = false;

    private void Start(){

        // Clears the game-over flag set by AnimateDeath for the scene that is starting.
        Settings.Instance.eGameoverActive = false;

        AdModule.Instance.RequestInterstitial();
        AdModule.Instance.RequestRewardBasedVideo();

        // Both 2X buttons share one handler, so pressing either grants both bonuses and hides both
        // buttons.
        Money2XButton.onClick.AddListener(ShowADsPressed);
        Score2XButton.onClick.AddListener(ShowADsPressed);


        // Init UI
        _deadPanel.SetActive(false);
        SetDeadText();
        // SetDeadText's string parameter lets it be registered as this event's listener; the value
        // passed is ignored.
        Options.Instance.AvatarChanged.AddListener(SetDeadText);
        _settingsButton.gameObject.SetActive(true);

        // Setup handlers
        _startNextButton.onClick.AddListener(OnStartClick);
        _settingsButton.onClick.AddListener(ShowSettings);
        ExitButton.onClick.AddListener(OnExitClick);

        // Counted when the scene starts, which is why OnStartClick reports MatchesPlayed + 1 for
        // the next match.
        Player.Instance.MatchesPlayed++;
    }

    private void ShowADsPressed(){
        // The bonuses are added right after the call to show the video, without waiting here for
        // it to finish.
        AdModule.Instance.ShowRewardBasedVideo();
        Score2XButton.gameObject.SetActive(false);
        Money2XButton.gameObject.SetActive(false);

        Player.Instance.Score += _scoreBenefit;
        Player.Instance.Silver  += _moneyBenefit;
    }

    private void SetDeadText(string text = "")
    {
        // Avatars other than "cat" and "chicken" leave the dead text unchanged.
        switch (Options.Instance.Avatar)
        {
            case "cat": _deadText.text = "Вы убили бедную кошечку!"; break;
            case "chicken": _deadText.text = "WASTED!"; break;
        }
    }

    private void ShowSettings()
    {
        _settingsPanel.Show();
    }

    private void OnStartClick()
    {
        // FirstMatchEnded is cleared after its event is sent, so that analytics event fires only
        // once.
        if(Player.Instance.FirstMatchEnded == 1) {
            Player.Instance.FirstMatchEnded = 0;
          Analytics.FirstMatchEnded();
        }

      	if(Settings.Instance.FirstSession == 1) {
          Analytics.GotoRestart();
		}

        Analytics.MatchStart(
            Player.Instance.MatchesPlayed+1,              
            Player.Instance.League, 
            Settings.Instance.LeagueInfo[Player.Instance.League].Name, 
            "score_menu"
        );
        // Undoes the death slow-down before handing over to the matchmaking UI in the same scene.
        _countDead = false;
        Time.timeScale = 1;
        GameOverUI.SetActive(false);
       _matchMakingUI.SetActive(true);
    }


    
    private void OnExitClick()
    {
     SceneManager.LoadScene("MainMenu");
    }

    private void OnDestroy()
    {
        // Only the start button's listener is removed here; the others are not.
        _startNextButton.onClick.RemoveListener(OnStartClick);
    }

    public void OnLobby()
    {
        if(Player.Instance.FirstMatchEnded == 1) {
            Player.Instance.FirstMatchEnded = 0;
          Analytics.FirstMatchEnded();
        }

      	if(Settings.Instance.FirstSession == 1) {
          Analytics.GotoLobby();
		}

        // Cars are released back to the pool before the match scene is unloaded and the main menu
        // is loaded.
        PoolContainer.Instance.ReleaseAllCars();
        SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene());
        SceneManager.LoadScene("MainMenu");
    }
    
    public void OnRestart()
    {
        // Restart takes the same path as the start button, including its analytics calls.
        OnStartClick();
    }
}
