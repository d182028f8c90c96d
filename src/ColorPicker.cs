/*
 * Declares UnityEvent types that pass a Color, or three float values, to their listeners.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[System.Serializable]
public class ColorChangedEvent : UnityEvent<Color> {}

public class HSVChangedEvent : UnityEvent<float, float, float> {}
