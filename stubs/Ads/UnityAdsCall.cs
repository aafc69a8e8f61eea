// Stand-in for the Unity Ads call script: ad services are not rebuilt; a rewarded video shown counts as watched to the end.
using UnityEngine;

public class UnityAdsCall : MonoBehaviour
{
	public bool videoDone;

	public void ShowVideo()
	{
		videoDone = true;
	}
}
