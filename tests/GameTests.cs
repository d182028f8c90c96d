/*
 * End-to-end tests that drive the menu and match scenes through the Host, clicking buttons,
 * advancing simulated time and reading back UI text, player state and sent analytics events. Menu
 * resets every piece of shared state: registered scenes, PlayerPrefs, Settings, time scale and the
 * random seed. A test can therefore start from the same defaults whatever ran before it. Game
 * builds on Menu, and most match tests kill the player with RunOver and then wait six seconds so
 * the game-over screen can be checked. Parallel runs are disabled because all tests share these
 * static singletons.
 */
using System.Linq;
using System.Reflection;
using ChickenRoad.Const;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the host's scenes through the scripts, as the host's commands do.
public class GameTests
{
    /// <summary>
    /// Puts the program back to first-launch state before the main menu loads. Prefs are wiped and
    /// Settings replaced before Host.Load, so the menu reads defaults such as 150 silver and the
    /// name "Player". The time scale is restored because game over changes it, and seed 7 makes
    /// random spawns repeat from run to run.
    /// </summary>
    static void Menu()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Settings.Instance = new Settings();
        Time.timeScale = 1;
        UnityEngine.Random.InitState(7);
        Host.Load("MainMenu");
        Host.Run(0.04f);
    }

    // The match with no traffic and no boosters unless a test sends them.
    static ChickenMover Game(bool traffic = false)
    {
        Menu();
        Host.Load("Game");
        PoolContainer.Instance.enabled = traffic;
        BoosterSpawner.Instance.enabled = traffic;
        Host.Run(0.04f);
        return Object.FindObjectsOfType<ChickenMoverPlayer>()[0];
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static string Text(string name) => Find(name).GetComponent<Text>().text;
    static string Tmp(string name) => Find(name).GetComponent<TextMeshProUGUI>().text;
    static bool Shown(string name) => Find(name) != null;
    static ChickenMoverBot[] Bots => Object.FindObjectsOfType<ChickenMoverBot>();
    /// <summary>
    /// Counts the captured analytics events with this name; when a step is given, only those whose
    /// "step" data equals it.
    /// </summary>
    static int Sent(string name, string step = null) => AnalyticsEvent.Sent.Count(e => e.name == name && (step == null || (string)e.data["step"] == step));

    /// <summary>
    /// Invokes the button's listeners directly, then runs one short step so the UI reflects the
    /// click before the caller asserts.
    /// </summary>
    static void Click(string name)
    {
        Find(name).GetComponent<Button>().onClick.Invoke();
        Host.Run(0.04f);
    }

    // A short car standing on the chicken, so that only that chicken is hit.
    static void RunOver(ChickenMover chicken)
    {
        // The car is destroyed after a single step, so it cannot hit anything the test moves
        // later.
        var car = Object.Instantiate(Scenes.Car, chicken.transform.position, Quaternion.identity);
        car.transform.localScale = new Vector3(0.3f, 1, 0.2f);
        Host.Run(0.04f);
        Object.Destroy(car);
    }

    /// <summary>
    /// Drops a booster of the given type onto the player and runs long enough for it to be picked
    /// up.
    /// </summary>
    static void Pickup(ChickenMover player, Booster.BoosterType type)
    {
        var booster = Object.Instantiate(Scenes.Booster, player.transform.position, Quaternion.identity);
        booster.GetComponent<Booster>().boosterType = type;
        Host.Run(0.06f);
    }

    // Crosses one road (two legs), then is run over; the game-over screen is done after 6 s.
    static ChickenMover DieAfterOneRoad()
    {
        var player = Game();
        Host.Run(4.6f, true);
        RunOver(player);
        Host.Run(6);
        return player;
    }

    [Fact]
    public void ArrowsAndIconsBrowseTheChickens()
    {
        Menu();
        Assert.Equal("Battle", Text("battleTitle"));
        Click("ArrowLeft");
        Assert.Equal("Coming soon", Text("battleTitle"));
        Click("ArrowRight");
        Click("ArrowRight");
        // Two steps right from the "Coming soon" entry show a price of 100, and the battle title
        // is hidden because that chicken is not owned.
        Assert.Equal("100", Text("moneyCurrency"));
        Assert.False(Shown("battleTitle"));
        Click("Icon2");
        Assert.Equal("250", Text("moneyCurrency"));
        // The owned first icon stays green, while the selected unowned one is gray.
        Assert.Equal(Color.green, Find("Icon0").GetComponent<Image>().color);
        Assert.Equal(Color.gray, Find("Icon2").GetComponent<Image>().color);
    }

    [Fact]
    public void RankFollowsTheRoadsCrossedWithTheChicken()
    {
        Menu();
        // The progress comes from the "SkinRoads" pref for that skin: 15 of 30 roads gives 15/30
        // and a slider of 0.5. At 40, above the 30 step, only the count is shown and the slider is
        // full.
        PlayerPrefs.SetInt("SkinRoadsFarmer", 15);
        Click("Icon1");
        Assert.Equal("Runner Farmer", Text("chickenName"));
        Assert.Equal("15/30", Tmp("progressBarText"));
        Assert.Equal(0.5f, Find("progressBar").GetComponent<Slider>().value);
        PlayerPrefs.SetInt("SkinRoadsNinja", 40);
        Click("Icon2");
        Assert.Equal("40", Tmp("progressBarText"));
        Assert.Equal(1f, Find("progressBar").GetComponent<Slider>().value);
    }

    [Fact]
    public void BuyButtonBuysWithEnoughSilverOnly()
    {
        Menu();
        Click("Icon1");
        // Buying the second chicken takes its 100 off the starting 150, leaving 50. The new
        // chicken becomes current and its Battle title appears.
        Click("unlockButton");
        Assert.Equal(50, Player.Instance.Silver);
        Assert.Equal(new[] { 0, 1 }, Player.Instance.OwnedSkins);
        Assert.Equal(1, Player.Instance.CurrentChicken);
        Assert.Equal("Battle", Text("battleTitle"));
        Assert.Equal("50", Text("silver"));
        // At 50 silver, Icon2 (250) is too dear and Icon4 is not for sale, so neither click
        // changes silver or the owned list.
        foreach (var tooDearOrNotAvailable in new[] { "Icon2", "Icon4" })
        {
            Click(tooDearOrNotAvailable);
            Click("unlockButton");
            Assert.Equal(50, Player.Instance.Silver);
            Assert.Equal(2, Player.Instance.OwnedSkins.Count);
        }
    }

    [Fact]
    public void BuySkinPaysAndTheChickenStaysOwned()
    {
        Menu();
        var shop = Find("Shop").GetComponent<BuySkin>();
        // Two purchases of 100 and 50 leave 0 from 150 only if the second is cheaper; the assert
        // states the resulting 50 balance. The reload checks that ownership outlives the scene.
        shop.UnlockCharacter(1);
        shop.UnlockCharacter(3);
        Host.Run(0.04f);
        Assert.Equal(50, Player.Instance.Silver);
        Assert.Equal(new[] { true, true, false, false, false }, shop._isOwnedCharacter);
        Host.Load("MainMenu");
        Host.Run(0.04f);
        Click("Icon1");
        Assert.Equal("Battle", Text("battleTitle"));
    }

    [Fact]
    public void MenuShowsTheProfileAndSendsAppStartOnce()
    {
        AnalyticsEvent.Sent.Clear();
        Menu();
        Assert.Equal("Player", Find("playerName").GetComponent<InputField>().text);
        Assert.Equal("150", Text("silver"));
        Assert.Equal("Chick Classic", Text("chickenName"));
        Assert.Equal("Bronze", Find("LeagueIcon").GetComponent<Image>().sprite.name);
        Find("playerName").GetComponent<InputField>().text = "Alice";
        // The new name is saved only through UpdatePlayerName; the reload proves it was stored.
        Find("Canvas").GetComponent<MenuGUI>().UpdatePlayerName();
        Host.Load("MainMenu");
        Host.Run(0.04f);
        Assert.Equal("Alice", Find("playerName").GetComponent<InputField>().text);
        // Two menu loads send a single app_start, and FirstSession ends at 0.
        Assert.Equal(1, Sent("Funnel", "app_start"));
        Assert.Equal(0, Settings.Instance.FirstSession);
    }

    [Fact]
    public void BattleMatchmakesThenStartsTheMatch()
    {
        Menu();
        // With the current chicken owned, the unlock button starts matchmaking rather than buying.
        Click("unlockButton");
        Assert.True(Shown("UIMatchMaking"));
        Assert.True(Settings.Instance.eMatchmakingActive);
        // Just over two seconds of matchmaking yields a match of ten chickens, exactly one of them
        // the player.
        Host.Run(2.1f);
        Assert.False(Settings.Instance.eMatchmakingActive);
        Assert.Equal(10, GameController.Instance.GetTotalChickens());
        Assert.Single(Object.FindObjectsOfType<ChickenMover>(), c => c.isPlayer);
    }

    [Fact]
    public void HoldRunsReleaseWalksBackAndFarSidesCountAsRoads()
    {
        var player = Game();
        Host.Run(1);
        Assert.Equal("Place: 10", Text("_aliveText"));
        // Holding for 1 s moves the chicken from the start at -11.4 to -6.5. Releasing walks it
        // back: -8.3 after 0.4 s, then a stop at -11.4 with no direction, never past the start.
        Host.Run(1, true);
        Assert.Equal(-6.5f, player.transform.position.x, 2);
        Host.Run(0.4f);
        Assert.Equal(-8.3f, player.transform.position.x, 2);
        Host.Run(1);
        Assert.Equal(-11.4f, player.transform.position.x);
        Assert.Equal(Direction.Zero, player.Direction);
        // Holding 4.7 s in total reaches the far side at 11.4, which counts as one road. The
        // message shows and then hides after about a second.
        Host.Run(2.4f, true);
        Assert.Equal(14f, Find("Main Camera").transform.position.z, 3);
        Assert.False(Find("RoadCrossedMsg").GetComponent<Text>().enabled);
        Host.Run(2.3f, true);
        Assert.True(Find("RoadCrossedMsg").GetComponent<Text>().enabled);
        Assert.Equal("Roads crossed: 1", Text("_roadsText"));
        Host.Run(1.1f);
        Assert.False(Find("RoadCrossedMsg").GetComponent<Text>().enabled);
        Assert.Equal(11.4f, player.transform.position.x);
    }

    [Fact]
    public void BotsCrossOnTheirOwnAndARunOverBotIsLogged()
    {
        Game(traffic: true);
        Host.Run(5);
        // After five seconds with traffic, at least one bot has crossed twice.
        Assert.Contains(Bots, b => b.Score >= 2);
        var bot = Bots.First(b => b.Alive);
        int alive = GameController.Instance.GetAliveChickens();
        RunOver(bot);
        Assert.False(bot.Alive);
        Assert.Contains(bot.Name + " was run over", Tmp("_LogText"));
        // A bot's death lowers the alive count at once and adds a log line, which is gone 3.5 s
        // later.
        Assert.Equal("Alive: " + (alive - 1) + "/10", Text("_positionText"));
        Host.Run(3.5f);
        Assert.DoesNotContain(bot.Name + " was run over", Tmp("_LogText"));
    }

    [Fact]
    public void RunOverPlayerEndsTheMatchWithScoreAndMoney()
    {
        AnalyticsEvent.Sent.Clear();
        var player = Game();
        Host.Run(4.6f, true);
        RunOver(player);
        Assert.False(player.Alive);
        Assert.True(player.GetComponent<AudioSource>().isPlaying);
        Assert.True(Shown("_deadPanel"));
        // Time speeds up while the death panel shows and drops below half speed once the 6 s
        // game-over is done.
        Assert.True(Time.timeScale > 1);
        Host.Run(6);
        Assert.True(Time.timeScale < 0.5f);
        Assert.Contains("#10", Tmp("FinalRank"));
        Assert.Contains("<b>1</b>", Tmp("FinalCrossed"));
        // One road gives a score of 1 and 15 silver, so 150 becomes 165. The road is also added to
        // the skin's road pref.
        Assert.Contains("<b>15</b>", Tmp("FinalMoney"));
        Assert.Contains("<b>1</b>", Tmp("TotalScore"));
        Assert.Equal(1, Player.Instance.Score);
        Assert.Equal(165, Player.Instance.Silver);
        Assert.Equal(1, PlayerPrefs.GetInt("SkinRoadsClassic"));
        Assert.Equal(1, Sent("match_end"));
        Assert.True(Shown("_startNextButton") && Shown("ExitButton"));
    }

    [Fact]
    public void PromotionShowsTheLeaguePanelUntilItsButtonIsClicked()
    {
        var player = Game();
        // A threshold of 0 in the first league promotes on any score. The league panel then hides
        // the next-match button until it is acknowledged.
        Settings.Instance.LeagueInfo[0].ScoreToUpLeague = 0;
        RunOver(player);
        Host.Run(6);
        Assert.Equal(1, Player.Instance.League);
        Assert.Contains("Silver", Tmp("_changeLeagueMsg"));
        Assert.False(Shown("_startNextButton"));
        Click("LeagueOkButton");
        Assert.False(Shown("_changeLeague"));
        Assert.True(Shown("_startNextButton") && Shown("ExitButton"));
    }

    [Theory]
    [InlineData(0, 1000, 1)] // one step at most
    [InlineData(1, 0, 0)]    // below Silver's floor
    [InlineData(0, -1000, 0)] // never below the first
    [InlineData(3, 1000, 3)] // never past the last
    public void LeagueMovesOneStepWithinTheTable(int league, int score, int expected)
    {
        var player = Game();
        Player.Instance.League = league;
        Player.Instance.Score = score;
        // Zeroing the last league's threshold would promote from it if nothing held the league in
        // range, so the (3, 1000) case checks that it stays at the top.
        Settings.Instance.LeagueInfo[3].ScoreToUpLeague = 0;
        RunOver(player);
        Host.Run(6);
        Assert.Equal(expected, Player.Instance.League);
        // Only a changed league is announced, with the word matching its direction.
        if (expected != league)
            Assert.Contains(expected > league ? "promoted" : "relegated", Tmp("_changeLeagueMsg"));
    }

    [Theory]
    [InlineData(0.88f, 2, 2, 31)]
    [InlineData(8.6f, 20, 16, 200)] // multiplier capped at 2.6, money at 200
    public void GameOverScoreAndMoneyFollowRoadsCrossed(float hold, int roads, int score, int money)
    {
        var player = Game();
        // A fast run speed lets a long hold cross many roads: 0.88 s gives 2 roads, score 2 and 31
        // silver, while 8.6 s gives 20 roads but score 16 and money 200. The half second of
        // release lets the chicken settle before the hit.
        Settings.Instance.PlayerSpeed = 60;
        Host.Run(hold, true);
        Host.Run(0.5f);
        RunOver(player);
        Host.Run(6);
        Assert.Contains("<b>" + roads + "</b>", Tmp("FinalCrossed"));
        Assert.Equal(score, Player.Instance.Score);
        Assert.Equal(150 + money, Player.Instance.Silver);
    }

    [Fact]
    public void BoostersAppearOnThePlayersColumnAndVanish()
    {
        Game();
        BoosterSpawner.Instance.enabled = true;
        // After 3.1 s exactly one booster stands at z 0 within the road's x span of -11.4 to 11.4.
        // Eight seconds later it has been destroyed, and Unity's bool conversion of a destroyed
        // object is false.
        Host.Run(3.1f);
        var booster = Object.FindObjectsOfType<Booster>().Single();
        Assert.Equal(0f, booster.transform.position.z);
        Assert.InRange(booster.transform.position.x, -11.4f, 11.4f);
        Host.Run(8);
        Assert.False(booster);
    }

    [Fact]
    public void PhoenixHatchesOnceInsteadOfDying()
    {
        var player = Game();
        Pickup(player, Booster.BoosterType.Phoenix);
        // A second Phoenix pickup adds no second component.
        Pickup(player, Booster.BoosterType.Phoenix);
        Assert.Single(player.gameObject.GetComponents<BoosterPhoenix>());
        Assert.True(Shown("PhoenixIcon"));
        // The first hit is absorbed: the chicken shrinks to 0.1 and a 3 s hatch countdown starts.
        // After it, full size returns, the egg is gone, and the next hit kills.
        RunOver(player);
        Assert.True(player.Alive);
        Assert.Equal(0.1f, player.transform.localScale.x);
        Assert.Equal("3", Text("HatchTime_txt"));
        Host.Run(3.1f);
        Assert.Equal(1f, player.transform.localScale.x);
        Assert.Equal(0f, Find("PhoenixEgg").transform.localScale.x);
        Assert.Equal("", Text("HatchTime_txt"));
        RunOver(player);
        Assert.False(player.Alive);
    }

    [Fact]
    public void CarHitsSpareNoOneButInGodMode()
    {
        var player = Game();
        Settings.Instance.GodMode = true;
        RunOver(player);
        Assert.True(player.Alive);
        Settings.Instance.GodMode = false;
        RunOver(player);
        Assert.False(player.Alive);
        // A dead player no longer moves when held.
        Host.Run(0.5f, true);
        Assert.Equal(-11.4f, player.transform.position.x);
    }

    [Fact]
    public void TinyShrinksAndSpeedsUpThenResets()
    {
        var player = Game();
        Pickup(player, Booster.BoosterType.Tiny);
        Assert.True(Shown("TinyIcon"));
        Host.Run(1);
        // Tiny halves the scale and speeds the run: a 1 s hold reaches -4.05 instead of -6.5.
        // Speed and size are back to normal 6.6 s after pickup.
        Assert.Equal(0.5f, player.transform.localScale.x, 3);
        Host.Run(1, true);
        Assert.Equal(-4.05f, player.transform.position.x, 2);
        Host.Run(4.6f);
        Assert.Equal(1f, Settings.Instance.PlayerSpeedBoost);
        Assert.Equal(1f, player.transform.localScale.x, 3);
        Assert.False(Shown("TinyIcon"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SkinChangesTheAvatarAndRevertsUnlessInfinite(bool infinite)
    {
        var player = Game();
        Settings.Instance.SkinEffectInfinite = infinite;
        var classic = Settings.Instance.bSkinOriginal;
        // Reseeding makes the random skin pick repeatable.
        UnityEngine.Random.InitState(2);
        Pickup(player, Booster.BoosterType.Skin);
        Assert.NotEqual(classic, Settings.Instance.bCurrentSkin);
        Assert.True(Shown("SkinIcon"));
        // After 8.1 s the skin reverts unless it is infinite. Either way the chicken keeps one
        // Animator and one BoxCollider, so models are swapped rather than stacked.
        Host.Run(8.1f);
        Assert.Equal(infinite, Settings.Instance.bCurrentSkin != classic);
        Assert.Equal(infinite, Shown("SkinIcon"));
        Assert.Single(player.GetComponentsInChildren<Animator>());
        Assert.Single(player.GetComponentsInChildren<BoxCollider>());
    }

    [Fact]
    public void RewardedAdDoublesTheMatchOnce()
    {
        DieAfterOneRoad();
        Assert.True(Shown("Score2XButton") && Shown("Money2XButton"));
        // One ad click doubles both results: score 1 becomes 2 and the 15 earned is paid again,
        // 165 to 180. Both buttons then hide.
        Click("Money2XButton");
        Assert.Equal(2, Player.Instance.Score);
        Assert.Equal(180, Player.Instance.Silver);
        Assert.False(Shown("Score2XButton") || Shown("Money2XButton"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void NextMatchRestartsAfterMatchmaking(bool onRestart)
    {
        AnalyticsEvent.Sent.Clear();
        DieAfterOneRoad();
        // Each pass starts a matchmade match through the button or OnRestart and checks for a new
        // controller, ten alive chickens and normal time, then ends it. first_match_end is sent
        // once over these matches, and match_start once per pass.
        for (int match = 0; match < 2; match++)
        {
            var ended = GameController.Instance;
            if (onRestart) Find("UiController").GetComponent<UiController>().OnRestart();
            else Click("_startNextButton");
            Assert.True(Shown("_matchMakingUI"));
            Host.Run(2.1f);
            Assert.NotEqual(ended, GameController.Instance);
            Assert.Equal(10, GameController.Instance.GetAliveChickens());
            Assert.Equal(1f, Time.timeScale);
            RunOver(Object.FindObjectsOfType<ChickenMoverPlayer>()[0]);
            Host.Run(6);
        }
        Assert.Equal(1, Sent("Funnel", "first_match_end"));
        Assert.Equal(2, Sent("match_start"));
    }

    [Fact]
    public void ExitAndLobbyGoBackToTheMenu()
    {
        DieAfterOneRoad();
        Click("ExitButton");
        Assert.True(Shown("CharactersList"));
        Game(traffic: true);
        Host.Run(3);
        Assert.NotEmpty(GameController.Instance.Cars);
        // OnLobby clears the cars at once, before any frame runs; the menu appears after the next
        // step.
        Find("UiController").GetComponent<UiController>().OnLobby();
        Assert.Empty(GameController.Instance.Cars);
        Host.Run(0.04f);
        Assert.True(Shown("CharactersList"));
    }

    [Fact]
    public void SettingsAndRateUsPanelsOpen()
    {
        var player = Game();
        Click("_settingsButton");
        Assert.True(Shown("_settingsPanel"));
        RunOver(player);
        // The rate-us panel waits for the end of the game-over time, not the hit itself.
        Assert.False(Shown("_RateUsPanel"));
        Host.Run(6);
        Assert.True(Shown("_RateUsPanel"));
    }

    [Fact]
    public void LastChickenAliveGetsTheNextMatchButton()
    {
        Game();
        // The button stays hidden while any bot is alive and appears after the last one dies.
        foreach (var bot in Bots)
        {
            Assert.False(Shown("_startNextButton"));
            RunOver(bot);
        }
        Assert.True(Shown("_startNextButton"));
    }

    // The bot on its column, with or without a car that its prediction meets in its first lane.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BotHoldsBackOnlyFromACarItWouldMeet(bool car)
    {
        Game();
        var bot = Bots[0];
        if (car)
        {
            // The car starts 10 units behind the bot in the lane at x -8.3. At speed 10 it reaches
            // the bot's z after about a second. It is added to the controller's car list so the
            // bot's prediction can see it.
            var mover = Object.Instantiate(Scenes.Car, new Vector3(-8.3f, 0, bot.transform.position.z - 10), Quaternion.identity).GetComponent<CarMover>();
            mover.Speed = 10;
            GameController.Instance.Cars.Add(mover);
        }
        bool heldBack = false;
        // Any frame facing backwards counts as holding back. The bot must also survive in both
        // cases.
        for (int frame = 0; frame < 75; frame++)
        {
            Host.Step(Host.FrameSeconds);
            heldBack |= bot.Direction == Direction.Negative;
        }
        Assert.Equal(car, heldBack);
        Assert.True(bot.Alive);
    }

    // A bot backing away waits at the start of its lane, short of the lane behind it.
    [Fact]
    public void RetreatingBotWaitsAtItsLaneStart()
    {
        Game();
        var bot = Bots[0];
        // Sets the private control delay to 1 through reflection, so the bot's own decisions don't
        // override the forced retreat during the 0.2 s run.
        typeof(ChickenMoverBot).GetField("_controlDelay", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(bot, 1f);
        bot.transform.position = new Vector3(-5.3f, 0, bot.transform.position.z);
        bot.Direction = Direction.Negative;
        Host.Run(0.2f);
        Assert.Equal(Direction.Zero, bot.Direction);
        Assert.Equal(-5.38f, bot.transform.position.x, 2); // one frame back, then stopped
    }

    [Fact]
    public void RectUnionCoversAll()
    {
        var a = new Rect(1, 0, 2, 1);
        // (1,0,2,1) spans x 1 to 3 and y 0 to 1, and (2,-1,4,1) spans x 2 to 6 and y -1 to 0.
        // Their union is therefore 1 to 6 by -1 to 1. A union with nothing else returns the rect
        // itself.
        Assert.True(a.Union(new Rect(2, -1, 4, 1)) == Rect.MinMaxRect(1, -1, 6, 1));
        Assert.True(a.Union() == a);
    }

    [Fact]
    public void UnscaleScalesTheParentAndKeepsTheChildrensSize()
    {
        Menu();
        var parent = new GameObject("parent").AddComponent<Unscale>();
        var child = new GameObject("child").transform;
        child.parent = parent.transform;
        // Setting s to 2 scales the parent by 2. The child's world scale stays 1, and it remains
        // parented.
        parent.s = 2;
        Host.Run(0.04f);
        Assert.Equal(2f, parent.transform.localScale.x);
        Assert.Equal(1f, child.lossyScale.x, 5);
        Assert.Equal(parent.transform, child.parent);
    }
}
