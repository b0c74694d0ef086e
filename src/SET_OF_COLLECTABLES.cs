/*
 * Serializable settings for one set of collectables: delays, lifetime, target height offset,
 * animation speed and type, plus per-collectable properties.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class SET_OF_COLLECTABLES
{
	public float _InitialDelay;
	public float _LifeTimeOfCollectable;
	public float _YDiffForTarget;
	public float _SpeedToAnimate;
	public int _TimeDelayForNextSet = 3;
	public eSecondaryBonusAnimType _SecondaryBonusAnimType;
	public bool _IsRotationObjCreated;
	public List<COLLECTABLE_PROPS> Collectable_Props;
}
