using UnityEngine;

/// <summary>
/// A bar that shows a fraction as the x scale of _FillBar: 1 is the full bar, 0 is empty.
/// </summary>
public class ProgrssbarScript : MonoBehaviour
{
	public Transform _FillBar;

	/// <summary>
	/// Clamps the fraction to 0..1 and sets it as the bar's x scale.
	/// </summary>
	public void SetProgress(float fraction)
	{
		Vector3 scale = _FillBar.localScale;
		scale.x = Mathf.Clamp01(fraction);
		_FillBar.localScale = scale;
	}
}
