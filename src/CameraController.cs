using UnityEngine;

/// <summary>
/// Turns the camera half round the field's centre when the player turns back.
/// </summary>
public class CameraController : MonoBehaviour
{
    private Vector3 _position;
    private Quaternion _rotation;

    void Awake()
    {
        _position = transform.position;
        _rotation = transform.rotation;
    }

    public void Rotate()
    {
        var halfTurn = Quaternion.Euler(0, 180, 0);
        transform.position = halfTurn * transform.position;
        transform.rotation = halfTurn * transform.rotation;
    }

    public void Reset()
    {
        transform.position = _position;
        transform.rotation = _rotation;
    }
}
