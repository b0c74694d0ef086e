using UnityEngine;

/// <summary>
/// The in-world score board of a street: the street handlers write the balls left and the score
/// into its two text meshes.
/// </summary>
public class LevelHudHandler : MonoBehaviour
{
	public TextMesh _BallCountMesh;
	public TextMesh _ScoreMesh;
}
