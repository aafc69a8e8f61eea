/*
 * Only holds game-over and main-menu button references; it has no methods.
 */
using UnityEngine;

public class showInterstitial : MonoBehaviour
{
	public GameObject gameOverButton;

	public GameObject mainMenuButton;
}
