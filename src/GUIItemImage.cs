using UnityEngine;

/// <summary>
/// An image on a screen. It sits on an object with a GUITexture.
/// </summary>
public class GUIItemImage : GUIItem
{
}
