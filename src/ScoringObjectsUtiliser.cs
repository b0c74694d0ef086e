/*
 * Base component for scorable objects, holding their state, particle prefabs, speeds, score value
 * and manager references; CollidedThis does nothing here, and subclasses can override it.
 */
using UnityEngine;

public class ScoringObjectsUtiliser : MonoBehaviour {

    public enum ObjectsState
    {
        _initialisedState,
        _scoringState,
        _destroyingstate
    }

    public ObjectsState _objectsState;

    public GameObject ParticalForDestroying;
    public GameObject ParticalSustaining;

    public float  _fSpeedToMove = 1f;

    public float _fSpeedToRotate = 1f;
    public int scoreToBeAdded;

	[HideInInspector]
    public GameManager sGameManager;

    [HideInInspector]
    public BonusObjectsCreator _sBonusObjectCreator;

    [HideInInspector]
    public PowerUpController sPowerUpController;

    public virtual void CollidedThis(Transform other, Vector3 PointCollided,POWERUPTYPE _curPowerUp) { }
}
