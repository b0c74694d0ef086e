/*
 * Serializable lists of bonus amount types and generating point transforms.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class COLLECTABLE_PROPS {

	public List<BONUSAMOUNTTYPE> eBonusValue; 
	public List<UnityEngine.Transform> _GeneratingPoint;
}
