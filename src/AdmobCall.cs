/*
 * An empty MonoBehaviour that imports the Google Mobile Ads API.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class AdmobCall : MonoBehaviour {

}
