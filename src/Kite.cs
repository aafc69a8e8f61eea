/*
 * Holds one kite's model and texture indices, stats, rarity, three name strings, price, and
 * material offset and tiling.
 */
using UnityEngine;

[System.Serializable]
public class Kite
{
	public int modelIndex;
	public int textureIndex;
	//Status
	public float velocity;
	public float cutPower;
	public float resistence;
	public int rarity;
	public string name;
	public string nome;
	public string nombre;
	public float price;

	public Vector2 matOffset;
	public Vector2 matTiling;
}
