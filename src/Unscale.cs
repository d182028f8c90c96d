/*
 * Keeps this object at uniform scale s while leaving its children's world size unchanged.
 */
using UnityEngine;

public class Unscale : MonoBehaviour
{
    public float s = 1f;
    private Transform[] children;
    void Start()
    {
        // Only children present at Start are cached and reattached later.
        children = new Transform[transform.childCount];
        int i = 0;
        foreach (Transform child in transform)
        {
            children[i++] = child;
            
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (s != transform.localScale.x)
        {
            // Detaching first, then reparenting through the parent property, keeps each child's
            // world scale while the parent's scale changes.
            transform.DetachChildren();
            transform.localScale = new Vector3(s, s, s);
            foreach (Transform child in children)
            {
                child.parent = transform;
            }
            
        }
    }
}
