/*
 * Spawns bonus pickups, score popups and delayed balloon and car objects for the gameplay scene.
 * Each bonus create method instantiates _gscoringGameObject and then re-points the shared
 * _InstantiatedObj field at that instance's first child, whose BonusObjectHandler receives the
 * target position, the bonus type and, through setBonusProps, the matching BONUSELEMENTS entry, so
 * setBonusProps only works after that reassignment. Balloons and cars are deferred: the Dummy
 * methods arm a TimerCount that FixedUpdate polls. EventManager callbacks disable the component on
 * pause and game over, which stops that polling, and on replay, next level or quit they re-enable
 * it with fresh timers.
 */
using UnityEngine;

public class BonusObjectsCreator : MonoBehaviour {
	/// <summary>
	/// Prefab for every bonus object; the create methods expect its child at index 0 to carry a
	/// BonusObjectHandler, or GetComponent returns null and the property writes throw.
	/// </summary>
	public GameObject _gscoringGameObject;
	public GameObject _gBallon;
	public GameObject _gcar;
	public GameObject _gscoreText;
	public GameObject _gscorepopupText;
	public GameObject _GScoreParticles;
	/// <summary>
	/// One settings entry per bonus type, handed to the handler by setBonusProps; for score, bomb
	/// and splitter types its ParticleForCreating, when set, replaces the shared
	/// _ParticleForCreating spawn effect.
	/// </summary>
	public BONUSELEMENTS _100Elements;
	public BONUSELEMENTS _300Elements;
	public BONUSELEMENTS _500Elements;
	public BONUSELEMENTS _1000Elements;
	public BONUSELEMENTS _3000Elements;
	public BONUSELEMENTS _5000Elements;
	public BONUSELEMENTS _10000Elements;
	public BONUSELEMENTS _BombElement;
	public BONUSELEMENTS _SplitterElement;
	public BONUSELEMENTS _Add3Balls;
	public BONUSELEMENTS _Add5Balls;
	public BONUSELEMENTS _ScoreMultiplierElements;
	public BONUSELEMENTS _FlightDirectionElements;
	public BONUSELEMENTS _TrafficCircleElements;
	public BONUSELEMENTS _LaternElements;
	public BONUSELEMENTS _ParachuteType1Elements;
	public BONUSELEMENTS _ParachuteType2Elements;
	public BONUSELEMENTS _ParachuteType3Elements;
	public BONUSELEMENTS _ParachuteType4Elements;
	public BONUSELEMENTS _DholParachuteElements;
	public BONUSELEMENTS _Holi1Elements;
	public BONUSELEMENTS _Holi2Elements;
	public BONUSELEMENTS _Holi3Elements;
	public BONUSELEMENTS _Kites1Elements;
	public BONUSELEMENTS _Kites2Elements;
	public BONUSELEMENTS _Kites3Elements;
	public BONUSELEMENTS _LaternIndia1Elements;
	public BONUSELEMENTS _LaternIndia2Elements;
	public BONUSELEMENTS _LaternIndia3Elements;
	public GameObject _ParticleForCreating;
	public GameObject _TutorialPref;
	
	/// <summary>
	/// Scratch reference overwritten by every create method; after a bonus create it holds the
	/// child object, not the root, and setBonusProps reads it, so its value depends on which create
	/// call ran last.
	/// </summary>
	private GameObject _InstantiatedObj;
	private GameManager _sGameManager;
	/// <summary>
	/// Armed by createBallonDummy and createCarDummy and replaced with new instances in Quit.
	/// </summary>
	private TimerCount BalloonTimer = new TimerCount ();
	private TimerCount CarTimer = new TimerCount ();

	#region EventManager

	/// <summary>
	/// GameOver is routed to Pause, and Replay, GameNextLevel and Quit all share Quit, so the
	/// component has only three distinct reactions.
	/// </summary>
	void Start()
	{
				_sGameManager = GameManager.instance;
				EventManager.Pause += new EventManager.GameEvent (Pause);
				EventManager.Resume += new EventManager.GameEvent (Resume);
				EventManager.GameOver += new EventManager.GameEvent (Pause);
				EventManager.Replay += new EventManager.GameEvent (Quit);
				EventManager.GameNextLevel += new EventManager.GameEvent (Quit);
				EventManager.Quit += new EventManager.GameEvent (Quit);
	}
	#endregion

	/// <summary>
	/// A spawn happens when a running timer's RunTimer returns false; when each timer stops is
	/// decided inside TimerCount.
	/// </summary>
	void FixedUpdate()
	{
		// for creating balloon
				if (BalloonTimer.isTimerRunning) {
						if (!BalloonTimer.RunTimer ()) {
								createBalloon ();
						}
				}
		// for creating car
				if (CarTimer.isTimerRunning) {
						if (!CarTimer.RunTimer ()) {
								createcar ();
						}
				}
	}

