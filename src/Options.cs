using UnityEngine.Events;

/// <summary>
/// Game options; AvatarChanged is invoked each time Avatar is set.
/// </summary>
public class Options
{
    public static readonly Options Instance = new Options();

    public UnityEvent<string> AvatarChanged = new UnityEvent<string>();
    private string _avatar = "chicken";

    public string Avatar
    {
        get { return _avatar; }
        set
        {
            _avatar = value;
            AvatarChanged.Invoke(value);
        }
    }
}
