/*
 * Base behaviour shared by the player and the bots: a chicken shuttling along the x axis over four
 * path legs that repeat in a cycle. Update moves it by Direction and Speed, keeps it from backing
 * past the current leg's start, and advances the leg when its end is passed. OnReachWP then turns
 * the avatar, stops it, rotates the camera and counts the waypoint. Subclasses decide the
 * Direction each frame in OnControl. Collisions with cars either spend the phoenix second life,
 * are ignored in god mode, or play the death effects and raise OnCarCollision.
 */
using ChickenRoad;
using ChickenRoad.Const;
using ChickenRoad.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public abstract class ChickenMover : MonoBehaviour
{
  public CameraController _cameraController;
  RoadCrossedAnimator _roadMsg;


  public ParticleSystem SkinFX;

  //=========================================================================================

  internal class PathData
  {
    public Direction dir;
    public float posFrom;
    public float posTo;

    public bool rotateCam;

    /// <summary>
    /// 90 degrees for forward legs and 270 for backward ones, applied as the avatar's yaw when a
    /// leg begins.
    /// </summary>
    public float AvatarAngle { get { return dir == Direction.Negative ? 270 : 90; } }
  }
  /// <summary>
  /// Legs go from -11.4 to 0 and 0 to 11.4 forward, then 11.4 to 0 and 0 to -11.4 back; only the
  /// second leg of each pair rotates the camera.
  /// </summary>
  CycledArray<PathData> _path = new CycledArray<PathData>(
   new PathData { dir = Direction.Positive, posFrom = -11.4f, posTo = 0f,     rotateCam = false },
   new PathData { dir = Direction.Positive, posFrom = 0f,     posTo = 11.4f,  rotateCam = true  },
   new PathData { dir = Direction.Negative, posFrom = 11.4f,  posTo = 0f,     rotateCam = false },
   new PathData { dir = Direction.Negative, posFrom = 0f,     posTo = -11.4f, rotateCam = true  }
  );

  //=========================================================================================

  public Direction Direction;
  public float Speed;

  public bool isPlayer;

  Vector3 _defaultPosition;
  int _wayPointsPassed;
  AudioSource _deathsound;
  ParticleSystem _feathers;
  TextMeshPro _nameText;
  Animator _animator;
  bool _alive;

  //=========================================================================================

  public bool Alive
  {
    get { return _alive; }
    set {
      // Dead players use the Death parameter and dead bots use Death2. Every BoxCollider in the
      // hierarchy, including the root one, is switched off on death and back on on revival.
      _alive = value;
      if (_animator != null)
      {
        if(isPlayer)
        {
            _animator.SetBool(DeathId, !value);
        }
        else
        {
            _animator.SetBool(DeathId2, !value);
        }
        
      }
        foreach(BoxCollider c in gameObject.GetComponentsInChildren<BoxCollider>())
        {
            c.enabled = value;
        }
      
    }
  }
  /// <summary>
  /// Whole waypoints passed plus the fraction of the current leg covered; for example, 3 waypoints
  /// and x = 5.7 on the 0 to 11.4 leg give 3.5.
  /// </summary>
  public float Score { get { return _wayPointsPassed + PathPosition; } }
  public string Name
  {
    get { return _nameText.text; }
    set {
      // The text is looked up lazily because Name can be set before Start has cached it.
      if (_nameText == null)
        _nameText = GetComponentInChildren<TextMeshPro>();
      if (_nameText != null) {
        _nameText.text = value;
        // An empty name hides the label; each assignment also picks a random light colour with
        // every channel between 0.5 and 1.
        _nameText.enabled = (value != "");
				_nameText.color = new Color(
					UnityEngine.Random.Range(0.5f, 1f), 
					UnityEngine.Random.Range(0.5f, 1f), 
					UnityEngine.Random.Range(0.5f, 1f));
			}
    }
  }

  //=========================================================================================


  void Start()
  {
        _roadMsg = GameObject.Find("RoadCrossedMsg").GetComponent<RoadCrossedAnimator>();

        if (isPlayer)
        {
            // Only the player gets the explosion effect, placed at a fixed height under it and
            // kept as SkinFX.
            GameObject fx = Instantiate(Resources.Load("FX/Prefabs/FX_Explosion"), transform) as GameObject;
            fx.transform.position = new Vector3(fx.transform.position.x, -0.35f, fx.transform.position.z);
            SkinFX = fx.GetComponent<ParticleSystem>();
        }

        _nameText = GetComponentInChildren<TextMeshPro>();
        _deathsound = GetComponentInChildren<AudioSource>();
        _feathers = GetComponentInChildren<ParticleSystem>();

    _defaultPosition = transform.position;

    Reset();
  }
  void Update()
  {
    // While matchmaking is active nothing updates, not even the name label.
    if (Settings.Instance.eMatchmakingActive) return;
    if (_nameText != null) {
      // The name label copies the camera's rotation so it always faces the view.
      _nameText.transform.rotation = GameController.Instance.Camera.transform.rotation;
    }

    if (GameController.Instance.Pause || !Alive)
      return;

    // Move (Direction)
    transform.position += transform.forward * (int)Direction * Speed * Time.deltaTime;
    // If the chicken moved behind the start of its leg (below posFrom on an increasing leg, above
    // it on a decreasing one), x snaps back to posFrom, which is also what makes IsBeginWP true.
    if ((transform.position.x < _path.current.posFrom && _path.current.posFrom < _path.current.posTo) ||
        (transform.position.x > _path.current.posFrom && _path.current.posFrom > _path.current.posTo))
      transform.position = new Vector3(_path.current.posFrom, transform.position.y, transform.position.z);

    // Check Arrived at WP
    if ((transform.position.x > _path.current.posTo && _path.current.posFrom < _path.current.posTo) ||
        (transform.position.x < _path.current.posTo && _path.current.posFrom > _path.current.posTo)) {
      _path.next();

      OnReachWP();
    }


    // OnControl runs after this frame's movement, so the Direction it picks applies from the next
    // frame.
    OnControl();

    if (_animator != null) {
      _animator.SetFloat(SpeedId, Speed * (Direction == Direction.Positive ? 1 : -1));
            _animator.SetBool(MovingId, Direction != Direction.Zero);
    }
  }

  //=========================================================================================

  protected void MoveForward()
  {
    Direction = Direction.Positive;
  }
  protected void MoveBack()
  {
    Direction = Direction.Negative;
  }
  protected void Stop()
  {
    Direction = Direction.Zero;
  }

  private readonly int SpeedId = Animator.StringToHash("Speed");
  private readonly int MovingId = Animator.StringToHash("Moving");
  private readonly int DeathId = Animator.StringToHash("Death");
  private readonly int DeathId2 = Animator.StringToHash("Death2");

  public abstract void OnInit();
  public abstract void OnControl();
  //=========================================================================================

  void OnReachWP()
  {
    // The avatar faces the new leg, and the chicken stops until OnControl moves it again.
    transform.rotation = Quaternion.Euler(0, _path.current.AvatarAngle, 0);
    Direction = Direction.Zero;

    if (_cameraController && _path.current.rotateCam)
      _cameraController.Rotate();        
    
    _wayPointsPassed++;

    // The road-crossed message plays for the player only when a leg without camera rotation
    // begins, and only once GameController reports at least one road crossed.
    if (isPlayer && !_path.current.rotateCam)
    {
        if(GameController.Instance.GetPlayerRoadsCrossed() >= 1)
        {
            _roadMsg.Play();
        }       
    }
  }

  //=========================================================================================

  public void Reset()
  {
    _path.Reset();

    // The chicken is placed at the start of the current leg after the path is reset.
    transform.position = new Vector3(_path.current.posFrom, transform.position.y, transform.position.z);

    _wayPointsPassed = 0;
    // OnReachWP also increments the counter, so _wayPointsPassed is 1 after Reset.
    OnReachWP();
    if (_cameraController)
      _cameraController.Reset();

    Alive = true;

    Direction = Direction.Zero;
    if (_animator != null) {
      _animator.SetFloat(SpeedId, Speed * (Direction == Direction.Positive ? 1 : -1));
            _animator.SetBool(MovingId, Direction != Direction.Zero);
    }
  }

  //=========================================================================================

  private void LateUpdate()
  {
    // A dead bot has Death2 set again every frame after all other updates.
    if(!Alive && !isPlayer)
    {
        _animator.SetBool(DeathId2, true);
    }
  }

  protected bool IsBeginWP()
  {
    // This exact float comparison works because the snap in Update and Reset assign posFrom to x
    // directly.
    return (_path.current.posFrom == transform.position.x);
  }
  //========================================
  public void CreateAvatar(GameObject obj, bool isplayer)
  {
    Settings.Instance.bCurrentSkin = obj;

    // The avatar is spawned under this object and then moved under the "AvatarsGO" child, where it
    // becomes the last child.
    GameObject created = Instantiate(obj, transform, false);
    created.transform.parent = getChildGameObject(gameObject, "AvatarsGO").transform;
    _animator = created.GetComponent<Animator>();

    var avatarCollider = created.GetComponentInChildren<BoxCollider>();

    // The avatar's own root collider is disabled so it does not act as a second collider next to
    // the root copy.
    if (created.GetComponent<BoxCollider>() != null)
    {
            created.GetComponent<BoxCollider>().enabled = false;
    }

    // The new avatar's collider shape is copied to the BoxCollider on the root, added by the first
    // avatar, and the avatar's own is destroyed. CollisionRect reads the root collider.
    var rootCollider = gameObject.GetComponent<BoxCollider>();
    if (rootCollider == null)
        rootCollider = gameObject.AddComponent<BoxCollider>();
    rootCollider.center = avatarCollider.center;
    rootCollider.size = avatarCollider.size;
    Destroy(avatarCollider);

    if(Settings.Instance.PlayerCollisionDisplay)
    {
        var c = GameObject.Find("debug_Cube");
        c.transform.localPosition = rootCollider.center;
        c.transform.localScale = rootCollider.bounds.size;
    }
    // Every avatar under AvatarsGO except the last, newest one is destroyed, so only the avatar
    // just created is kept.
    if (getChildGameObject(gameObject, "AvatarsGO").transform.childCount > 1)
    {
        for (int e = 0; e < getChildGameObject(gameObject, "AvatarsGO").transform.childCount - 1; e++)
        {
            Destroy(getChildGameObject(gameObject, "AvatarsGO").transform.GetChild(e).gameObject);
        }
    }

  }
  //=========================================================================================
  public Action OnCarCollision { get; set; }

  void OnCollisionEnter(Collision col)
  {
    if (col.gameObject.CompareTag("Car")) {
      // The first car hit while the phoenix is active only starts the egg sequence; bSecondLife
      // blocks a second rescue until PhoenixRelease clears it.
      if(isPlayer && Settings.Instance.bPhoenixActive && !Settings.Instance.bSecondLife)
      {

                Settings.Instance.bSecondLife = true;
                PhoenixApply();

            }
      else if (Settings.Instance.GodMode)
      {
                return;
      }
      else
            {
        // On legs that rotate the camera, the model is mirrored on x before the death effects
        // play.
        if (_path.current.rotateCam)
            transform.localScale = new Vector3(-1f, 1f, 1f);

                if (!_deathsound.isPlaying)
                {
                    _deathsound.Play();
                }
                _feathers.Play();

                // The death handling itself is left to whatever is assigned to OnCarCollision.
                OnCarCollision();
      }      
    }
  }
  //=========================================================================================

  void PhoenixApply()
  {
      // A boost of 0 makes ChickenMoverPlayer's speed 0, so the player stays put while the egg is
      // shown.
      Settings.Instance.PlayerSpeedBoost = 0f;
        transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        GameObject.Find("PhoenixEgg").transform.localScale = new Vector3(20f, 20f, 20f);
        GameObject.Find("HatchTime_txt").AddComponent<CountDownTimer>();
        BoostersUI.Instance.OnPhoenixDeactivated();
        StartCoroutine(PhoenixRelease());
       
  }

	private IEnumerator PhoenixRelease()
	{		
        // Real time is used, so the hatch delay is unaffected by Time.timeScale.
        yield return new WaitForSecondsRealtime(Settings.Instance.PhoenixHatchTime);
        transform.localScale = new Vector3(1f, 1f, 1f);
        GameObject.Find("PhoenixEgg").transform.localScale = new Vector3(0f, 0f, 0f);
        Settings.Instance.PlayerSpeedBoost = 1f;
        // All phoenix flags are cleared, so another rescue needs the booster to be activated
        // again.
        Settings.Instance.bPhoenixActive = false;
        Settings.Instance.bSecondLife = false;
    }
  //=========================================================================================
  internal ChickenMover.PathData CurrPath { get { return _path.current; } }
  /// <summary>
  /// The leg's progress from 0 at posFrom to 1 at posTo; every leg is 11.4 long, so the divisor is
  /// never zero.
  /// </summary>
  internal float PathPosition { get { return Math.Abs(transform.position.x - _path.current.posFrom) / Math.Abs(_path.current.posTo - _path.current.posFrom); } }

  //////////////////
  public static GameObject getChildGameObject(GameObject fromGameObject, string withName)
  {
      // Only active objects are searched, the object itself included; null is returned when no
      // name matches.
      Transform[] ts = fromGameObject.transform.GetComponentsInChildren<Transform>(false);
      foreach (Transform t in ts) if (t.gameObject.name == withName) return t.gameObject;
      return null;
  }
}
