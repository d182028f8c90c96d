/*
 * Turns the object toward the main camera each frame, then flips it 180 degrees.
 */
using UnityEngine;

public class BillboardFacing : MonoBehaviour
{
    void Update()
    {
        transform.LookAt(Camera.main.transform);
        transform.Rotate(new Vector3(0, 180, 0));
    }
}
