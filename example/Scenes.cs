// The host's scenes, in Unity's place: the two scenes of the game and their prefabs, built from
// blank placeholders (the game's art is missing) with the objects and references that the scripts
// look up.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Made once by MakeAssets. While it is null, the assets have not been built yet.
    /// </summary>
    static PlayerInformation _info;
    /// <summary>
    /// Templates built once and shared by both scenes and by the spawners that copy them.
    /// </summary>
    static GameObject _playerChicken, _botChicken, _car, _booster;

    /// <summary>
    /// Must run before Host.Load asks for a scene by name, as Program's Main does.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("MainMenu", MainMenu);
        Host.RegisterScene("Game", Game);
    }

    /// <summary>
    /// Both properties build the assets on first use, so they return a template even before any
    /// scene has loaded.
    /// </summary>
    public static GameObject Car { get { MakeAssets(); return _car; } }
    public static GameObject Booster { get { MakeAssets(); return _booster; } }

    /// <summary>
    /// Runs its body only once, guarded by _info. Host.AssetMode is set for everything made here
    /// and cleared at the end, so objects the scenes make afterwards are made without it.
    /// </summary>
    static void MakeAssets()
    {
        if (_info != null) return;
        Host.AssetMode = true;
        _info = ScriptableObject.CreateInstance<PlayerInformation>();
        // Every chicken in the list gets a prefab named after its charName, with an Animator and a
        // box 0.8 wide and 1.2 tall.
        foreach (var chicken in _info.characterClass.availableChikens)
        {
            chicken.chikenPrefab = new GameObject(chicken.charName);
            chicken.chikenPrefab.AddComponent<Animator>();
            Box(chicken.chikenPrefab, new Vector3(0.8f, 1.2f, 0.8f));
        }
        _playerChicken = Chicken<ChickenMoverPlayer>("PlayerChicken");
        _botChicken = Chicken<ChickenMoverBot>("BotChicken");
        // The car's box is 3.5 long along z, so CarMover.CollisionRect spans 3.5 in its x.
        _car = new GameObject("Car") { tag = "Car" };
        _car.AddComponent<CarMover>();
        Box(_car, new Vector3(1.6f, 0.8f, 3.5f));
        _booster = new GameObject("Booster");
        _booster.AddComponent<Booster>();
        // The booster's box is a trigger.
        Box(_booster, Vector3.one).isTrigger = true;
        _booster.AddComponent<BillboardFacing>();
        Host.AssetMode = false;
    }

    /// <summary>
    /// A chicken template: its mover, sound, particles, an AvatarsGO child (Program's Show reads
    /// its last child as the avatar) and a Label text 1.5 above the chicken.
    /// </summary>
    static GameObject Chicken<T>(string name) where T : ChickenMover
    {
        var go = new GameObject(name);
        go.AddComponent<T>();
        go.AddComponent<AudioSource>();
        go.AddComponent<ParticleSystem>();
        Child(go, "AvatarsGO");
        Child(go, "Label").AddComponent<TextMeshPro>().transform.localPosition = new Vector3(0, 1.5f, 0);
        return go;
    }

    /// <summary>
    /// Lifts the centre by half the height so the box rests on the object's origin; for a height of
    /// 1.2 the centre is at 0.6 and the box spans 0 to 1.2.
    /// </summary>
    static BoxCollider Box(GameObject go, Vector3 size)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.center = new Vector3(0, size.y / 2, 0);
        return box;
    }

    /// <summary>
    /// Adds a Text only when text is given.
    /// </summary>
    static GameObject Child(GameObject parent, string name, string text = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        if (text != null) go.AddComponent<Text>().text = text;
        return go;
    }

    /// <summary>
    /// Returns the same object so it can be hidden and passed on in one expression.
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    // The placeholders that FillFields made, moved under their panel.
    static void Under(GameObject parent, params string[] names)
    {
        // GameObject.Find sees only active objects, so every name must still be active here; if a
        // name is not found, Find returns null and this line throws.
        foreach (var name in names) GameObject.Find(name).transform.parent = parent.transform;
    }

    /// <summary>
    /// Gives each league and rank that has no icon a blank Sprite named after it; icons already set
    /// are kept.
    /// </summary>
    static void Icons()
    {
        foreach (var league in Settings.Instance.LeagueInfo.Where(l => !l.Icon)) league.Icon = new Sprite { name = league.Name };
        foreach (var rank in Settings.Instance.RankInfo.Where(r => !r.Icon)) rank.Icon = new Sprite { name = rank.Name };
    }

    /// <summary>
    /// Builds the menu: the character list, the icon row, the buy container with its matchmaking
    /// panel, the menu GUI, the shop and the two arrow buttons.
    /// </summary>
    public static void MainMenu()
    {
        MakeAssets();
        Icons();
        var list = new GameObject("CharactersList").AddComponent<CharacterSelection>();
        list.playerInformation = _info;
        var pick = new GameObject("PickCharacter").AddComponent<PickCharacter>();
        pick.icons = new List<Image>();
        // One icon per chicken, each with a Button, because PickCharacter.Start adds a click
        // listener to each icon's Button by index.
        for (int i = 0; i < _info.characterClass.availableChikens.Count; i++)
        {
            var icon = Child(pick.gameObject, "Icon" + i).AddComponent<Image>();
            icon.gameObject.AddComponent<Button>();
            pick.icons.Add(icon);
        }
        var container = new GameObject("Character_Container");
        var buy = container.AddComponent<BuyButton>();
        buy.playerInformation = _info;
        Host.SetField(buy, "_pickCharacter", pick);
        // Hidden because MatchMaking starts its search in OnEnable; once shown, it loads Game
        // after 2 s.
        var matchMaking = Child(container, "UIMatchMaking", "Searching for players...");
        matchMaking.AddComponent<MatchMaking>();
        Host.SetField(buy, "UIMatchMaking", Hidden(matchMaking));
        Host.FillFields(buy);
        GameObject.Find("unlockTittle").GetComponent<Text>().text = "Unlock";
        var gui = new GameObject("Canvas").AddComponent<MenuGUI>();
        gui.playerInformation = _info;
        Host.FillFields(gui);
        var shop = new GameObject("Shop").AddComponent<BuySkin>();
        shop.playerInformation = _info;
        // One false per chicken, in list order.
        shop._isOwnedCharacter = _info.characterClass.availableChikens.Select(c => false).ToList();
        new GameObject("ArrowLeft").AddComponent<Button>().onClick.AddListener(list.ToggleLeft);
        new GameObject("ArrowRight").AddComponent<Button>().onClick.AddListener(list.ToggleRigth);
        Host.FillFields(list);
    }

    /// <summary>
    /// The camera's pose is set before CameraController is added, so the pose its Awake records is
    /// the one that Reset returns to.
    /// </summary>
    public static void Game()
    {
        MakeAssets();
        Icons();
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 14, -14);
        camera.transform.rotation = Quaternion.Euler(45, 0, 0);
        camera.AddComponent<CameraController>();
        var ui = new GameObject("UiController").AddComponent<UiController>();
        // GameController.Start takes the CameraController from Camera.main, which this scene has
        // already made.
        var game = new GameObject("GameController").AddComponent<GameController>();
        game.PlayerPrefab = _playerChicken;
        game.BotPrefab = _botChicken;
        game.playerInformation = _info;
        Host.SetField(game, "_uiController", ui);
        new GameObject("PoolContainer").AddComponent<PoolContainer>().CarPrefab = _car;
        new GameObject("BoosterSpawner").AddComponent<BoosterSpawner>().BoosterPrefab = _booster;
        var boosters = new GameObject("BoostersUI").AddComponent<BoostersUI>();
        Host.FillFields(boosters);
        // The booster icons start hidden; BoostersUI shows each one while its booster lasts.
        foreach (var icon in new[] { boosters.PhoenixIcon, boosters.TinyIcon, boosters.SkinIcon }) icon.gameObject.SetActive(false);

        var matchMaking = new GameObject("_matchMakingUI");
        matchMaking.AddComponent<Text>().text = "Searching for players...";
        matchMaking.AddComponent<MatchMaking>();
        // Hidden for the same reason as in the menu: enabling it starts the search that loads
        // Game.
        Host.SetField(ui, "_matchMakingUI", Hidden(matchMaking));
        var league = new GameObject("_changeLeague");
        Child(league, "LeagueOkButton").AddComponent<Button>();
        Host.SetField(ui, "_changeLeague", league);
        Host.FillFields(ui);
        // GameOverUI and the panels below come from FillFields(ui). They are looked up and
        // rearranged here while they are still active, because Find misses inactive objects.
        var gameOver = GameObject.Find("GameOverUI");
        Under(gameOver, "FinalRank", "FinalCrossed", "FinalStanding", "FinalScore", "FinalMoney", "TotalScore", "PlayerName",
            "Score2XButton", "Money2XButton");
        // Each benefit text is nested under its own button.
        Under(GameObject.Find("Score2XButton"), "_scoreBenefitText");
        Under(GameObject.Find("Money2XButton"), "_moneyBenefitText");
        foreach (var (name, label) in new[] { ("_startNextButton", "Next match"), ("ExitButton", "Exit"), ("_settingsButton", "Settings"), ("LeagueOkButton", "OK") })
            GameObject.Find(name).AddComponent<Text>().text = label;
        Under(GameObject.Find("_deadPanel"), "_deadText");
        Under(league, "_changeLeagueMsg", "LeagueIcon");
        var rateUs = GameObject.Find("_RateUsPanel");
        rateUs.AddComponent<Text>().text = "Rate us!";
        // RateUsCall sits on the UiController's object and opens this panel.
        ui.gameObject.AddComponent<RateUsCall>().RateUsPanel = rateUs;
        var settings = GameObject.Find("_settingsPanel");
        settings.AddComponent<Text>().text = "Settings";
        // Switched off only after every Find above, which would miss them once they are inactive.
        foreach (var hidden in new[] { gameOver, league, rateUs, settings, GameObject.Find("_startNextButton"), GameObject.Find("ExitButton") })
            hidden.SetActive(false);

        var roadMsg = new GameObject("RoadCrossedMsg");
        roadMsg.AddComponent<Text>().text = "Road crossed!";
        // Text must be added before RoadCrossedAnimator, whose Awake takes the Text and hides it,
        // so the message starts hidden.
        roadMsg.AddComponent<RoadCrossedAnimator>();
        // PhoenixEgg starts at zero scale, so it has no size until something scales it up.
        new GameObject("PhoenixEgg").transform.localScale = Vector3.zero;
        new GameObject("HatchTime_txt").AddComponent<Text>();
    }
}