	/// <summary>
	/// Returns the root instance so the caller can place or destroy it, while all handler settings
	/// go to the child; a speed of 0 skips setSpeed and keeps the handler's own speed.
	/// </summary>
	public GameObject createObject(Vector3 posToGenerate , Vector3 positionToReach , Vector3 eulers , BONUSAMOUNTTYPE _scoreType , float speed )
	{
		_InstantiatedObj = Instantiate (_gscoringGameObject, posToGenerate, Quaternion.identity) as GameObject;
		_InstantiatedObj.transform.eulerAngles = eulers;
		GameObject gameobjectToReturn = _InstantiatedObj;
		// From here on the field holds the child, which is where BonusObjectHandler lives.
		_InstantiatedObj= _InstantiatedObj.transform.GetChild(0).gameObject;
		_InstantiatedObj.GetComponent<BonusObjectHandler> ()._targetPos = positionToReach;
		_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._eBONUSAMOUNTTYPE = _scoreType;
		setBonusProps (_scoreType);
		if(speed!=0)
		{
			_InstantiatedObj.GetComponent<BonusObjectHandler> ().setSpeed(speed);
		}
		return gameobjectToReturn;
	}
	
	/// <summary>
	/// The target position equals the spawn position; the bonus type also picks the handler's
	/// object type and a spawn particle, and lifeTime is applied last.
	/// </summary>
	public void createBonusForLevel(Transform GenerationPosition , BONUSAMOUNTTYPE eBonusType ,float lifeTime)
	{
		_InstantiatedObj = Instantiate (_gscoringGameObject, GenerationPosition.position, Quaternion.identity) as GameObject;
		_InstantiatedObj.transform.eulerAngles = GenerationPosition.eulerAngles;
		// The tutorial is created at most once, gated by GameManager flags, and is aimed at the
		// root transform, which is why this runs before the field is switched to the child.
		if (_sGameManager._IsTutorialEnabled) {
			if(!_sGameManager._IsTutorialCreated)
			{
			_sGameManager._IsTutorialCreated = true;
			GameObject tutorial = Instantiate(_TutorialPref) as GameObject;
			tutorial.transform.GetComponent<TutorialHandler>().setTarget(_InstantiatedObj.transform);
			}

		}
		_InstantiatedObj= _InstantiatedObj.transform.GetChild(0).gameObject;
		_InstantiatedObj.GetComponent<BonusObjectHandler> ()._targetPos = GenerationPosition.position;
		_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._eBONUSAMOUNTTYPE = eBonusType;
		setBonusProps (eBonusType);

		// Bomb and splitter become power types and every other type becomes LEVELBASED. For
		// example, _500score with _500Elements.ParticleForCreating unset spawns
		// _ParticleForCreating, and types such as _Add3Balls reach the default case and also get
		// the shared particle.
		if (eBonusType == BONUSAMOUNTTYPE._BombElement) {
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._eObjType = ObjType.POWERTYPEBOMB;
			if(_BombElement.ParticleForCreating!=null)
			{
			Instantiate(_BombElement.ParticleForCreating ,_InstantiatedObj.transform.position, Quaternion.identity);
			}
			else
			{
				Instantiate(_ParticleForCreating ,_InstantiatedObj.transform.position, Quaternion.identity);
			}
		} else if (eBonusType == BONUSAMOUNTTYPE._SplitterElement) {
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._eObjType = ObjType.POWERTYPESPLITTER;
			if(_SplitterElement.ParticleForCreating!=null)
			{
			Instantiate(_SplitterElement.ParticleForCreating,_InstantiatedObj.transform.position, Quaternion.identity);
			}
			else
			{
			Instantiate(_ParticleForCreating,_InstantiatedObj.transform.position, Quaternion.identity);
			}
		} else {
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._eObjType = ObjType.LEVELBASED;

			switch(eBonusType)
			{
			case BONUSAMOUNTTYPE._100score:
				if(_100Elements.ParticleForCreating!=null)
				{
					Instantiate(_100Elements.ParticleForCreating ,_InstantiatedObj.transform.position, Quaternion.identity);
				}
				else
				{
					Instantiate(_ParticleForCreating ,_InstantiatedObj.transform.position, Quaternion.identity);
				}
				break;
			case BONUSAMOUNTTYPE._300score:
				if(_300Elements.ParticleForCreating!=null)
				{
					Instantiate(_300Elements.ParticleForCreating ,_InstantiatedObj.transform.position, Quaternion.identity);
				}
				else
				{
					Instantiate(_ParticleForCreating ,_InstantiatedObj.transform.position, Quaternion.identity);
				}
				break;
			case BONUSAMOUNTTYPE._500score:
				if(_500Elements.ParticleForCreating!=null)
				{
					Instantiate(_500Elements.ParticleForCreating  ,_InstantiatedObj.transform.position, Quaternion.identity);
				}
				else
				{
			        Instantiate(_ParticleForCreating ,_InstantiatedObj.transform.position, Quaternion.identity);
				}
				break;
			case BONUSAMOUNTTYPE._1000score:
				if(_1000Elements.ParticleForCreating!=null)
				{
					Instantiate(_1000Elements.ParticleForCreating  , _InstantiatedObj.transform.position, Quaternion.identity);
				}
				else
				{
			        Instantiate(_ParticleForCreating ,_InstantiatedObj.transform.position, Quaternion.identity);
				}
				break;
			case BONUSAMOUNTTYPE._3000score:
				if(_3000Elements.ParticleForCreating!=null)
				{
					Instantiate(_3000Elements.ParticleForCreating ,_InstantiatedObj.transform.position, Quaternion.identity);
				}
				else
				{
			        Instantiate(_ParticleForCreating ,_InstantiatedObj.transform.position, Quaternion.identity);
				}
				break;
			case BONUSAMOUNTTYPE._5000score:
				if(_5000Elements.ParticleForCreating!=null)
				{
					Instantiate(_5000Elements.ParticleForCreating ,_InstantiatedObj.transform.position, Quaternion.identity);
				}
				else
				{
			        Instantiate(_ParticleForCreating ,_InstantiatedObj.transform.position, Quaternion.identity);
				}
				break;
			case BONUSAMOUNTTYPE._10000score:
				if(_10000Elements.ParticleForCreating!=null)
				{
					Instantiate(_10000Elements.ParticleForCreating ,_InstantiatedObj.transform.position, Quaternion.identity);
				}
				else
				{
			        Instantiate(_ParticleForCreating ,_InstantiatedObj.transform.position, Quaternion.identity);
				}
				break;
				default:
				Instantiate(_ParticleForCreating ,_InstantiatedObj.transform.position, Quaternion.identity);
				break;
			}
		
		}
		// Set for every branch above, after the object type is chosen.
		_InstantiatedObj.GetComponent<BonusObjectHandler> ().setLifeTime (lifeTime);
	}
	
