using UnityEngine;

/// <summary>
/// A button, text or image on a screen. The GUIItemsManager on the screen's root object collects
/// it, and a tap on it is reported by its name through OnSelectedEvent.
/// </summary>
public class GUIItem : MonoBehaviour
{
	/// <summary>
	/// True when the item is active and the screen point (pixels) lies on its GUITexture or,
	/// without one, on its GUIText. An item with neither is never hit.
	/// </summary>
	public bool isHit(Vector3 pScreenPoint)
	{
		if(!gameObject.activeInHierarchy)
			return false;
		
		GUITexture lTexture = GetComponent<GUITexture>();
		if(lTexture != null)
			return lTexture.enabled && lTexture.HitTest(pScreenPoint);
		
		GUIText lText = GetComponent<GUIText>();
		if(lText != null)
			return lText.enabled && lText.HitTest(pScreenPoint);
		
		return false;
	}
}
