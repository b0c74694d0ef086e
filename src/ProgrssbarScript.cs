using UnityEngine;

/// <summary>
/// A bar that shows a fraction as the x scale of _FillBar: 1 is the full bar, 0 is empty.
/// </summary>
public class ProgrssbarScript : MonoBehaviour
{
	public Transform _FillBar;

	/// <summary>
	/// Sets the fraction, 0..1, as the bar's x scale.
	/// </summary>
	public void SetProgress(float fraction)
	{
		Vector3 scale = _FillBar.localScale;
		scale.x = fraction;
		_FillBar.localScale = scale;
	}
}
