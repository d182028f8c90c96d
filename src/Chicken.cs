/*
 * One chicken: its ID, name, price, available flag and avatar prefab.
 */
using UnityEngine;

[System.Serializable]
public class Chicken
{
    public int charID;
    public string charName;
    public int price;
    public bool available;
    public GameObject chikenPrefab;
}
