/*
 * Swaps the renderer's main texture among four assigned textures using a selected flag and a
 * disabled flag: setSelected picks by both flags, while Awake and setDisabled show only the normal
 * or disabled texture.
 */
using UnityEngine;

public class ChangeTexture : MonoBehaviour 
{
	public Texture _NormalTexture;
	public Texture _SelectedTexture;
	public Texture _DisabledTexture;
	public Texture _DisabledSelectTexture;
	/// <summary>
	/// Changed only through setDisabled; it decides which pair of textures setSelected picks from.
	/// </summary>
	private bool mbDisabled = false;
	
	void Awake()
	{	
		if(mbDisabled)
		{
			gameObject.renderer.material.mainTexture = _DisabledTexture;
		}
		else
		{
			gameObject.renderer.material.mainTexture = _NormalTexture;
		}
	}	
	
	public void setSelected(bool pbSelected)
	{
		if(!mbDisabled)
		{
			if(pbSelected)
			{
				gameObject.renderer.material.mainTexture = _SelectedTexture;
			}
			else
			{
				gameObject.renderer.material.mainTexture = _NormalTexture;
			}
		}
		else
		{
			if(pbSelected)
			{
				gameObject.renderer.material.mainTexture = _DisabledSelectTexture;
			}
			else
			{
				gameObject.renderer.material.mainTexture = _DisabledTexture;
			}
		}
	}
	
	/// <summary>
	/// Showing the plain disabled or normal texture drops any selected look, so call setSelected
	/// again to show selection.
	/// </summary>
	public void setDisabled(bool pbDisabled)
	{
		mbDisabled = pbDisabled;
		if(mbDisabled)
		{
			gameObject.renderer.material.mainTexture = _DisabledTexture;
		}
		else
		{
			gameObject.renderer.material.mainTexture = _NormalTexture;
		}
	}
}