	/// <summary>
	/// Secondary objects get no spawn particle and no lifetime; their target is the child's own
	/// world position raised by yDiffToTarget, so a child at y = 2 with yDiffToTarget 3 aims for y
	/// = 5.
	/// </summary>
	public void createSecondaryBonusForLevel(Transform GenerationPosition, BONUSAMOUNTTYPE eBonusType , eSecondaryBonusAnimType AnimType ,float yDiffToTarget , float Speed )
	{
		_InstantiatedObj = Instantiate (_gscoringGameObject, GenerationPosition.position, Quaternion.identity) as GameObject;
		_InstantiatedObj.transform.eulerAngles = GenerationPosition.eulerAngles;
		_InstantiatedObj= _InstantiatedObj.transform.GetChild(0).gameObject;
		_InstantiatedObj.GetComponent<BonusObjectHandler> ()._targetPos = GenerationPosition.position;
		_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._eBONUSAMOUNTTYPE = eBonusType;
		// Takes the child's position, not GenerationPosition, as the base before the vertical
		// offset is added.
		_InstantiatedObj.GetComponent<BonusObjectHandler>()._targetPos = _InstantiatedObj.transform.position;
		_InstantiatedObj.GetComponent<BonusObjectHandler>()._targetPos.y +=yDiffToTarget;
		_InstantiatedObj.GetComponent<BonusObjectHandler>()._SpeedToAnimateForSecondaryObjects = Speed;
		setBonusProps (eBonusType);

					_InstantiatedObj.GetComponent<BonusObjectHandler> ()._eObjType = ObjType.SecondBonusObjects;
					_InstantiatedObj.GetComponent<BonusObjectHandler>()._SecondaryBonusAnimType = AnimType;
				

	}

