/*
 * The Online scene's kite pools and patterns, on /Canvas/MainScript beside Atributes and SaveLoad.
 * The host fills them as the scene would have: the pools hold kite indexes into
 * Atributes.kiteArray (common kites for bots and prize rolls, rare kites for prize rolls), and the
 * patterns hold one texture per texture index (Kite.textureIndex).
 */
using UnityEngine;

public class MainOnline : MonoBehaviour
{
	/// <summary>
	/// Common kites: indexes into Atributes.kiteArray. Bots fly one of these, and the prize roll
	/// draws its common kites from here.
	/// </summary>
	public int[] normalKites;
	/// <summary>
	/// Rare kites: indexes into Atributes.kiteArray, drawn by the prize roll.
	/// </summary>
	public int[] bonusKites;
	/// <summary>
	/// Kite patterns by texture index, so a kite's look is allKitePatterns[kite.textureIndex].
	/// </summary>
	public Texture2D[] allKitePatterns;
}
