/*
 * Declares a serializable data class holding an int array, strings, a GameObject, a position and a
 * color, plus a MonoBehaviour whose Start and Update are empty.
 */
using UnityEngine;

[System.Serializable]
public class TestClass {
    public int[] myArray = {2,43,12};
    public string myString;
    public GameObject go;
    public string go_id;
    public Vector3 somePosition;
    public Color color;
}
public class TestCompression : MonoBehaviour
{


    void Start()
    {
        
    }


    void Update()
    {
        
    }
}
