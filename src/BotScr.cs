/*
 * Drives one computer-controlled kite. FixedUpdate steers its Rigidbody with torque and forces.
 * Repeating Invoke timers switch it between wandering, hunting and avoiding the player. Each
 * frame, CutTimer runs a cut duel by comparing the two kites' cut areas in viewport space. Once
 * cut, the kite falls and can be captured by the player's crosshair touching its body or tail.
 * DestroyKite then removes it and asks the main script for a replacement. Timer callbacks share
 * many fields, so GoLeft and GoRight timers are cancelled before each new command to keep them
 * from stacking.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class BotScr : MonoBehaviour {
	
	/// <summary>
	/// Filled once in Start by scene lookups and read throughout.
	/// </summary>
	private mainScript mainScr;
	private KiteControl playerScr;
	private SaveLoad saveLoad;
	private Stats scrStats;
	private ScrMenu scrMenu;

	private Transform gameCamera;
	private Camera cam;
	/// <summary>
	/// Plays the "cutted" and "doNothing" states, and is stopped when the kite lands.
	/// </summary>
	public Animator anim;
	/// <summary>
	/// Passed to saveLoad.GetKite when a captured kite is clicked, and added back to one of the
	/// main script's sort lists in CallRespaw.
	/// </summary>
	public int kiteIndex;

	private GameObject kite;
	private Rigidbody kiteR;
	private Texture2D kitePat;
	private Transform playerKite;
	/// <summary>
	/// Found in Awake; when the NetworkMenu object exists, this script disables itself, and
	/// OnCollisionEnter ignores ground hits.
	/// </summary>
	private GameObject network;

	public Transform kiteCenter;
	public Transform kiteObj;
	public Renderer kiteRenderer;

	/// <summary>
	/// Set in the inspector; when true, Start builds tParts tail segments and uses a stronger
	/// upright torque.
	/// </summary>
	public bool hasTail;
	public Transform tailCenter;
	public Transform tailPart;
	private GameObject tailObj;
	/// <summary>
	/// Sized from the static tParts, which is initialised before any instance field, so it holds 12
	/// slots. Index tParts - 1 hangs at the kite and index 0 is the far end.
	/// </summary>
	private Transform[] arrayParts = new Transform[tParts];
	/// <summary>
	/// partNumber is only a loop cursor in MoveTail. partGrabbed is the tail segment pinned to the
	/// player's crosshair, and MoveTail treats -1 as no segment held.
	/// </summary>
	private int partNumber, partGrabbed;
	/// <summary>
	/// True while the kite is within 50 units of the player's kite; when it turns false, LateUpdate
	/// collapses every segment onto the tail root once.
	/// </summary>
	private bool enableTail;
	private Material tailMaterial;
	/// <summary>
	/// CutTimer tests only segments 2 to 10 of these 12 for capture.
	/// </summary>
	private static int tParts = 12;

	/// <summary>
	/// Direction of the sideways sway MoveTail gives a cut kite's tail.
	/// </summary>
	private bool turningRight;
	
	/// <summary>
	/// Strength of the torque that turns the kite upright: 5 with a tail, 1 without.
	/// </summary>
	private int returnValue;
	private int windForce;
	private int pullForce = 30;
	private float distanceFromCamera;
	/// <summary>
	/// Movement keeps the kite between 49 and 51 units from the camera, pushing it by 10 whenever
	/// it leaves that band.
	/// </summary>
	private float camToKiteDistance = 50f;
	/// <summary>
	/// Rate multiplier for turning the kite to face the camera.
	/// </summary>
	private int speedAdjust = 1;
	/// <summary>
	/// Adds upward force in Movement. Set by DoCommand and Hunt; cleared above height 120 and in
	/// HideTarget.
	/// </summary>
	private bool powerPull;
	
	/// <summary>
	/// cutPower divided by the player's cutResistence sets how fast this kite cuts the player, and
	/// the player's cutPower over cutResistence sets the reverse.
	/// </summary>
	public float speed;
	public float cutPower;
	public float cutResistence;

	/// <summary>
	/// Copies taken in Survivor mode before the score-based scaling in Start.
	/// </summary>
	public float oriSpeed;
	public float oriPower;
	public float oriResistence;
	
	/// <summary>
	/// Set by CutKite; from then on the kite drops, stops steering, and becomes capturable.
	/// </summary>
	public bool cutted;	
	private bool captured;
	private bool hunting;
	private bool enableCut;
	private bool onGround;
	/// <summary>
	/// Turned on one second after the cut by EnableCapture, so a capture cannot land in the same
	/// moment as the cut.
	/// </summary>
	private bool captureEnable;
	private bool runOut;
	private bool twistLines;
	
	/// <summary>
	/// Screen-pixel position used to place the capture button over the falling kite.
	/// </summary>
	private Vector2 pxBotPos;
	/// <summary>
	/// Viewport positions of both cut areas, refreshed in Update only while the player can still
	/// play; Hunt, AvoidPlayer and RunOutOfScreen read them.
	/// </summary>
	private Vector2 vpPlayerPos;
	private Vector2 vpBotPos;
	private bool huntRight;
	private bool huntUp;

	private AudioSource mainAudio;
	public AudioClip audioGotcha, audioCut;
	
	public Transform cutFX, cutPos, gotFX;
	private LineRenderer line;
	/// <summary>
	/// linePosition is the line's attachment on the kite model; carretelPosition is one of two
	/// camera children, chosen once in Start.
	/// </summary>
	private Transform linePosition, carretelPosition;

//para cutagem
	private Transform cutArea, myCutArea, playerCutArea;
	private Vector2 myCutPos;
	/// <summary>
	/// Viewport distance within which the two cut areas count as touching and cut progress starts.
	/// </summary>
	private float cutDistance = 0.1f;
	
	/// <summary>
	/// The line turns red while this kite is hunting the player.
	/// </summary>
	private Color lineColorNormal = Color.white, lineColorEnemy = new Color32(200, 0, 0, 255);

	private Transform crosshair;
	/// <summary>
	/// The crosshair materials' texture offset is stepped in quarters to show cut progress.
	/// </summary>
	private Material crossMat;
	private Transform playerCrosshair;
	private Material playerCrossMat;

	/// <summary>
	/// True while the cut areas are within cutDistance; CutKite does nothing unless it is set.
	/// </summary>
	private bool nearPlayer;
	/// <summary>
	/// Progress values that reach completion at 1: cutTimeBot for the player cutting this kite,
	/// cutTimePlayer for this kite cutting the player.
	/// </summary>
	private float cutTimeBot, cutTimePlayer; 
	private bool cuttingPlayer, beingCutted;
	private float percCutting;
	/// <summary>
	/// True while the cut areas are within 0.06, the closer range a special cut needs.
	/// </summary>
	private bool especialCut;
	/// <summary>
	/// Last progress quarter announced, so each progress sound plays once per duel.
	/// </summary>
	private int countCutProg;
	public AudioClip cutProg1, cutProg2, cutProg3;
//fim da cutagem

	private Button clickKiteCutBt;
	/// <summary>
	/// Button moved over a captured kite; clicking it sets mainScr.captureClicked, which Update
	/// polls.
	/// </summary>
	private Image clickKiteCut;

	/// <summary>
	/// A disabled component never receives Start, Update or FixedUpdate, so under the network menu
	/// the bot stays inert.
	/// </summary>
	void Awake (){
		network = GameObject.Find("/Canvas/NetworkMenu");
		if(network != null) GetComponent<BotScr>().enabled = false;
	}

	// Use this for initialization
	void Start (){
		// Every lookup uses fixed scene paths and component names, which the scene must provide.
		scrMenu = GameObject.Find("Canvas/_MainScript").GetComponent<ScrMenu>();
		saveLoad = GameObject.Find("/Canvas/_MainScript").GetComponent("SaveLoad") as SaveLoad;
		scrStats = GameObject.Find("/Canvas/_MainScript").GetComponent(typeof(Stats)) as Stats;
		mainScr = GameObject.Find("/Canvas/_MainScript").GetComponent(typeof(mainScript)) as mainScript;
		playerScr = GameObject.Find("/_playerKite").GetComponent("KiteControl") as KiteControl;
		gameCamera = GameObject.Find("/_MainCamera").transform;
		cam = GameObject.Find("_MainCamera").GetComponent("Camera") as Camera;
		mainAudio = (AudioSource)GameObject.Find("/Canvas/_MainScript").transform.GetComponent(typeof(AudioSource));
		
		playerKite = playerScr.transform;
		kite = this.gameObject;
		kiteR = kite.GetComponent<Rigidbody>();
		// Kept so the tail material can use the same texture as the kite.
		kitePat = (Texture2D)kiteRenderer.material.mainTexture;
		
		if(hasTail){
			// The tail lives in its own root object rather than under the kite, so it is destroyed
			// separately wherever the kite is.
			tailObj = new GameObject();
			tailObj.transform.name = "tailBot";
			tailObj.transform.tag = "BootTail";
			GetTailParts();
		}

		// windForce is 3 either way; only the upright torque differs.
		if(hasTail){
			returnValue = 5;
			windForce = 3;
		}else{
			returnValue = 1;
			windForce = 3;
		}

//cutagem
		cutArea = transform.Find("cutArea");
		// The kite and the player's kite must both have cutArea/area and cutArea/crosshair
		// children.
		myCutArea = transform.Find("cutArea/area");
		crosshair = transform.Find("cutArea/crosshair");
		crossMat = crosshair.GetComponent<Renderer>().material;
		playerCutArea = playerKite.Find("cutArea/area");
		playerCrosshair = playerKite.Find("cutArea/crosshair");
		playerCrossMat = playerCrosshair.GetComponent<Renderer>().material;
//fim cutagem

		clickKiteCut = GameObject.Find("/Canvas/GamePlay/click_kiteCut").GetComponent("Image") as Image;
		// Kept non-interactable until a cut kite has been captured.
		clickKiteCutBt = GameObject.Find("/Canvas/GamePlay/click_kiteCut").GetComponent("Button") as Button;
		clickKiteCutBt.interactable = false;

		line = transform.GetComponent<LineRenderer>();
		// Line width is 0.02 at the reel end and 0.04 at the kite.
		line.SetWidth(.02f,.04f);
		// Placeholder start point; Update sets the real endpoints every frame.
		line.SetPosition(0, new Vector3(-167.5f, 71, 240.3f));

		// Chosen once: Carretel3 when the player's kite is level with or to the right of the bot,
		// otherwise Carretel2.
		if(playerKite.position.x >= transform.position.x) carretelPosition = gameCamera.FindChild("Carretel3").transform;
		else carretelPosition = gameCamera.FindChild("Carretel2").transform;
		
		linePosition = kiteObj.transform.FindChild("LinePosition").transform;

		// Every branch, default included, leaves speed unchanged and raises cutPower by 20%, so a
		// cutPower of 10 becomes 12 whatever lastLevel holds.
		if(mainScr.gameMode == "TimeMode"){
            int levelPlayed = PlayerPrefs.GetInt("lastLevel");
            switch(levelPlayed){
				case 0:
                    speed *= 1f;
                    cutPower *= 1.2f;
                    break;
                case 1:
                    speed *= 1f;
					cutPower *= 1.2f;
                    break;
                case 2:
                    speed *= 1f;
					cutPower *= 1.2f;
                    break;
                default:
                speed *= 1f;
                cutPower *= 1.2f;
                break;
            }
		}
		
		// Originals are saved first. Scores below 5 change nothing, scores 5 to 9 raise speed and
		// cutPower by 10%, and 10 or more raises only cutPower by 50%, e.g. 10 to 15.
		if (mainScr.gameMode == "SurvivorMode"){
			if (mainScr.score < 1){
				oriSpeed = speed;
				oriPower = cutPower;
				oriResistence = cutResistence;
				speed *= 1f;
				cutPower *= 1f;
			}else if (mainScr.score < 3){
				oriSpeed = speed;
				oriPower = cutPower;
				oriResistence = cutResistence;
				speed *= 1f;
				cutPower *= 1f;
			}else if (mainScr.score < 5){
				oriSpeed = speed;
				oriPower = cutPower;
				oriResistence = cutResistence;
				speed *= 1f;
				cutPower *= 1f;
			}else if (mainScr.score < 10){
				oriSpeed = speed;
				oriPower = cutPower;
				oriResistence = cutResistence;
				speed *= 1.1f;
				cutPower *= 1.1f;
			}else{
				oriSpeed = speed;
				oriPower = cutPower;
				oriResistence = cutResistence;
				cutPower *= 1.5f;
			}
			
		}
		
		// Wandering starts at once and repeats every second, but only when tutorialStep is -1.
		if(scrMenu.tutorialStep == -1) InvokeRepeating ("SortMove",0,1);

	}

	/// <summary>
	/// Physics steering stops once the kite is captured or grounded; LateUpdate or MoveTail then
	/// place it.
	/// </summary>
	public virtual void FixedUpdate (){
		if(!captured && !onGround) Movement();
	}

	/// <summary>
	/// Runs after physics so the position corrections here are not overwritten the same frame.
	/// </summary>
	public virtual void LateUpdate (){
		// Soft ceiling: above 120 the kite sinks 0.1 per frame and loses its upward pull.
		if (transform.position.y > 120) {
			transform.position = new Vector3(transform.position.x, (transform.position.y - 0.1f), transform.position.z);
			powerPull = false;
		}
		if(playerKite != null){
			// Beyond 50 units the segments are stacked on the tail root and carried along, instead
			// of simulated.
			if(hasTail){
				if(Vector3.Distance(transform.position, playerKite.position) < 50){
					enableTail = true;
					MoveTail();
				}else{
					if(enableTail){
						for(int m = 0; m < tParts; m++) tailObj.transform.GetChild(m).position = tailObj.transform.position;
						enableTail = false;
					}
					tailObj.transform.position = transform.position;
				}
			}else if(captured){
				// A captured kite without a tail is held straight ahead of the camera at its
				// current distance and turned toward the player's tail rotation.
				Vector3 kitePos = gameCamera.position + gameCamera.forward * distanceFromCamera;
				kite.transform.position = kitePos;
				kite.transform.rotation = Quaternion.Slerp(kite.transform.rotation, playerScr.tailCenter.rotation, 3 * Time.deltaTime);
			}
		}
	}

	/// <summary>
	/// Measured first because the tail code and the capture placement read it this frame.
	/// </summary>
	public virtual void Update (){
		distanceFromCamera = Vector3.Distance(kite.transform.position, gameCamera.position);
		
		if (!cutted){
			// && binds before ||, so SortMove restarts when the kite is above 100 and not heading
			// down, or below 70 and not heading up. Restarting with zero delay makes it choose at
			// once.
			if (!goDown && transform.position.y > 100 || !goUp && transform.position.y < 70){
				if(scrMenu.tutorialStep == -1){
					CancelInvoke("SortMove");
					InvokeRepeating ("SortMove",0,1);
				}
			}
			
			// Frozen once the player is cut or loses control, so the steering reads the last live
			// values.
			if (!playerScr.cutted && !playerScr.disableControl){
				vpPlayerPos = cam.WorldToViewportPoint(playerCutArea.position);
				vpBotPos = cam.WorldToViewportPoint(myCutArea.position);
			}
			
			if(oldSpeed != speed) oldSpeed = speed;

			// Keeps the cut area at the line's attachment, pointing at the reel, so it lies along
			// the line.
			cutArea.LookAt(carretelPosition);
			cutArea.position = linePosition.position;
			
			// While the player is cutting this kite, the line bends through the player's cut area,
			// and the player's crosshair shows instead of this kite's.
			if(!beingCutted){
				line.SetVertexCount(2);
				line.SetPosition(0, carretelPosition.position);
				line.SetPosition(1, linePosition.position);
				crosshair.gameObject.SetActive(true);
			}else{
				line.SetVertexCount(3);
				line.SetPosition(0, carretelPosition.position);
				line.SetPosition(1, playerCutArea.position);
				line.SetPosition(2, linePosition.position);
				crosshair.gameObject.SetActive(false);
				playerCrosshair.gameObject.SetActive(true);
			}

			// DetectPlayer polls every 0.5 s; the IsInvoking test keeps a second timer from
			// starting.
			if(!mainScr.allKitesCutted){

				if(!IsInvoking("DetectPlayer")) InvokeRepeating("DetectPlayer", 0, 0.5f);

				// While hunting, Hunt reconsiders every frame; during this kite's own cut it stops
				// turning so it holds over the player's line.
				if(hunting){
					if(!cuttingPlayer) Hunt();
					else{
						CancelInvoke("GoRight");
						CancelInvoke("GoLeft");
					}
				}
			}else{
				// When every kite is cut, all behaviour timers end and RunOutOfScreen takes over
				// every 2 s; runOut makes this happen once.
				if(IsInvoking("DetectPlayer")) CancelInvoke("DetectPlayer");
				if(!runOut){
					if(!cutted){
						if(IsInvoking("SortMove")) CancelInvoke("SortMove");
						if(IsInvoking("AvoidPlayer")) CancelInvoke("AvoidPlayer");
						if(IsInvoking("GoLeft")) CancelInvoke("GoLeft");
						if(IsInvoking("GoRight")) CancelInvoke("GoRight");
						if(IsInvoking("Hunt")) CancelInvoke("Hunt");
						InvokeRepeating ("RunOutOfScreen",0,2);
					}
					runOut = true;
				}
			}
		}else{
			// Cut branch: the screen position feeds the capture button placement below.
			if(!playerScr.cutted && !playerScr.disableControl) pxBotPos = cam.WorldToScreenPoint(transform.position);

			// DetectPlayer is still running on the first frame after a cut, so stopping it here
			// counts exactly one cut in the stats.
			if(IsInvoking("DetectPlayer")){
				CancelInvoke("DetectPlayer");
				scrStats.cut++;
			}

			if(captured){
				if(!twistLines){
					
					twistLines = true;
					// A tailed kite is snapped below the last segment once; the kite disappears by
					// itself 27 s later if not clicked.
					if(hasTail){ Vector3 kitePos = arrayParts[tParts - 1].position + -arrayParts[tParts - 1].up * 0.1f;
	   				transform.position = kitePos; }
					
					Invoke("DestroyKite", 27);
				}
				
				if(twistLines){
					// The button follows the kite each frame until the click flag is seen; it is
					// then parked at x = -1000 off screen.
					clickKiteCutBt.interactable = true;
					clickKiteCut.rectTransform.position = pxBotPos;
					if(mainScr.captureClicked){
						mainScr.captureClicked = false;
						clickKiteCutBt.interactable = false;
						clickKiteCut.rectTransform.position = new Vector3(-1000, clickKiteCut.rectTransform.position.y, clickKiteCut.rectTransform.position.z);
						kiteTouched();
                        if (scrMenu.tutorialStep == -1) {
                            saveLoad.GetKite(kiteIndex, false);
                            saveLoad.SaveKite();
                        }
					}
				}
			}
		}

		// Runs both before and after the cut, because it handles the duel as well as capture
		// detection.
		if(!playerScr.cutted && !playerScr.disableControl) CutTimer();

	}

	/// <summary>
	/// Creates p0 to p11 under the tail root. The first segment's material instance gets the kite
	/// texture, and that single material is then assigned to all four pieces of every segment.
	/// </summary>
	public virtual void GetTailParts (){
		for(int n = 0; n < tParts; n++){
			Transform part = (Transform)Instantiate(tailPart, Vector3.zero, Quaternion.identity);
			part.name = "p" + n;
			part.parent = tailObj.transform;
			if(n == 0){
				tailMaterial = part.Find("Pivot/p1").GetComponent<Renderer>().material;
				tailMaterial.mainTexture = kitePat;
				tailMaterial.name = "mainMaterial";
			}
			part.Find("Pivot/p1").GetComponent<Renderer>().material = tailMaterial;
			part.Find("Pivot/p2").GetComponent<Renderer>().material = tailMaterial;
			part.Find("Pivot/p3").GetComponent<Renderer>().material = tailMaterial;
			part.Find("Pivot/p4").GetComponent<Renderer>().material = tailMaterial;
			arrayParts[n] = part;
		}
	}
	
	/// <summary>
	/// Segments are chained by eased lerp and slerp at frame-rate-based rates, each segment trying
	/// to sit 0.8 below its neighbour along that neighbour's down direction.
	/// </summary>
	public virtual void MoveTail (){
		Vector3 posTail = new Vector3();
		
		// Captured: the grabbed segment goes to where the ray from the camera through the player's
		// crosshair meets the kite's distance, and segments on both sides follow outward from it.
		if(twistLines){
			Vector3 playerCutPos = playerCrosshair.position - gameCamera.position;
			Vector3 playerCutPos2 = gameCamera.position + playerCutPos.normalized * distanceFromCamera;
			
			partNumber = partGrabbed;
			posTail = playerCutPos2 + -playerScr.tailCenter.up * 0.1f;
			arrayParts[partNumber].rotation = Quaternion.Slerp(arrayParts[partNumber].rotation, playerScr.tailCenter.rotation, 3 * Time.deltaTime);
			arrayParts[partNumber].position = Vector3.Lerp(arrayParts[partNumber].position, posTail, Time.deltaTime * 11);
			
			partNumber = partGrabbed - 1;
			while(partNumber > -1){
				posTail = arrayParts[partNumber + 1].position + -arrayParts[partNumber + 1].up * 0.8f;
				arrayParts[partNumber].rotation = Quaternion.Slerp(arrayParts[partNumber].rotation, arrayParts[partNumber + 1].rotation, Time.deltaTime * 5);
				arrayParts[partNumber].position = Vector3.Lerp(arrayParts[partNumber].position, posTail, Time.deltaTime * 11);
				partNumber--;
			}
			
			partNumber = partGrabbed + 1;
			while(partNumber < tParts){
				posTail = arrayParts[partNumber - 1].position + -arrayParts[partNumber - 1].up * 0.8f;
				arrayParts[partNumber].rotation = Quaternion.Slerp(arrayParts[partNumber].rotation, arrayParts[partNumber - 1].rotation, Time.deltaTime * 7);
				arrayParts[partNumber].position = Vector3.Lerp(arrayParts[partNumber].position, posTail, Time.deltaTime * 11);
				partNumber++;
			}

			// The kite model is flipped upside down, raised, and hung 0.1 below the last segment.
			posTail = arrayParts[tParts - 1].position + -arrayParts[tParts - 1].up * 0.1f;
			
			kiteObj.localEulerAngles = new Vector3(kiteObj.localEulerAngles.x, kiteObj.localEulerAngles.y, 180);
			kiteObj.localPosition = new Vector3(kiteObj.localPosition.x, 1.2f, kiteObj.localPosition.z);
			
			transform.rotation = Quaternion.Slerp(transform.rotation, arrayParts[tParts - 1].rotation, Time.deltaTime * 5);
			transform.position = Vector3.Lerp(transform.position, posTail, Time.deltaTime * 10);
			
		}else{
			if(!cutted){
				// Free flight: walks from the segment at the kite down to index 0, so each segment
				// follows one already moved this frame.
				if(partGrabbed == -1){
					
					partNumber = tParts - 1;
					
					while(partNumber > -1){
						
						if(partNumber == tParts - 1){
							posTail = tailCenter.position + -tailCenter.up * 0.1f;
							arrayParts[partNumber].rotation = Quaternion.Slerp(arrayParts[partNumber].rotation, tailCenter.rotation, 3 * Time.deltaTime);
						}else{
							posTail = arrayParts[partNumber + 1].position + -arrayParts[partNumber + 1].up * 0.8f;
							arrayParts[partNumber].rotation = Quaternion.Slerp(arrayParts[partNumber].rotation, arrayParts[partNumber + 1].rotation, Time.deltaTime * 5);
						}
						
						arrayParts[partNumber].position = Vector3.Lerp(arrayParts[partNumber].position, posTail, Time.deltaTime * 15);
						
						partNumber--;
					}
					
				}else if(partGrabbed > -1){
					
					// Grabbed but not captured: the held segment is pulled toward the point
					// straight ahead of the camera, while the rest hang from tailCenter.
					Vector3 playerCutPos = gameCamera.position + gameCamera.forward * distanceFromCamera;
					arrayParts[partGrabbed].position = Vector3.Lerp(arrayParts[partGrabbed].position, playerCutPos, Time.deltaTime * 13);
					
					Quaternion kiteRotation = Quaternion.Slerp(arrayParts[partGrabbed].rotation, playerScr.tailCenter.rotation, 3 * Time.deltaTime);
					arrayParts[partGrabbed].rotation = kiteRotation;
					
					partNumber = tParts - 1;
					
					while(partNumber > -1){
						
						if(partNumber == tParts - 1){
							posTail = tailCenter.position + -tailCenter.up * 0.1f;
							arrayParts[partNumber].position = Vector3.Lerp(arrayParts[partNumber].position, posTail, Time.deltaTime * 13);
							arrayParts[partNumber].rotation = Quaternion.Slerp(arrayParts[partNumber].rotation, tailCenter.rotation, 3 * Time.deltaTime);
						}else{
							posTail = arrayParts[partNumber + 1].position + -arrayParts[partNumber + 1].up * 0.8f;
							arrayParts[partNumber].position = Vector3.Lerp(arrayParts[partNumber].position, posTail, Time.deltaTime * 13);
							arrayParts[partNumber].rotation = Quaternion.Slerp(arrayParts[partNumber].rotation, arrayParts[partNumber + 1].rotation, Time.deltaTime * 5);
						}
						
						partNumber--;
					}
					
					Vector2 playerCrossPox = cam.WorldToViewportPoint(playerCrosshair.position);
					Vector2 partPos = cam.WorldToViewportPoint(transform.position);
					
					// The allowed drift grows toward the tail's end: partGrabbed 10 allows (12 -
					// 10) * 0.008 = 0.016, partGrabbed 2 allows 0.08. Past it, the grip slips one
					// segment; at -1 the free branch takes over.
					if(Vector2.Distance(partPos, playerCrossPox) > (tParts - partGrabbed) * 0.008f){
						partGrabbed--;
						kiteR.velocity = Vector3.zero;
					}
				}
			}else{
				// Cut kite: tailCenter is tilted 40 degrees and swung side to side around its z
				// angle.
				tailCenter.localEulerAngles = new Vector3(40, tailCenter.localEulerAngles.y, tailCenter.localEulerAngles.z);
				
				float newValue = tailCenter.localEulerAngles.z;
				float jumpOver = 150;
				float jumpUnder = 210;
				
				// Turning right eases toward 360, wraps to 1 above 358, then eases toward 150.
				// Turning left eases toward 0, wraps to 359 below 2, then eases toward 210, so the
				// tail swings about 60 degrees either side of 0.
				if(turningRight){
					if(newValue > 180){
						newValue = Mathf.Lerp(newValue, 360, Time.deltaTime * 3);
						if(newValue > 358) newValue = 1;
					}else{
						newValue = Mathf.Lerp(newValue, jumpOver, Time.deltaTime * 3);
					}
				}else{
					if(newValue > 0 && newValue < 180){
						newValue = Mathf.Lerp(newValue, 0, Time.deltaTime * 3);
						if(newValue < 2) newValue = 359;
					}else{
						newValue = Mathf.Lerp(newValue, jumpUnder, Time.deltaTime * 3);
					}
				}
				
				// Direction flips within 2 degrees of either turning point, i.e. between 148 and
				// 180 or between 180 and 212.
				if(newValue > jumpOver - 2 && newValue < 180) turningRight = false;
				else if(newValue < jumpUnder + 2 && newValue > 180) turningRight = true;
				
				tailCenter.localEulerAngles = new Vector3(tailCenter.localEulerAngles.x, tailCenter.localEulerAngles.y, newValue);
				
				partNumber = tParts - 1;
				while(partNumber > -1){
					
					if(partNumber == tParts - 1){
						posTail = tailCenter.position + -tailCenter.up * 0.1f;
						arrayParts[partNumber].rotation = Quaternion.Slerp(arrayParts[partNumber].rotation, tailCenter.rotation, 3 * Time.deltaTime);
					}else{
						posTail = arrayParts[partNumber + 1].position + -arrayParts[partNumber + 1].up * 0.8f;
						arrayParts[partNumber].rotation = Quaternion.Slerp(arrayParts[partNumber].rotation, arrayParts[partNumber + 1].rotation, Time.deltaTime * 3);
					}
					
					arrayParts[partNumber].position = Vector3.Lerp(arrayParts[partNumber].position, posTail, Time.deltaTime * 10);
					
					partNumber--;
				}
			}
		}
	}

	/// <summary>
	/// FixedUpdate calls this, and Time.deltaTime there returns the fixed step.
	/// </summary>
	public virtual void Movement (){
		if(!twistLines){
			float x = 0;
			float torqueMultiplier = 0;

			// The kite always turns its forward toward the camera, so -forward points away from it
			// in the distance-keeping pushes below.
			Quaternion newRotation = Quaternion.LookRotation(gameCamera.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.fixedDeltaTime * speedAdjust);
			
			// Tutorial step 7 keeps only the upright torque and distance keeping: no lift, so the
			// kite stays put for the lesson.
			if(scrMenu.tutorialStep == 7){
				x = kiteR.rotation.eulerAngles.z;
				
				if(x < 140 || x > 220) torqueMultiplier = 1;
				else torqueMultiplier = 2;
				
				if(x > 0 && x < 180) kiteR.AddTorque(-transform.forward * returnValue * torqueMultiplier, ForceMode.Acceleration);
				else if(x >= 180) kiteR.AddTorque(transform.forward * returnValue * torqueMultiplier, ForceMode.Acceleration);

				distanceFromCamera = Vector3.Distance(transform.position, gameCamera.position);
				
				if(distanceFromCamera < camToKiteDistance - 1) kiteR.AddForce(-transform.forward * 10);
				else if(distanceFromCamera > camToKiteDistance + 1) kiteR.AddForce(transform.forward * 10);

			}else if(cutted){
				// Cut kites get only a downward push and distance keeping.
				kiteR.AddForce(-Vector3.up * Time.deltaTime * 50);
				
				distanceFromCamera = Vector3.Distance(transform.position, gameCamera.position);

				if(distanceFromCamera < camToKiteDistance - 1) kiteR.AddForce(-transform.forward * 10);
				else if(distanceFromCamera > camToKiteDistance + 1) kiteR.AddForce(transform.forward * 10);
			}else{
				x = kiteR.rotation.eulerAngles.z;
				
				// The z angle picks the upright torque direction, and the torque doubles between
				// 140 and 220, where the kite is closest to upside down. At exactly 0 no torque is
				// added.
				if(x < 140 || x > 220) torqueMultiplier = 1;
				else torqueMultiplier = 2;
				
				if(x > 0 && x < 180) kiteR.AddTorque(-transform.forward * returnValue * torqueMultiplier, ForceMode.Acceleration);
				else if(x >= 180) kiteR.AddTorque(transform.forward * returnValue * torqueMultiplier, ForceMode.Acceleration);
				
				// Lift along the kite's up axis applies only when it is tilted more than 2
				// degrees, so a level kite does not climb.
				if(x > 2 && x < 358) kiteR.AddForce(kiteR.transform.up * windForce * 80 * Time.deltaTime);
				
				// Extra straight-up force on top of the tilt lift while powerPull is set.
				if(powerPull) kiteR.AddForce(Vector3.up * Time.deltaTime * windForce * 50);
				
				distanceFromCamera = Vector3.Distance(transform.position, gameCamera.position);

				if(distanceFromCamera < camToKiteDistance - 1) kiteR.AddForce(-transform.forward * 10);
				else if(distanceFromCamera > camToKiteDistance + 1) kiteR.AddForce(transform.forward * 10);
			}
		}
	}
	
	/// <summary>
	/// One 3000 impulse of turn per call, skipped while the z angle lies between 150 and 210 so a
	/// nearly inverted kite is not spun further.
	/// </summary>
	public virtual void Move (string dir){
		float x = kiteR.transform.rotation.eulerAngles.z;
		
		if(x < 150 || x > 210){
			if(dir == "l") kiteR.AddTorque(-kite.transform.forward * 3000, ForceMode.Impulse);
			else if(dir == "r") kiteR.AddTorque(kite.transform.forward * 3000, ForceMode.Impulse);
		}
	}

	/// <summary>
	/// No-argument wrappers so InvokeRepeating can call Move by method name.
	/// </summary>
	public virtual void GoLeft (){
		Move ("l");
	}

	public virtual void GoRight (){
		Move ("r");
	}
	
	/// <summary>
	/// Each call adds a new repeating timer, so callers cancel GoLeft and GoRight first. "idle"
	/// matches no case and only resets the vertical intent.
	/// </summary>
	public virtual void DoCommand (string command){
		if (!hunting){
			// Outside a hunt, height picks the vertical intent: above 100 go down, below 90 go up.
			// In between, 20% down, 40% level and 40% up.
			if (transform.position.y > 100){
				goDown = true;
				goUp = false;
			}else if (transform.position.y < 90){
				goUp = true;
				goDown = false;
			}else{
				float zeroToOne = Random.value;
				
				if (zeroToOne < 0.2f){
					goDown = true;
					goUp = false;
				}else if (zeroToOne < 0.6f){
					goUp = false;
					goDown = false;
				}else{
					goUp = true;
					goDown = false;
				}
			}
		}
		

		// Vertical intent sets the turn interval: 0.6 s going down, 0.9 s level, 1.2 s going up.
		switch (command){
			case "goLeft": 
				if (!goDown && !goUp) InvokeRepeating("GoLeft", 0, .9f);
				else if (goDown) InvokeRepeating("GoLeft", 0, .6f);
				else if (goUp) InvokeRepeating("GoLeft", 0, 1.2f);
				break;
			case "goRight":
				if (!goDown && !goUp) InvokeRepeating("GoRight", 0, .9f);
				else if (goDown) InvokeRepeating("GoRight", 0, .6f);
				else if (goUp) InvokeRepeating("GoRight", 0, 1.2f);
				break;
			// Fleeing commands add upward pull only while heading up.
			case "runLeft":
				if (!goDown && !goUp){
					InvokeRepeating("GoLeft", 0, 1.3f);
					powerPull = false;
				}else if (goDown){
					InvokeRepeating("GoLeft", 0, 0.55f);
					powerPull = false;
				}else if (goUp){
					InvokeRepeating("GoLeft", 0, 0.75f);
					powerPull = true;
				}
				break;
			case "runRight":
				if (!goDown && !goUp) {
					InvokeRepeating("GoRight", 0, 1.3f);
					powerPull = false;
				}else if (goDown){
					InvokeRepeating("GoRight", 0, 0.55f);
					powerPull = false;
				}else if (goUp){
					InvokeRepeating("GoRight", 0, 0.75f);
					powerPull = true;
				}
				break;
			case "farUpRight":
				InvokeRepeating("GoRight", 0, .75f);
				powerPull = false;
				break;
			case "farUpLeft":
				InvokeRepeating("GoLeft", 0, .75f);
				powerPull = false;
				break;
			case "nearUpRight":
				InvokeRepeating("GoRight", 0, 1.2f);
				powerPull = true;
				break;
			case "nearUpLeft":
				InvokeRepeating("GoLeft", 0, 1.2f);
				powerPull = true;
				break;
			case "farDownRight":
				InvokeRepeating("GoRight", 0, .55f);
				powerPull = false;
				break;
			case "farDownLeft":
				InvokeRepeating("GoLeft", 0, .55f);
				powerPull = false;
				break;
			case "nearDownRight":
				InvokeRepeating("GoRight", 0, 0.23f);
				powerPull = false;
				break;
			case "nearDownLeft":
				InvokeRepeating("GoLeft", 0, 0.23f);
				powerPull = false;
				break;
		}
	}

	public virtual void DetectPlayer (){
		if(mainScr.existPlayer && playerKite != null){
			// Local values; the fields with these names are set in Update.
			Vector3 vpBotPos = cam.WorldToViewportPoint(crosshair.position);
			Vector3 vpPlayerPos = cam.WorldToViewportPoint(playerCrosshair.position);
			
			float distance = Vector2.Distance(vpBotPos, vpPlayerPos);
			
			// Detection needs crosshairs within 0.8 viewport units, both kites still flying, and
			// this crosshair's renderer visible; it clears when any of these fails.
			if(!playerDetected && distance < 0.8f && !cutted && !playerScr.cutted && !playerScr.disableControl && crosshair.GetComponent<Renderer>().isVisible){
				playerDetected = true;
				if(scrMenu.tutorialStep != 7) ShowTarget();
			}else if(playerDetected){
				if(distance > 0.8f || playerScr.cutted || playerScr.disableControl || cutted){
					playerDetected = false;
					HideTarget();
				}
			}
		}
	}
	
	/// <summary>
	/// Stops wandering and picks a stance by coin flip: above 0.5 hunt with a red line, otherwise
	/// avoid the player every 4 s.
	/// </summary>
	public virtual void ShowTarget (){
		if(!cutted){
			CancelInvoke("SortMove");
			CancelInvoke("Hunt");
			float zeroToOne = Random.value;
			
			// During the tutorial the bot always hunts.
			if(scrMenu.tutorialStep != -1) zeroToOne = 1;
			
			if (zeroToOne > 0.5f){
				hunting = true;
				line.SetColors(lineColorEnemy, lineColorEnemy);
			}else{
				InvokeRepeating("AvoidPlayer", 0, 4);
				line.SetColors(lineColorNormal, lineColorNormal);
			}

			enableCut = true;
		}
	}
	
	/// <summary>
	/// Undoes ShowTarget; Captured also calls it to stop what is left of the duel.
	/// </summary>
	public virtual void HideTarget (){
		enableCut = false;
		powerPull = false;

		if (hunting){
			CancelInvoke("Hunt");
			hunting = false;
		}else{
			CancelInvoke("AvoidPlayer");
		}
		
		// Outside the tutorial, wandering resumes at a 5 s interval rather than the 1 s used at
		// Start.
		if(!cutted && scrMenu.tutorialStep == -1){
			InvokeRepeating("SortMove",0,5);
			line.SetColors(lineColorNormal, lineColorNormal);
		}else if(scrMenu.tutorialStep == 6 && !playerScr.cutted){
			// At tutorial step 6, escaping the bot while still uncut completes the step and
			// removes the bot.
			scrMenu.myAudioSource.PlayOneShot(scrMenu.tutorialConfirm);
			line.SetColors(lineColorNormal, lineColorNormal);
			scrMenu.nextTutorialStep();
			DestroyKite();
		}
	}
	
	/// <summary>
	/// Counter runs 0, 1, 2, 3, 0, so in the 80 to 100 band a new move is drawn every fourth call.
	/// Outside it, a move is drawn on each call.
	/// </summary>
	public virtual void SortMove (){
		if (timesCalledSortMove == 2 || transform.position.y < 80 || transform.position.y > 100){
			CancelInvoke("GoLeft");
			CancelInvoke("GoRight");
			// The integer Range excludes its upper bound, so rnd is 1, 2 or 3.
			int rnd = Random.Range(1, 4);
			switch (rnd){
				case 1: DoCommand("goLeft"); break;
				case 2: DoCommand("goRight"); break;
				case 3: DoCommand("idle"); break;
			}
		}
		
		if (timesCalledSortMove > 2) timesCalledSortMove = 0;
		else timesCalledSortMove++;
	}
	
	/// <summary>
	/// Picks one of eight hunt commands from viewport offsets, and reissues a command only when the
	/// case changes, so per-frame calls do not restart timers.
	/// </summary>
	public virtual void Hunt (){
		// More than 0.2 apart horizontally is far; 0.05 to 0.2 is near; within 0.05, no horizontal
		// case changes. Example: bot x 0.7 and player x 0.4 is far, and the bot is to the right,
		// so farUpLeft results.
		bool kiteXForward = vpBotPos.x < vpPlayerPos.x - 0.2f;
        bool kiteXBackward = vpBotPos.x > vpPlayerPos.x + 0.2f;
        bool kiteXMiddle = kiteXForward == false && kiteXBackward == false;
        bool kiteXNear = vpBotPos.x < vpPlayerPos.x - 0.05f;
        if (!kiteXNear) kiteXNear = vpBotPos.x > vpPlayerPos.x + 0.05f;
        bool kiteXMiddleNear = kiteXMiddle == true && kiteXNear == true;
        // Bot more than 0.1 above the player in the viewport selects the Down cases.
        bool kiteYBackward = vpBotPos.y > vpPlayerPos.y + 0.1f;
        bool kiteRight = vpBotPos.x > vpPlayerPos.x;

        // Below height 70, a near-down hunt switches to far-up, and any other case is reissued.
        if (transform.position.y < 70){
            changeMove = true;
            if (huntCase == "nearDownLeft") huntCase = "farUpLeft";
            if (huntCase == "nearDownRight") huntCase = "farUpRight";
        }else{
            if (!kiteYBackward){
                if (!kiteXMiddle){
                    if (kiteRight && huntCase != "farUpLeft"){
                        huntCase = "farUpLeft";
                        changeMove = true;
                    }else if (!kiteRight && huntCase != "farUpRight"){
                        huntCase = "farUpRight";
                        changeMove = true;
                    }
                }else if (kiteXMiddleNear){
                    if (kiteRight && huntCase != "nearUpLeft"){
                        huntCase = "nearUpLeft";
                        changeMove = true;
                    }else if (!kiteRight && huntCase != "nearUpRight"){
                        huntCase = "nearUpRight";
                        changeMove = true;
                    }
                }
            }else{
                if (!kiteXMiddle){
                    if (kiteRight && huntCase != "farDownLeft"){
                        huntCase = "farDownLeft";
                        changeMove = true;
                    }else if (!kiteRight && huntCase != "farDownRight") {
                        huntCase = "farDownRight";
                        changeMove = true;
                    }
                }else if (kiteXMiddleNear){
                    if (kiteRight && huntCase != "nearDownLeft") {
                        huntCase = "nearDownLeft";
                        changeMove = true;
                    }else if (!kiteRight && huntCase != "nearDownRight") {
                        huntCase = "nearDownRight";
                        changeMove = true;
                    }
                }
            }
        }
		
		if (changeMove){
			changeMove = false;
			
			CancelInvoke("GoLeft");
			CancelInvoke("GoRight");
			
			if (huntCase == "nearUpRight" || huntCase == "nearUpLeft")  powerPull = true;
			else powerPull = false;
			
			DoCommand(huntCase);
		}
	}
	
	/// <summary>
	/// Runs every 4 s. zeroToOne is redrawn every second call, and below 0.5 the kite flees
	/// directly away from the player.
	/// </summary>
	public virtual void AvoidPlayer (){
		timesCalled = timesCalled + 1;
		CancelInvoke("GoLeft");
		CancelInvoke("GoRight");
		
		if (timesCalled == 2) {
			zeroToOne = Random.value;
			timesCalled = 0;
		}
		
		if (zeroToOne < 0.5f){
			if (vpPlayerPos.x > vpBotPos.x){ 
				DoCommand("runLeft");
				if(rightSide) rightSide = false;
			}else{ 
				DoCommand("runRight");
				if(!rightSide) rightSide = true;
			}
		}else{ //go reversed
			// Reversed mode heads back across from the side last recorded. Once past the player,
			// zeroToOne = 0 returns it to plain fleeing.
			if(rightSide){
				DoCommand("runLeft");
				if(vpBotPos.x < vpPlayerPos.x){
					rightSide = false;
					zeroToOne = 0;
				}
			}else{
				DoCommand("runRight");
				if(vpBotPos.x > vpPlayerPos.x){
					rightSide = true;
					zeroToOne = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Flees horizontally every 2 s; once the renderer is not seen by any camera, the kite and its
	/// tail are destroyed.
	/// </summary>
	public virtual void RunOutOfScreen (){
		CancelInvoke("GoLeft");
		CancelInvoke("GoRight");
		
		if (vpPlayerPos.x > vpBotPos.x){ 
			DoCommand("runLeft");
			if(rightSide) rightSide = false;
		}else{ 
			DoCommand("runRight");
			if(!rightSide) rightSide = true;
		}
		
		if(!kiteRenderer.isVisible){
			CancelInvoke("RunOutOfScreen");
			if(hasTail) Destroy(tailObj);
			Destroy (this.gameObject);
		}
	}

	public virtual void changeBehaviour (){
	}
	
	/// <summary>
	/// Compares both cut areas in viewport space to start, advance or reset the duel, then tests
	/// capture if this kite is already cut.
	/// </summary>
	public virtual void CutTimer (){
		
		myCutPos = cam.WorldToViewportPoint(myCutArea.position);
		Vector3 playerCutPos = cam.WorldToViewportPoint(playerCutArea.position);
		float distance = Vector2.Distance(myCutPos, playerCutPos);
		
		// On entering range, a hunting bot starts cutting the player. Otherwise the player starts
		// cutting the bot, with a head start of (cutResistence / player cutPower) * 0.016, e.g. 10
		// / 5 gives 0.032.
		if(distance < cutDistance && playerDetected && !cutted && !playerScr.cutted){
			if(!nearPlayer){
				nearPlayer = true;
				if(hunting){
					cuttingPlayer = true;
					cutTimePlayer = 0;
					playerCrosshair.gameObject.SetActive(false);
					crosshair.gameObject.SetActive(true);
				}else if(!hunting){
					cutTimeBot = (cutResistence / playerScr.cutPower) * 0.016f;
					beingCutted = true;
				}
			}
		}else if(distance > cutDistance){
			// Leaving range resets whichever progress was running and its crosshair texture; at
			// exactly cutDistance neither branch runs.
			if(nearPlayer){
				nearPlayer = false;
				if(cuttingPlayer){
					crosshair.gameObject.SetActive(true);
					cuttingPlayer = false;
					cutTimePlayer = 0;
					crossMat.SetTextureOffset ("_MainTex", new Vector2(0, 0));
				}
				if(!hunting){
					cutTimeBot = 0;
					beingCutted = false;
					playerCrossMat.SetTextureOffset ("_MainTex", new Vector2(0, 0));
				}
			}
		}

		if(distance < 0.06f){
			if(!especialCut) especialCut = true;
		}else{
			if(especialCut) especialCut = false;
		}

		bool specialCutAttempt = false;

		// A player diving faster than 8 or climbing faster than 9 makes a special attempt outside
		// the tutorial. It cuts this kite at once if within 0.06, and it suppresses normal
		// progress that frame either way.
		if(playerScr.powerPull || playerScr.powerDown){
			// CutKite sees hunting cleared, so a special cut always takes the branch that cuts
			// this bot.
			if(playerScr.kiteR.velocity.y < -8 || playerScr.kiteR.velocity.y > 9){
				if(scrMenu.tutorialStep == -1){
					if(especialCut){
						if(hunting){
							hunting = false;
							cuttingPlayer = false;
							cutTimePlayer = 0;
						}else cutTimeBot = 0;
						CutKite("special");
					}
					specialCutAttempt = true;
				}
			}
		}

		if(!specialCutAttempt){
			if(cuttingPlayer){
				// Progress rate is cutPower / player resistance per second, e.g. 12 / 6 = 2, full
				// in about half a second; the Lerp clamps it to 0 to 1.
				cutTimePlayer += (cutPower / playerScr.cutResistence) * Time.deltaTime;
				percCutting = Mathf.Lerp(0, 1, cutTimePlayer);

				// Only one threshold is handled per frame, so the cut completes only after all
				// three progress cues have played.
				if(percCutting < 0.25f){
					crossMat.SetTextureOffset ("_MainTex", new Vector2(0, 0));
					countCutProg = 0;
				}else if(percCutting > 0.25f && countCutProg < 1){
					crossMat.SetTextureOffset ("_MainTex", new Vector2(0.25f, 0));
					mainAudio.PlayOneShot(cutProg1);
					countCutProg = 1;
				}else if(percCutting > 0.5f && countCutProg < 2){
					crossMat.SetTextureOffset ("_MainTex", new Vector2(0.5f, 0));
					mainAudio.PlayOneShot(cutProg2);
					countCutProg = 2;
				}else if(percCutting > 0.75f && countCutProg < 3){
					crossMat.SetTextureOffset ("_MainTex", new Vector2(0.75f, 0));
					mainAudio.PlayOneShot(cutProg3);
					countCutProg = 3;
				}else if(percCutting > 0.99f){
					crossMat.SetTextureOffset ("_MainTex", new Vector2(0, 0));
					cuttingPlayer = false;
					percCutting = 0;
					cutTimePlayer = 0;
					CutKite("player");
				}
			}
			
			if(beingCutted){
				// Mirror of the block above for the player cutting this kite, scored as "normal".
				cutTimeBot += (playerScr.cutPower / cutResistence) * Time.deltaTime;
				percCutting = Mathf.Lerp(0, 1, cutTimeBot);
				
				if(percCutting < 0.25f){
					playerCrossMat.SetTextureOffset ("_MainTex", new Vector2(0, 0));
					countCutProg = 0;
				}else if(percCutting > 0.25f && countCutProg < 1){
					playerCrossMat.SetTextureOffset ("_MainTex", new Vector2(0.25f, 0));
					mainAudio.PlayOneShot(cutProg1);
					countCutProg = 1;
				}else if(percCutting > 0.5f && countCutProg < 2){
					playerCrossMat.SetTextureOffset ("_MainTex", new Vector2(0.5f, 0));
					mainAudio.PlayOneShot(cutProg2);
					countCutProg = 2;
				}else if(percCutting > 0.75f && countCutProg < 3){
					playerCrossMat.SetTextureOffset ("_MainTex", new Vector2(0.75f, 0));
					mainAudio.PlayOneShot(cutProg3);
					countCutProg = 3;
				}else if(percCutting > 0.99f){
					playerCrossMat.SetTextureOffset ("_MainTex", new Vector2(0, 0));
					cutTimeBot = 0;
					beingCutted = false;
					CutKite("normal");
				}
			}
		}

		// Tailed kites near the player: the segment from 2 to 10 nearest the player's cut point,
		// within 0.01, becomes partGrabbed; ties go to the lowest index.
		if(enableTail && cutted){
			float minDist = 0.01f;
			
			Vector2 part3 = cam.WorldToViewportPoint(arrayParts[2].position);
			Vector2 part4 = cam.WorldToViewportPoint(arrayParts[3].position);
			Vector2 part5 = cam.WorldToViewportPoint(arrayParts[4].position);
			Vector2 part6 = cam.WorldToViewportPoint(arrayParts[5].position);
			Vector2 part7 = cam.WorldToViewportPoint(arrayParts[6].position);
			Vector2 part8 = cam.WorldToViewportPoint(arrayParts[7].position);
			Vector2 part9 = cam.WorldToViewportPoint(arrayParts[8].position);
			Vector2 part10 = cam.WorldToViewportPoint(arrayParts[9].position);
			Vector2 part11 = cam.WorldToViewportPoint(arrayParts[10].position);
			
			float distPart3 = Vector2.Distance(part3, playerCutPos);
			float distPart4 = Vector2.Distance(part4, playerCutPos);
			float distPart5 = Vector2.Distance(part5, playerCutPos);
			float distPart6 = Vector2.Distance(part6, playerCutPos);
			float distPart7 = Vector2.Distance(part7, playerCutPos);
			float distPart8 = Vector2.Distance(part8, playerCutPos);
			float distPart9 = Vector2.Distance(part9, playerCutPos);
			float distPart10 = Vector2.Distance(part10, playerCutPos);
			float distPart11 = Vector2.Distance(part11, playerCutPos);
			
			if(!captured && !onGround)
				if(distPart3 < minDist || distPart4 < minDist ||
				   distPart5 < minDist || distPart6 < minDist || 
				   distPart7 < minDist || distPart8 < minDist ||
				   distPart9 < minDist || distPart10 < minDist ||
				   distPart11 < minDist){
					
					float minDist2 = Mathf.Min(distPart3, distPart4, distPart5, distPart6, distPart7, distPart8, distPart9, distPart10, distPart11);
					
					if(minDist2 == distPart3) partGrabbed = 2;
					else if(minDist2 == distPart4) partGrabbed = 3;
					else if(minDist2 == distPart5) partGrabbed = 4;
					else if(minDist2 == distPart6) partGrabbed = 5;
					else if(minDist2 == distPart7) partGrabbed = 6;
					else if(minDist2 == distPart8) partGrabbed = 7;
					else if(minDist2 == distPart9) partGrabbed = 8;
					else if(minDist2 == distPart10) partGrabbed = 9;
					else if(minDist2 == distPart11) partGrabbed = 10;
					
					kiteR.velocity = Vector3.zero;
					
					// Capture waits for captureEnable, one second after the cut.
					if(cutted && captureEnable) Captured();
				}
		}else if(cutted){
			// Tail-less or distant kites are caught by the body, within 0.05 of the player's cut
			// point.
			Vector2 kitePos = cam.WorldToViewportPoint(kiteObj.position);
			float distCenter = Vector2.Distance(playerCutPos, kitePos);
			
			if(!captured && !onGround){
				if(distCenter < 0.05f){
					kiteR.velocity = Vector3.zero;
					if(captureEnable) Captured();
				}
			}
		}
	}
	
	/// <summary>
	/// Acts only while the areas touch. A hunting bot cuts the player; otherwise this kite is cut
	/// and scored with type.
	/// </summary>
	public virtual void CutKite (string type){
		if(nearPlayer){
			nearPlayer = false;
			if (hunting){
				playerScr.GotCutted();
				if(scrMenu.tutorialStep == -1) StartCoroutine(mainScr.GameOver());
				else scrMenu.tutorialPlayerCut();
			}else{
				// The cut kite drops its line and cut area and cancels every behaviour timer, so
				// only falling and capture logic remain.
				cutted = true;
				enableCut = false;
				
				cutArea.gameObject.SetActive(false);
				line.enabled = false;
				
				if(IsInvoking("SortMove")) CancelInvoke("SortMove");
				if(IsInvoking("AvoidPlayer")) CancelInvoke("AvoidPlayer");
				if(IsInvoking("GoLeft")) CancelInvoke("GoLeft");
				if(IsInvoking("GoRight")) CancelInvoke("GoRight");
				if(IsInvoking("Hunt")) CancelInvoke("Hunt");

				transform.eulerAngles = Vector3.zero;
				anim.Play("cutted");
				Instantiate(this.cutFX, playerCutArea.position, transform.rotation);
				if(!mainAudio.mute) mainAudio.PlayOneShot(audioCut);
				
				if(scrMenu.tutorialStep != -1)  scrMenu.nextTutorialStep();
				else{
					mainScr.GotPoint(type);
					mainScr.kitesFalling++;
				}
				// Delay before capture is allowed.
				Invoke("EnableCapture", 1);
			}
		}
	}

	/// <summary>
	/// Setting captured stops Movement; LateUpdate or MoveTail hold the kite from then on.
	/// </summary>
	public virtual void Captured (){
		anim.Play("doNothing");
		if(!mainAudio.mute) mainAudio.PlayOneShot(audioGotcha);
		HideTarget();
		captured = true;
		
		if(scrMenu.tutorialStep != -1) scrMenu.nextTutorialStep();
	}
	
	public virtual void EnableCapture (){
		captureEnable = true;
	}
	
	/// <summary>
	/// Returns kiteIndex to the rare or normal pool, decided by the object name "Bot_Special",
	/// before the main script's respawn coroutine runs.
	/// </summary>
	public virtual void CallRespaw (){
        if (transform.name == "Bot_Special"){
			mainScr.specialKiteInGame--;
			mainScr.rareToSort.Add(kiteIndex);
		}else mainScr.normalToSort.Add(kiteIndex);
        StartCoroutine(mainScr.NewRespaw(true));
	}
	
	/// <summary>
	/// Reached from the 27 s timer, a capture click, a landed cut kite, or tutorial step 6. It
	/// clears the capture button and flag before removing the kite.
	/// </summary>
	public virtual void DestroyKite (){

		mainScr.captureClicked = false;
		clickKiteCutBt.interactable = false;
		clickKiteCut.rectTransform.position = new Vector3(-1000, clickKiteCut.rectTransform.position.y, clickKiteCut.rectTransform.position.z);

		if(scrMenu.tutorialStep == -1){

			// In TimeMode, a cut kite stops counting as falling here, and the game-over check runs
			// once all are cut.
			if (mainScr.gameMode == "TimeMode" && cutted){
				mainScr.kitesFalling--;
			    if (mainScr.allKitesCutted) mainScr.CheckGameOver();
			}

            // A replacement is requested only while the player can still play.
            if (!playerScr.disableControl && !playerScr.cutted) CallRespaw();
		}else if(scrMenu.tutorialStep == 9){
			scrMenu.nextTutorialStep();
		}

		if(hasTail) Destroy(tailObj);
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Capture reward: effect, sound unless muted, removal, and one grab counted in the stats.
	/// </summary>
	public virtual void kiteTouched (){
		
		Instantiate(gotFX, transform.position, transform.rotation);
		if(!mainAudio.mute) mainAudio.PlayOneShot(audioGotcha);
		DestroyKite();
		scrStats.grab++;
	}

	/// <summary>
	/// Only an object named "Ground" counts as a landing, and only once, guarded by onGround.
	/// </summary>
	public virtual void OnCollisionEnter (Collision other) {
		if(network == null && other.transform.name == "Ground" && !captured && !onGround){
			if(scrMenu.tutorialStep != -1){
				scrMenu.tutorialStep = 11;
				scrMenu.nextTutorialStep();
			}
			
			onGround = true;
			kiteR.useGravity = true;
			anim.Stop();
			
			// Cut kites are removed after 3 s through DestroyKite, which also respawns. Uncut ones
			// call CallRespaw at 3 s, before their own destruction at 5 s, so the respawn call
			// still runs.
			if(cutted) Invoke("DestroyKite", 3);
			else{
				if (!playerScr.disableControl) Invoke("CallRespaw", 3);
				if(hasTail) Destroy(tailObj, 5);
				Destroy(this.gameObject, 5);
			}
		}
	}
    
    /// <summary>
    /// Vertical intent set by DoCommand; goUp and goDown are never set true together there.
    /// </summary>
    private bool goDown, goUp;
	private bool playerDetected;
	private int timesCalledSortMove;
	/// <summary>
	/// Last hunt command issued; Hunt compares against it to avoid restarting timers every frame.
	/// </summary>
	private string huntCase;
	private bool changeMove;
	/// <summary>
	/// AvoidPlayer's call counter, reset to 0 every second call.
	/// </summary>
	private int timesCalled;
	/// <summary>
	/// AvoidPlayer's persistent draw; DoCommand and ShowTarget use local variables of the same name
	/// instead.
	/// </summary>
	private float zeroToOne;
	private bool rightSide;
	private float oldSpeed;


}
