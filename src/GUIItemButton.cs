using UnityEngine;

/// <summary>
/// A button. Its GUITexture shows _texHoverState while a touch is held on it, _texSelectedState
/// while it is an active tab, and _texNormalState otherwise. A null texture leaves the current one.
/// </summary>
public class GUIItemButton : GUIItem
{
	public Texture2D _texNormalState;
	public Texture2D _texSelectedState;
	public Texture2D _texHoverState;
	
	private bool mbSelected = false;
	
	/// <summary>
	/// Shows the hover texture, or goes back to the selected or normal one.
	/// </summary>
	public void setHover(bool pbHover)
	{
		if(pbHover)
			showTexture(_texHoverState);
		else
			showRestingTexture();
	}
	
	/// <summary>
	/// A selected button shows _texSelectedState until it is deselected.
	/// </summary>
	public void setSelected(bool pbSelected)
	{
		mbSelected = pbSelected;
		showRestingTexture();
	}
	
	public bool isSelected()
	{
		return mbSelected;
	}
	
	void showRestingTexture()
	{
		if(mbSelected)
			showTexture(_texSelectedState);
		else
			showTexture(_texNormalState);
	}
	
	void showTexture(Texture2D pTexture)
	{
		GUITexture lTexture = GetComponent<GUITexture>();
		if(pTexture != null && lTexture != null)
			lTexture.texture = pTexture;
	}
}
