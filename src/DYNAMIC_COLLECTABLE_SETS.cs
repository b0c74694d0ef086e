/*
 * Serializable holder for a list of collectable sets.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class DYNAMIC_COLLECTABLE_SETS
{
	public List<SET_OF_COLLECTABLES> Set_Of_Collectables;
}
