using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs a match: spawns the player and the bots, each on its own z column, and tells the UI of
/// each chicken run over.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;

    public GameObject PlayerPrefab;
    public GameObject BotPrefab;
    public PlayerInformation playerInformation;
    [SerializeField]
    private UiController _uiController;

    public bool Pause;
    public List<CarMover> Cars = new List<CarMover>();

    private const float ColumnSpacing = 2f;
    private static readonly string[] BotNames = { "Nugget", "Pecky", "Clucky", "Feathers", "Eggbert", "Drumstick", "Henrietta", "Goldie", "Sunny", "Pip" };
    private readonly List<ChickenMover> _chickens = new List<ChickenMover>();
    private ChickenMover _player;

    public Camera Camera { get { return Camera.main; } }
    public List<Chicken> ChickenData { get { return playerInformation.characterClass.availableChikens; } }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        _player = Spawn(PlayerPrefab, 0);
        _player.isPlayer = true;
        _player._cameraController = Camera.GetComponent<CameraController>();
        _player.Name = Player.Instance.Name;
        _player.OnInit();
        for (int i = 1; i < Settings.Instance.MatchMakedPlayers; i++)
        {
            // Columns alternate on both sides of the player's: 2, -2, 4, -4, ...
            var bot = Spawn(BotPrefab, ColumnSpacing * ((i + 1) / 2) * (i % 2 == 1 ? 1 : -1));
            bot.Name = BotNames[Random.Range(0, BotNames.Length)];
            bot.CreateAvatar(RandomChicken(), false);
            bot.OnInit();
        }
    }

    ChickenMover Spawn(GameObject prefab, float z)
    {
        var chicken = Instantiate(prefab, new Vector3(0, 0, z), Quaternion.identity).GetComponent<ChickenMover>();
        chicken.OnCarCollision = () => OnRunOver(chicken);
        _chickens.Add(chicken);
        return chicken;
    }

    void OnRunOver(ChickenMover chicken)
    {
        chicken.Alive = false;
        if (chicken.isPlayer)
        {
            _uiController.AnimateDeath();
            return;
        }
        _uiController.AddToLog(chicken.Name + " was run over");
        if (_player.Alive && GetAliveChickens() == 1)
            _uiController.Finished(1);
    }

    GameObject RandomChicken()
    {
        return ChickenData[Random.Range(0, ChickenData.Count)].chikenPrefab;
    }

    public void ChangePlayerAvatarRND()
    {
        _player.CreateAvatar(RandomChicken(), true);
    }

    public void RevertPlayerAvatar()
    {
        _player.CreateAvatar(Settings.Instance.bSkinOriginal, true);
    }

    public int GetAliveChickens()
    {
        return _chickens.Count(c => c.Alive);
    }

    public int GetTotalChickens()
    {
        return _chickens.Count;
    }

    /// <summary>
    /// 1 + the chickens alive that are further on their path than the player.
    /// </summary>
    public int GetPlayerPos()
    {
        return 1 + _chickens.Count(c => c != _player && c.Alive && c.Score > _player.Score);
    }

    /// <summary>
    /// Far sides reached: Reset already counts one waypoint, and a road is two legs.
    /// </summary>
    public int GetPlayerRoadsCrossed()
    {
        return (int)(_player.Score - 1) / 2;
    }

    public float GetBotControlDelay()
    {
        return Random.Range(0.05f, 0.2f);
    }
}
