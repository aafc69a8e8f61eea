using UnityEngine;
using UnityEngine.UI;

public class KiteSync : Photon.MonoBehaviour {

	NetworkManager scrNetManager;
	
	float syncTime = 0f;
	float lastSyncTime = 0f;
	float syncDelay = 1f;
	
	Vector3 startPos;
	Vector3 actualPos;
	Quaternion startRot;
	Quaternion actualRot;
	
	Rigidbody rb;
	Renderer kiteRender;
	
	public bool captured = false;
	
	Transform aim;
	Transform linePosition;
	Transform mainCam;
	
	Camera cam;
	
	public bool hasTail = false;
	public bool gotCut = false;

	public GameObject prefabKiteName;
	public Text kiteName;
		
	CanvasScaler canvasScaler;
	float pixelAdjustment;
	
	public int kiteIndex;
	
	GameObject checkOnline;
	
	public Text guiKiteName;
	
	float usefulPart;
	
	void Awake(){
		// The first update's delay counts from the kite's creation, not from the game's start.
		lastSyncTime = Time.time;
		checkOnline = GameObject.Find("/Canvas/NetworkMenu");
		
		if(checkOnline == null){
			GetComponent<KiteSync>().enabled = false;
		}
	}

	// Use this for initialization
	void Start () {
		usefulPart = Screen.height / (480f * Screen.width / 800.0f); //fix para pegar a proporção de janelas diferentes (480f é o tamanho da tela do android)
		usefulPart *= 480.0f;
		gotCut = false;
		captured = false;
		
		scrNetManager = GameObject.Find("/Canvas/NetworkMenu").GetComponent<NetworkManager>();
		
		actualPos = transform.position;
		actualRot = transform.rotation;
		
		startPos = transform.position;
		startRot = transform.rotation;
		
		rb = GetComponent<Rigidbody>();
		
		aim = transform.FindChild("cutArea");
		linePosition = transform.Find("kiteNew/LinePosition");
		
		mainCam = GameObject.Find("_MainCamera").transform;
		cam = mainCam.GetComponent<Camera>();
		
		canvasScaler = GameObject.Find("/Canvas").GetComponent<CanvasScaler>();
		pixelAdjustment = (Screen.height - canvasScaler.referenceResolution.y) * 0.1f;
		
		kiteRender = transform.Find("kiteNew/Render").GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if (!photonView.isMine && scrNetManager.isOnline && !captured) {
			syncTime += Time.deltaTime;
			
			transform.position = Vector3.Lerp(transform.position, actualPos, 5 * Time.deltaTime);
			transform.rotation = Quaternion.Slerp(transform.rotation, actualRot, 10 * Time.deltaTime);

		} 
	}
	
	void LateUpdate(){
		if(guiKiteName != null && !gotCut){
			if(kiteRender.isVisible){
				Vector2 np = cam.WorldToViewportPoint(transform.position);
				np.x *= 800.0f;
				np.y = (np.y + 0.06f) * usefulPart;
				guiKiteName.rectTransform.anchoredPosition = np;
			}
			else{
				guiKiteName.rectTransform.anchoredPosition = new Vector2(-5, -5);
			}
		}
		
	}
	
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info){
		if(!captured){
			if (stream.isWriting) {
				stream.SendNext(transform.position);
				stream.SendNext(transform.rotation);
				stream.SendNext(rb.velocity);
			}else{	
				actualPos = (Vector3)stream.ReceiveNext();
				actualRot = (Quaternion)stream.ReceiveNext();
				Vector3 syncVelocity = (Vector3)stream.ReceiveNext();
				
				startPos = transform.position;
				startRot = transform.rotation;
				
				syncTime = 0f;
				syncDelay = Time.time - lastSyncTime;
				lastSyncTime = Time.time;
				
				actualPos += syncVelocity * syncDelay;
			}
		}
	}
	
	void OnPhotonInstantiate(){
		Invoke( "playerOrBot", 0.1f ); //assim nao da o erro dele, nem percebo que nao pode, e 0.1 segundos consegue contar os pacotes dos bots
	}
	
	void playerOrBot(){ 
		PhotonView pv = GetComponent<PhotonView>();
		NetworkManager scrNetManager = GameObject.Find("/Canvas/NetworkMenu").GetComponent<NetworkManager>();
		bool bot = pv.isSceneView;
		
		if(pv.isMine || (PhotonNetwork.isMasterClient && bot)){ // os bots serao instanciados no script do kite, por isso controlo apenas os do master client
			
			scrNetManager.newKiteHasBeenInstantiated(pv.viewID, bot, transform.name); //nome do boneco q esta correno, nome do meu kite
		}
	}
}
