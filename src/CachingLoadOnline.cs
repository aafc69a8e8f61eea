using UnityEngine;
using System.Collections;

public class CachingLoadOnline : MonoBehaviour
{
	private AssetBundle bundle;
	public bool isCached;
	public int version;
	private Material mat;
	public string RootURL;
	
	private string BundleURL;
	public string androidURL; //nosso 
	public string iosURL; //nada
	public string wp8URL; //drive
	
	private WWW www;
	public bool clicked;
	private string[] lvlName;
	private string[] dropboxDownload; //dropbox 1
	private string[] dropboxDownload2; //dropbox 2
	public int downloadErrorCounter; //tentativas de download
	public int initialDownloadError;
	public int indexDownloading;
	public int lastLevelClicked;
	public bool buyLocked; //controla quando uma de qualquer fase esta abaixo do aprovado

	public void Awake(){
		BundleURL = androidURL;
		
		//lista de bundles em nosso server
		lvlName = new string[10];
		lvlName[0] = "lvl1_FavelaRoff"; //OK
		lvlName[1] = "lvl2_FavelaBeach"; //OK
		lvlName[2] = "lvl3_JapanBridge"; //OK
		lvlName[3] = "lvl4_JapanMountain"; //OK
		lvlName[4] = "lvl5_CityBuilding"; //OK
		lvlName[5] = "lvl6_CityStone"; //OK
		lvlName[6] = "lvl7_CityNightBuilding"; //OK
		lvlName[7] = "lvl8_CityNightStreet"; //OK
		lvlName[8] = "lvl9_PakistanHouse"; //OK
		lvlName[9] = "lvl10_PakistanTower"; //OK
		
		//lista de bundles dropbox 1
		dropboxDownload = new string[10];
		dropboxDownload[0] = "https://www.dropbox.com/s/examplea01/lvl1_FavelaRoff.unity3d?dl=1"; // OK
		dropboxDownload[1] = "https://www.dropbox.com/s/examplea02/lvl2_FavelaBeach.unity3d?dl=1"; //OK
		dropboxDownload[2] = "https://www.dropbox.com/s/examplea03/lvl3_JapanBridge.unity3d?dl=1"; // OK
		dropboxDownload[3] = "https://www.dropbox.com/s/examplea04/lvl4_JapanMountain.unity3d?dl=1"; //OK
		dropboxDownload[4] = "https://www.dropbox.com/s/examplea05/lvl5_CityBuilding.unity3d?dl=1"; // OK
		dropboxDownload[5] = "https://www.dropbox.com/s/examplea06/lvl6_CityStone.unity3d?dl=1"; //OK
		dropboxDownload[6] = "https://www.dropbox.com/s/examplea07/lvl7_CityNightBuilding.unity3d?dl=1"; //OK
		dropboxDownload[7] = "https://www.dropbox.com/s/examplea08/lvl8_CityNightStreet.unity3d?dl=1"; // OK
		dropboxDownload[8] = "https://www.dropbox.com/s/examplea09/lvl9_PakistanHouse.unity3d?dl=1"; //OK
		dropboxDownload[9] = "https://www.dropbox.com/s/examplea10/lvl10_PakistanTower.unity3d?dl=1"; //OK

		//lista de bundles dropbox 2
		dropboxDownload2 = new string[10];
		dropboxDownload2[0] = "https://www.dropbox.com/s/exampleb01/lvl1_FavelaRoff.unity3d?dl=1"; //OK
		dropboxDownload2[1] = "https://www.dropbox.com/s/exampleb02/lvl2_FavelaBeach.unity3d?dl=1"; //OK
		dropboxDownload2[2] = "https://www.dropbox.com/s/exampleb03/lvl3_JapanBridge.unity3d?dl=1"; //OK
		dropboxDownload2[3] = "https://www.dropbox.com/s/exampleb04/lvl4_JapanMountain.unity3d?dl=1"; //OK
		dropboxDownload2[4] = "https://www.dropbox.com/s/exampleb05/lvl5_CityBuilding.unity3d?dl=1"; //OK
		dropboxDownload2[5] = "https://www.dropbox.com/s/exampleb06/lvl6_CityStone.unity3d?dl=1"; //OK
		dropboxDownload2[6] = "https://www.dropbox.com/s/exampleb07/lvl7_CityNightBuilding.unity3d?dl=1"; //OK
		dropboxDownload2[7] = "https://www.dropbox.com/s/exampleb08/lvl8_CityNightStreet.unity3d?dl=1"; //OK
		dropboxDownload2[8] = "https://www.dropbox.com/s/exampleb09/lvl9_PakistanHouse.unity3d?dl=1"; //OK
		dropboxDownload2[9] = "https://www.dropbox.com/s/exampleb10/lvl10_PakistanTower.unity3d?dl=1"; //OK
		
		PlayerPrefs.SetInt("0fase", 1);
	}
	
