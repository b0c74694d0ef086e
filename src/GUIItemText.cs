using UnityEngine;

/// <summary>
/// A text on a screen. It sits on an object with a GUIText.
/// </summary>
public class GUIItemText : GUIItem
{
}
