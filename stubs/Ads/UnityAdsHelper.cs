// Stand-in for the Unity Ads helper script: ad services are not rebuilt; connecting always finds a rewarded video ready.
using UnityEngine;

public class UnityAdsHelper : MonoBehaviour
{
	public bool videoReady;

	public void TryConnect()
	{
		videoReady = true;
	}
}
