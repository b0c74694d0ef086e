/*
 * Fills each level entry's objective text and star texture from GUIHandler, taken from GameManager
 * or, when there is none, from the main camera.
 */
using UnityEngine;

public class TextSelectionHandler : MonoBehaviour 
{
	public LevelsDetails[] _currentLevelDetails;
	
	private GUIHandler  _sGUIHandler;
	
	public int startingLevelIndex;
	
	public bool setLevelIndexes;
	
	// Use this for initialization
	void Start () 
	{
		if(GameManager.instance != null)
			_sGUIHandler = GameManager.instance._sGUIHandler;
		else
			_sGUIHandler = Camera.main.GetComponent<GUIHandler>();
		
		for(int i=0; i < _currentLevelDetails.Length; i++)
		{
				// Each entry's LevelIndex, not its array position, selects the objective and star
				// data.
				_currentLevelDetails[i].setobjectiveInPackSelection = false;
				_currentLevelDetails[i]._ObjectiveInPackSelection.guiText.text = _sGUIHandler.getObjectiveforPackSelection(_currentLevelDetails[i].LevelIndex);				
				_currentLevelDetails[i]._LevelBGWithStar.guiTexture.texture = _sGUIHandler.getStarsAchievedTexture(_currentLevelDetails[i].LevelIndex);
		}
	}
}