	public IEnumerator ButtonClicked (int indexLevel) {
		
		//escolha de servidor
		if(downloadErrorCounter == 0){
			BundleURL = RootURL + "/"+lvlName[indexLevel]+".unity3d";
			clicked = true;
		}
		else if(downloadErrorCounter == 1){
			BundleURL = dropboxDownload[indexLevel];
			clicked = true;
		}
		else if(downloadErrorCounter == 2){
			BundleURL = dropboxDownload2[indexLevel]; 
			clicked = true;
		}
		else{ //nenhum servidor com versão online!
			if(!isCached)
				clicked = false;
			// BundleURL still names the last source tried, possibly another level's bundle.
			yield break;
		}
		// Wait for the Caching system to be ready
		while (!Caching.ready)
		yield return null;
	
		// Load the AssetBundle file from cache using the caching system.
		using(www = WWW.LoadFromCacheOrDownload (BundleURL, version))
		{
			indexDownloading = indexLevel;
			yield return www;

			if (www.error != null) {
				if(downloadErrorCounter < 3){
					downloadErrorCounter++;
					StartCoroutine(ButtonClicked (indexLevel)); //tenta baixar da proxima pagina se diferente de erro
				}
			} else {
				//faz o rendersettings funcionar
				bundle = www.assetBundle;
	
				yield return bundle;
				
				AssetBundleRequest abr = www.assetBundle.LoadAssetAsync(lvlName[indexLevel],typeof(Material));
				yield return abr;
				
				mat = abr.asset as Material;
				
				bundle.Unload(false);
				
				if(PlayerPrefs.GetInt(indexDownloading.ToString()+"fase") == 1){
					if (Caching.IsVersionCached(BundleURL, version)){
						isCached = true;
					}
					
					if(isCached){
						if(indexDownloading == indexLevel){
							RenderSettings.skybox = mat;
						}
						isCached = false;		
					}
				}
			}
		}
	}
	
	public void RefreshBundle(int index){
		if(downloadErrorCounter == 0){
			BundleURL = RootURL + "/"+lvlName[index]+".unity3d";	
		}
		else if(downloadErrorCounter == 1){
			BundleURL = dropboxDownload[index];	
		}
		else if(downloadErrorCounter == 2){
			BundleURL = dropboxDownload2[index];	
		}
	
	}
	
	void Update(){
		//cache clean botão temp
		if(Input.GetKeyDown("b")){
			Caching.CleanCache();
		}
	}
	
	public void ApplyChanges(int index){
		RefreshBundle(index);
		
		//se estiver na cache, usar para o skybox
		if (Caching.IsVersionCached(BundleURL, version)){
			isCached = true;
			clicked = false;	
			StartCoroutine(ButtonClicked (index));
		}else{ //nao esta em cache e esta online. baixe
			isCached = false;
		}
		
		//nao estou chamando o skybox do ButtonClicked, mas do bundle que está na cache.
		if(www != null && !clicked){
			RenderSettings.skybox = mat;
		}
	}
	
	public void LocateStageDownload(bool download){
		for (int a = 0; a < lvlName.Length; a++ ){
			int p = PlayerPrefs.GetInt(a.ToString()+"fase");
			
			if(p == 2){
				buyLocked = true;
				if(download){
					StartCoroutine(ButtonClicked (a));
				}
				break;
			}
			buyLocked = false;
		}
	} //passa por todas as fazes, e se reconhecer uma fase com status 2, retorna true no buyLocked, senao é false, assim funciona liftado/locked
}
