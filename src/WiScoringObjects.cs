/*
 * Caches the manager, street handler, bonus creator and power-up controller for subclasses; each
 * shown subclass calls InitElements in Start.
 */
using UnityEngine;

public class WiScoringObjects:ScoringObjectsUtiliser {

		public WiStreetHandler _sWiStreetHandler;

		public void InitElements(){
				sGameManager = GameManager.instance;
				_sWiStreetHandler = sGameManager._instantiatedCountry.GetComponent<WiStreetHandler> ();
				_sBonusObjectCreator = sGameManager._sBonusObjectsCreator;
				sPowerUpController = sGameManager.sPowerUpController;
		}

}
