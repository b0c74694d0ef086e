/*
 * Caches shared references for street scoring objects: InitElements reads the game manager, its
 * country's street handler, bonus creator and power-up controller.
 */
using UnityEngine;

public class SAScoringObjects : ScoringObjectsUtiliser
{
	public SAStreetHandler _sSAStreetHandler;
	
	public void  InitElements()
	{
		sGameManager=GameManager.instance;
		_sSAStreetHandler=sGameManager._instantiatedCountry.GetComponent<SAStreetHandler>();
		_sBonusObjectCreator=sGameManager._sBonusObjectsCreator;
		sPowerUpController=sGameManager.sPowerUpController;
	}
}
