using UnityEngine;

/// <summary>
/// A car driving down its road, along +z.
/// </summary>
public class CarMover : MonoBehaviour
{
    public float Speed;

    void Update()
    {
        transform.position += transform.forward * Speed * Time.deltaTime;
    }

    /// <summary>
    /// The collider's box as the bots map it: rect x is world -z, rect y is world x.
    /// </summary>
    public Rect CollisionRect
    {
        get
        {
            var b = GetComponent<BoxCollider>().bounds;
            return Rect.MinMaxRect(-b.max.z, b.min.x, -b.min.z, b.max.x);
        }
    }
}