	/// <summary>
	/// Maps each bonus type to its inspector entry; a type matching no branch leaves the handler's
	/// _CurElements as it came from the prefab.
	/// </summary>
	private void setBonusProps(BONUSAMOUNTTYPE eBonusType)
	{
		if (eBonusType == BONUSAMOUNTTYPE._100score) {
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _100Elements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._300score)
		{
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _300Elements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._500score)
		{
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _500Elements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._1000score)
		{
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _1000Elements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._3000score)
		{
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _3000Elements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._5000score)
		{
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _5000Elements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._10000score)
		{
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _10000Elements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._BombElement)
		{
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _BombElement;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._SplitterElement)
		{
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _SplitterElement;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._Add3Balls)
		{
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _Add3Balls;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._Add5Balls)
		{
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _Add5Balls;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._ScoreMultiplier)
		{
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _ScoreMultiplierElements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._FlightDirection)
		{
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _FlightDirectionElements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._LaternLight)
		{
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _LaternElements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._TrafficCircle)
		{
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _TrafficCircleElements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._ParachuteType1)
		{

			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _ParachuteType1Elements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._ParachuteType2)
		{

			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _ParachuteType2Elements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._ParachuteType3)
		{
			
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _ParachuteType3Elements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._ParachuteType4)
		{
			
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _ParachuteType4Elements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._DholParachute)
		{
			
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _DholParachuteElements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._Holi1India)
		{
			
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _Holi1Elements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._Holi2India)
		{
			
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _Holi2Elements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._Holi3India)
		{
			
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _Holi3Elements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._Kites1)
		{
			
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _Kites1Elements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._Kites2)
		{
			
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _Kites2Elements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._Kites3)
		{
			
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _Kites3Elements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._LaternIndia1)
		{
			
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _LaternIndia1Elements;
		}
		else if(eBonusType == BONUSAMOUNTTYPE._LaternIndia2)
		{
			
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _LaternIndia2Elements;
		}
				else if(eBonusType == BONUSAMOUNTTYPE._LaternIndia3)
		{
			
			_InstantiatedObj.GetComponent<BonusObjectHandler> ()._cBONUSPROPERTIES._CurElements = _LaternIndia3Elements;
		}
	}

	/// <summary>
	/// scoreStatus is written even for a score of 0, but text is only spawned for nonzero scores;
	/// the world position is converted to viewport coordinates because GUIText is placed in 0 to 1
	/// screen space.
	/// </summary>
	public void createScoreText(int score , Vector3 posToCreate , Color initialColor)
	{


		_sGameManager.scoreStatus = score;
		if (score != 0) {
						_InstantiatedObj = Instantiate (_gscoreText, Camera.main.WorldToViewportPoint (posToCreate), Quaternion.identity)
								as GameObject;
						_InstantiatedObj.guiText.text = "" + score;
				}
	}

	/// <summary>
	/// The particle prefab spawns at its own stored position, and the popup is placed at
	/// posToCreate unconverted, tinted with initialColor.
	/// </summary>
	public void CreateDirectScore(int score , Vector3 posToCreate,Color initialColor)
	{
		Instantiate(_GScoreParticles);
		_InstantiatedObj = Instantiate (_gscorepopupText, posToCreate, Quaternion.identity)
				as GameObject;
		_InstantiatedObj.guiText.text = "" + score;
		_InstantiatedObj.guiText.color = initialColor;
		_sGameManager.scoreStatus = score;
	}
	void createBalloon()
	{
		
		// Uses the prefab's own stored position and rotation.
		Instantiate (_gBallon);
	}

	/// <summary>
	/// Records the current Time.time and the delay for TimerCount to compare in RunTimer; calling
	/// again before the balloon spawns restarts the wait with the new values.
	/// </summary>
	public void createBallonDummy(float delaytime)
	{
		BalloonTimer.isTimerRunning = true;
		BalloonTimer.StartTimerValue = Time.time;
		BalloonTimer.TimerNeededValue = delaytime;
	}
	void createcar()
	{

		// Uses the prefab's own stored position and rotation.
		Instantiate (_gcar);
	}
	
	/// <summary>
	/// Same timer arming as createBallonDummy, but for the car.
	/// </summary>
	public void createCarDummy(float delaytime)
	{
		CarTimer.isTimerRunning = true;
		CarTimer.StartTimerValue = Time.time;
		CarTimer.TimerNeededValue = delaytime;
	}

	/// <summary>
	/// Disabling the behaviour stops FixedUpdate, so neither timer is polled until Resume or Quit
	/// re-enables it.
	/// </summary>
	private void Pause()
	{
		enabled = false;
	}
	
	private void Resume()
	{
		enabled = true;
	}
	
	/// <summary>
	/// Re-enables the component because a game over may have left it disabled, and fresh timers
	/// drop any balloon or car spawn still waiting.
	/// </summary>
	private void Quit()
	{
		enabled = true;
		CarTimer = new TimerCount();
		BalloonTimer = new TimerCount();
	}
}
