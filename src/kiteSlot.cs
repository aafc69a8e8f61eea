/*
 * Serializable slot data: a has-kite flag and a quantity.
 */
using UnityEngine;

[System.Serializable]
public class kiteSlot  {
	public bool hasKite;
	public int quant;
}
