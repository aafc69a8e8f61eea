/*
 * Flies one kite, player or bot, offline or over Photon: it steers the rigidbody each physics
 * step, draws the string and tail, tracks a crosshair and runs the fight, cut, capture and
 * destruction sequence. Awake sets online by looking for the network menu, and Start or StartTwo
 * then caches scene objects and, for the kites noted there, starts a repeating radar that compares
 * crosshair distances against the players and bots arrays filled by actualizeKiteArray. An
 * engagement links two kites through playerHunter, hunterCross, playerEngaged and realDamage, and
 * LateUpdate then drains life each frame until the owner calls offlineCut or the onlineCut RPC. A
 * cut kite falls and polls checkCapture or offlineCheckCapture so another kite's crosshair can
 * grab its tail. It is destroyed after a crash, after the capture timer runs out, or when the
 * catch button is clicked. Bots alternate between AutoPilot turns and Hunt steering once a player
 * comes within 28 units.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityEngine.UI;
using UnityEngine.Experimental.Director;

/// <summary>
/// Public fields are serialized and can be set in the Inspector, but Start or StartTwo overwrites
/// several of them, such as gameCamera, linePosition, carretelPosition, cutArea and crosshair, by
/// looking them up in the scene.
/// </summary>
[System.Serializable]
public class KiteControl : MonoBehaviour
{
    public bool setedUp;
    /// <summary>
    /// Offline identity of the kite: offlineRadar skips the kite whose kiteID equals its own and
    /// breaks cutPower ties with it, and offlineEngage finds the opponent by it; online code
    /// compares PhotonView viewID instead.
    /// </summary>
    public int kiteID;
    public Transform gameCamera;
    private Camera cam;
    /// <summary>
    /// Ratio of the screen height to the height an 800-wide layout would have at this aspect, used
    /// to scale viewport y into canvas units; for 1920x1080 it is 1080 / (480 * 1920 / 800) = 1080
    /// / 1152 = 0.9375.
    /// </summary>
    private float usefulPart;
    public ScrMenu scrMenu;
    public Animator anim;
    public Transform kiteObj;
    public Renderer kiteRender;
    public Rigidbody kiteR;

    public bool hasTail;
    private GameObject tailObj;
    public Transform tailPart;
    public Transform tailCenter;

    /// <summary>
    /// Number of tail segments; arrayParts is sized by it, GetTailParts creates that many children
    /// and the LateUpdate collapse loop expects tailObj to have at least this many children.
    /// </summary>
    static int tParts = 12;

    /// <summary>
    /// Filled by GetTailParts; in MoveTail the last index hangs from tailCenter and each lower
    /// index follows the one above it, so index 0 is the free end of the tail.
    /// </summary>
    Transform[] arrayParts = new Transform[tParts];

    /// <summary>
    /// Tail segment index touched by the grabbing crosshair, set on capture; MoveTail pulls that
    /// segment to the grabber and chains the others forward and backward from it.
    /// </summary>
    int partGrabbed;

    /// <summary>
    /// Direction of the tail's Z swing while the cut kite falls; it keeps its value between frames
    /// so MoveTail can alternate sides.
    /// </summary>
    bool turningRight;

    /// <summary>
    /// The locally controlled player kite; LateUpdate simulates this kite's tail only within 50
    /// units of it, and always when it is null.
    /// </summary>
    private Transform mainPlayer;

    /// <summary>
    /// True while tail segments are simulated; it goes false after the far-away collapse has run
    /// once, so the segments are not reset every frame.
    /// </summary>
    bool enableTail = true;


    /// <summary>
    /// Drawn with two vertices from reel to kite, or three when an opponent's crosshair bends the
    /// string; it is disabled by GotCutted.
    /// </summary>
    LineRenderer line;
    public Transform linePosition;
    public Transform carretelPosition;
    /// <summary>
    /// Gets reference to the position of the carretel or reel or string holder.
    /// </summary>
    Transform[] carretelObjects;

    /// <summary>
    /// Index for ref to the position of the carretel or reel or string holder.
    /// </summary>
    public int lineSlotIndex;

    /// <summary>
    /// Moved each frame by AimPosition to 30 units from the kite toward the reel and turned to face
    /// the camera; the crosshair is its child.
    /// </summary>
    public Transform cutArea;
    public Transform crosshair;
    /// <summary>
    /// Renderer.material gives this kite its own material instance, so texture and offset changes
    /// here do not affect other kites' crosshairs.
    /// </summary>
    private Material crossMat;
    public Texture2D textureCrossGreen;
    public Texture2D textureCrossRed;
    public Transform cutPos;
    public Transform cutFX;
    private AudioSource ASEffects;
    public AudioClip audioCut;
    /// <summary>
    /// Slot passed to SaveLoad.LoseKite when this kite is cut and to SaveLoad.GetKite when it is
    /// captured.
    /// </summary>
    public int kiteIndex;
    /// <summary>
    /// Multiplier for the sideways drift and the dive force and impulse in Movement.
    /// </summary>
    public float speed;
    /// <summary>
    /// Gives damage = 10 * cutPower in calculateSkills; in the radars the kite with the lower
    /// cutPower is the one that starts an engagement.
    /// </summary>
    public float cutPower;
    /// <summary>
    /// Gives shield = 3 * cutResistence in calculateSkills, subtracted from the opponent's damage
    /// when an engagement starts.
    /// </summary>
    public float cutResistence;

    /// <summary>
    /// Impulse torque applied by each Move call around the kite's forward axis.
    /// </summary>
    int pullValue = 3000;
    /// <summary>
    /// Acceleration torque Movement uses to roll a tilted kite back upright; the dive applies it
    /// times 10 as a force torque.
    /// </summary>
    int returnValue = 7;

    /// <summary>
    /// Current kite-to-camera distance, updated each physics step; the captured kite and the
    /// grabbed tail are held at this distance along the grabber's crosshair ray.
    /// </summary>
    float distanceFromCamera;
    /// <summary>
    /// Rate used in Movement to slerp the kite toward facing the camera, per second of fixed time.
    /// </summary>
    float speedAdjust = 1;
    /// <summary>
    /// Dive latch: 0 when no dive is active, otherwise the Z roll target of 150 or 210 chosen on
    /// the first dive step by the side the kite leans to.
    /// </summary>
    float lockRotation = 0;
    /// <summary>
    /// Target camera distance; Movement pushes forward or back only outside the band 52 to 54.
    /// </summary>
    float camToKiteDistance = 53;

    bool onMobile;
    public bool cutted;
    public bool disableControl;
    public bool powerPull;
    public bool powerDown;
    bool onGround;

    //TUTORIAL
    public bool tutorial = true;

    /// <summary>
    /// Set when another kite grabs this cut kite; it stops Movement in FixedUpdate, and LateUpdate
    /// or MoveTail then positions the kite from the grabber's crosshair.
    /// </summary>
    bool captured;

    /// <summary>
    /// Marks the offline player kite so onDestroy clears existPlayer instead of calling
    /// CheckGameOver.
    /// </summary>
    bool offlinePlayer;
    public bool online;
    PhotonView thisPhotonView;
    public Image newCrosshair;
    public Image lifeBar;
    public Image enemyLifeBar;
    /// <summary>
    /// Opponent this kite engaged on its own radar; the disengage check compares candidates to it,
    /// and only this side stores the opponent's crosshair in hunterCross.
    /// </summary>
    public Transform playerHunter;
    /// <summary>
    /// Crosshair of the kite holding this captured kite; LateUpdate and MoveTail steer toward the
    /// point on the ray from the camera through it.
    /// </summary>
    Transform crossGrabbed;
    /// <summary>
    /// Script of the grabbing kite; LateUpdate watches its cutted flag and releases the capture
    /// when the grabber itself gets cut.
    /// </summary>
    KiteControl playerGrabbedScr;

    public GameObject prefCatchButton;
    public GameObject catchButton;
    /// <summary>
    /// Image of the catch button; non-null means the button exists, so destroy paths remove
    /// catchButton only when it is set.
    /// </summary>
    Image clickKiteCut;

    /// <summary>
    /// Who holds this kite: the owner's player ID online, the grabber's kiteID offline; online it
    /// is compared to the local player ID so only the grabber sees the catch button, and it is -1
    /// after a release.
    /// </summary>
    int playerGrabbedId;
    /// <summary>
    /// Set as soon as a catch button is created so LateUpdate does not create another for the same
    /// capture; the release in LateUpdate clears it.
    /// </summary>
    bool btHasBeenCreated;
    /// <summary>
    /// True while in a fight; LateUpdate then calls decreaseLife instead of recoveryLife, and the
    /// radars skip an opponent that already has it set.
    /// </summary>
    public bool engaged;

    /// <summary>
    /// Snapshots filled by actualizeKiteArray; they stay null until it runs, and the radars and
    /// capture checks skip a null array and null entries.
    /// </summary>
    GameObject[] players;
    GameObject[] bots;

    /// <summary>
    /// Crosshair of the opponent this kite engaged; when set, LinePosition bends the string through
    /// it and hides this kite's own crosshair.
    /// </summary>
    Transform hunterCross;

    /// <summary>
    /// Smoothed middle vertex of the bent string; Vector3.zero marks it as unset so the next
    /// engagement starts exactly at the opponent's crosshair.
    /// </summary>
    Vector3 oldPosMidLine;

    public Transform gotFX;
    public AudioClip audioGotcha;

    /// <summary>
    /// Only assigned in Awake when online; radar reads its waitingNewMatch flag to stop engagements
    /// between matches.
    /// </summary>
    BuildGame scrBuildGame;

    public bool desableRadar;

    //Dano Escudo
    public float life;
    /// <summary>
    /// Starts at 100; lifeBar shows life / 200, so a full kite fills half the bar.
    /// </summary>
    float maxLife;
    float damage;
    float shield;
    /// <summary>
    /// Life lost per second while engaged, set at engagement as the opponent's damage minus this
    /// kite's shield; if the shield is the larger, the value is negative and life rises in
    /// decreaseLife.
    /// </summary>
    float realDamage;
    float recovery;

    /// <summary>
    /// Opponent in the current fight, set on both kites at engagement; decreaseLife needs it to
    /// trigger the cut and GotCutted uses it to decide whether to play the cut sound.
    /// </summary>
    public Transform playerEngaged;
    public KiteControl scrPlayerEngaged;

    //Bot AI
    bool goDown = false;
    /// <summary>
    /// Altitude intent picked by DoCommand when not hunting; it only chooses how often the turn
    /// calls repeat.
    /// </summary>
    bool goUp = false;

    //Caca
    private bool hunting = false;
    /// <summary>
    /// Last steering case chosen by Hunt; a command is reissued only when the newly computed case
    /// differs from it.
    /// </summary>
    private string huntCase;
    private Transform huntTarget;
    /// <summary>
    /// Set by Hunt when the case changes and cleared as soon as the new command is sent.
    /// </summary>
    private bool changeMove;

    /// <summary>
    /// Calls the function to determine the skills of the kite selected in the shoop
    /// </summary>
    public virtual void calculateSkills() {
        //Escudo
        damage = 10 * cutPower;
        // Both values only matter when an engagement starts. With cutPower 3, damage is 30; with
        // cutResistence 4, shield is 12; an opponent whose damage is 30 then drains this kite at
        // 30 - 12 = 18 life per second. damage and shield stay zero until this method runs.
        shield = 3 * cutResistence;
        // Life regained per second in recoveryLife, so an empty kite refills to 100 in 20 seconds.
        recovery = 5f;

    }
    /// <summary>
    /// Awake runs before any Start, so online is decided before Start or StartTwo branch on it; the
    /// only signal used is whether /Canvas/NetworkMenu exists.
    /// </summary>
    public virtual void Awake()
    {
        // The same object is found again to cache BuildGame for radar.
        if (GameObject.Find("/Canvas/NetworkMenu") != null)
        { //If client is connected to server
            online = true;
            scrBuildGame = GameObject.Find("/Canvas/NetworkMenu").GetComponent<BuildGame>();
        }
        else //If client is offline
            online = false;
    }

    /// <summary>
    /// This override is used only when the scene is already loaded and started but theres need to call something from the AWake 
    /// </summary>
    public virtual void StartTwo() {
        // Same setup as Start for a kite made ready after the scene has started. It differs in
        // that it also sets the crosshair texture by ownership, keeps the online radar test
        // without rechecking online, and does not start offlineRadar, set offlinePlayer or call
        // findMainPlayer.
        usefulPart = Screen.height / (480f * Screen.width / 800f);
        maxLife = 100;
        life = maxLife;
        captured = false;
        onGround = false;
        cutted = false;
        // On these platforms Update skips the keyboard, so steering must come from GetGestures or
        // the CallMove methods.
        onMobile = ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.WP8Player));
        thisPhotonView = GetComponent<PhotonView>();

        if (!online)
        { //If it is an offline player
            scrMenu = GameObject.Find("/Canvas/_MainScript").GetComponent<ScrMenu>();
            cam = GameObject.Find("_MainCamera").GetComponent<Camera>();
            gameCamera = cam.transform;
            // Every child of the camera is a possible reel anchor; lineSlotIndex must be below
            // childCount, or the index throws an IndexOutOfRangeException.
            carretelObjects = new Transform[gameCamera.childCount];
            for (int i = 0; i < gameCamera.childCount; i++)
                carretelObjects[i] = gameCamera.GetChild(i);

            linePosition = kiteObj.transform.FindChild("LinePosition").transform;
            carretelPosition = carretelObjects[lineSlotIndex];

            line = transform.GetComponent<LineRenderer>();
            // Seeds vertex 0 with a fixed point; LinePosition overwrites it with the reel position
            // every frame while the kite is not cut.
            line.SetPosition(0, new Vector3(-167.5f, 71f, 240.3f));


            ASEffects = GameObject.Find("/Canvas/_MainScript").transform.GetComponent(typeof(AudioSource)) as AudioSource;

            cutArea = transform.Find("cutArea");
            crosshair = transform.Find("cutArea/crosshair");
            // Reading .material here clones the material, so the texture set below shows only on
            // this kite.
            crossMat = crosshair.GetComponent<Renderer>().material;
            crossMat.mainTexture = textureCrossGreen;
        }
        else
        {//If it is an ONLINE player

            //Setup tail
            GetComponent<KiteSync>().hasTail = hasTail;

            cam = GameObject.Find("/_MainCamera").GetComponent<Camera>();
            gameCamera = cam.transform;
            carretelObjects = new Transform[gameCamera.childCount];
            for (int i = 0; i < gameCamera.childCount; i++)
                carretelObjects[i] = gameCamera.GetChild(i);

            linePosition = kiteObj.transform.FindChild("LinePosition").transform;
            carretelPosition = carretelObjects[lineSlotIndex];

            line = transform.GetComponent<LineRenderer>();
            line.SetPosition(0, new Vector3(-167.5f, 71f, 240.3f));

            // Only the locally owned player kite makes the camera's SmoothLook follow its
            // crosshair.
            if (transform.CompareTag("Player"))
            {
                SmoothLook sm = cam.GetComponent<SmoothLook>();
                if (thisPhotonView.isMine)
                    sm.target = transform.Find("cutArea/crosshair");
            }


            cutArea = transform.Find("cutArea");
            crosshair = transform.Find("cutArea/crosshair");
            crossMat = crosshair.GetComponent<Renderer>().material;
            // Own kite green, everyone else's red.
            if (thisPhotonView.isMine)
                crossMat.mainTexture = textureCrossGreen;
            else
                crossMat.mainTexture = textureCrossRed;

            ASEffects = GameObject.Find("/Canvas/MainScript").transform.GetComponent(typeof(AudioSource)) as AudioSource;
            // Radar runs only on the client that owns this kite, or on the master client for
            // scene-owned kites, so each engagement is decided on one client and sent to all
            // through cutEngage.
            if (thisPhotonView.ownerId == PhotonNetwork.player.ID || (thisPhotonView.isSceneView && PhotonNetwork.isMasterClient))
                InvokeRepeating("radar", 1, 0.25f);
        }

        // Must come after crossMat is assigned, because OnStartGame resets its texture offset.
        OnStartGame();

        // Online bot steering runs only on the master client.
        if (transform.CompareTag("BootKite") && PhotonNetwork.isMasterClient)
            CallAutoPilot();


    }

    // Use this for initialization
    public virtual void Start()
    {
        // Initialization for a kite present when the scene starts; online is already set by Awake.
        usefulPart = Screen.height / (480f * Screen.width / 800f);
        maxLife = 100;
        life = maxLife;
        captured = false;
        onGround = false;
        cutted = false;
        onMobile = ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.WP8Player));
        thisPhotonView = GetComponent<PhotonView>();

        // Offline objects live under /Canvas/_MainScript and online ones under /Canvas/MainScript;
        // the two paths differ and both lookups are needed.
        if (!online)
        { //If it is an offline player
            scrMenu = GameObject.Find("/Canvas/_MainScript").GetComponent<ScrMenu>();
            cam = GameObject.Find("_MainCamera").GetComponent<Camera>();

            linePosition = kiteObj.transform.FindChild("LinePosition").transform;
            ASEffects = GameObject.Find("/Canvas/_MainScript").transform.GetComponent(typeof(AudioSource)) as AudioSource;
            // Offline every kite runs offlineRadar four times a second, starting one second after
            // Start.
            InvokeRepeating("offlineRadar", 1, 0.25f);
            // Remembered so a destroyed offline player kite clears existPlayer.
            if (transform.CompareTag("Player")) offlinePlayer = true;
        }
        else
        {//If it is an ONLINE player

            //Setup tail
            GetComponent<KiteSync>().hasTail = hasTail;

            cam = GameObject.Find("/_MainCamera").GetComponent<Camera>();
            if (transform.CompareTag("Player"))
            {
                SmoothLook sm = cam.GetComponent<SmoothLook>();
                if (thisPhotonView.isMine)
                    sm.target = transform.Find("cutArea/crosshair");
            }

            ASEffects = GameObject.Find("/Canvas/MainScript").transform.GetComponent(typeof(AudioSource)) as AudioSource;
            // Same ownership rule as StartTwo: the owning client, or the master client for
            // scene-owned kites.
            if ((online && thisPhotonView.ownerId == PhotonNetwork.player.ID) || (thisPhotonView.isSceneView && PhotonNetwork.isMasterClient))
                InvokeRepeating("radar", 1, 0.25f);
        }

        // From here on the setup is shared by both modes, once cam is known.
        gameCamera = cam.transform;
        carretelObjects = new Transform[gameCamera.childCount];
        for (int i = 0; i < gameCamera.childCount; i++)
            carretelObjects[i] = gameCamera.GetChild(i);

        linePosition = kiteObj.transform.FindChild("LinePosition").transform;
        carretelPosition = carretelObjects[lineSlotIndex];

        line = transform.GetComponent<LineRenderer>();
        line.SetPosition(0, new Vector3(-167.5f, 71f, 240.3f));

        cutArea = transform.Find("cutArea");
        crosshair = transform.Find("cutArea/crosshair");
        crossMat = crosshair.GetComponent<Renderer>().material;

        OnStartGame();

		// Bots steer themselves online only on the master client and offline always; CallAutoPilot
		// still leaves out the tutorial bot.
		if (online && transform.CompareTag("BootKite") && PhotonNetwork.isMasterClient) 
			CallAutoPilot(); 
		else if (!online && transform.CompareTag("BootKite")) CallAutoPilot (); 

        // Needs the Player-tagged kites to exist already; a kite spawned later does not update
        // mainPlayer here.
        findMainPlayer();
    }

    public virtual void findMainPlayer()
    {
        // Online it picks the Player kite whose PhotonView is owned locally, offline simply the
        // first Player found; if none is found mainPlayer stays null and LateUpdate simulates the
        // tail at any distance.
        GameObject[] allPlayer = GameObject.FindGameObjectsWithTag("Player");
        if (allPlayer.Length > 0)
        {
            if (online)
            {
                foreach (GameObject player in allPlayer)
                {
                    if (player.GetComponent<PhotonView>().isMine)
                    {
                        mainPlayer = player.transform;
                        break;
                    }
                }
            }
            else
                mainPlayer = allPlayer[0].transform;
        }
    }

    /// <summary>
    /// This method resets the transforms of the kite and tail.
    /// This method reset the kite for another play after one is destroyed with the camera and the transforms turned for the old movement.
    /// </summary>
    public virtual void OnStartGame()
    {
        // The falling tail animation in MoveTail rewrites tailCenter's angles, so they are zeroed
        // before flying again; crossMat must already exist when this runs.
        tailCenter.localEulerAngles = Vector3.zero;
        kiteR.useGravity = false;
        onGround = false;
        cutted = false;
        disableControl = false;
        crossMat.SetTextureOffset("_MainTex", new Vector2(0, 0));
    }

    public virtual void FixedUpdate()
    {
        // tutorial starts true and must stay true for the kite to fly; a grounded or captured kite
        // gets no steering forces, because LateUpdate or MoveTail moves it instead.
        if (tutorial && !onGround && !captured)
            Movement();
    }
    public virtual void Update()
    {

        // Keyboard input drives only Player-tagged kites, and GetKeys sends a gesture every frame,
        // "release" when no key is held.
        if (!onMobile && transform.CompareTag("Player"))
            GetKeys();



        if (online)
        {
            // For scene-owned kites on the master client the radar is restarted whenever it is not
            // running and the kite is not cut; IsInvoking keeps it from being scheduled twice.
            if (!cutted && thisPhotonView.isSceneView && PhotonNetwork.isMasterClient)
            {
                if (!IsInvoking("radar"))
                    InvokeRepeating("radar", 1, 0.25f);
            }
        }
    }
    public virtual void LateUpdate()
    {

        // If the kite holding this one has itself been cut, the capture is released: the pending
        // destroy is cancelled, the catch button removed, capture polling restarted and the cut
        // animation replayed.
        if (playerGrabbedScr != null)
        {
            if (playerGrabbedScr.cutted)
            {
                if (IsInvoking("destroyKite"))
                    CancelInvoke("destroyKite");
                if (clickKiteCut != null)
                    Destroy(catchButton);
                btHasBeenCreated = false;
                clickKiteCut = null;
                playerGrabbedId = -1;
                playerGrabbedScr = null;
                captured = false;
                if (online)
                    InvokeRepeating("checkCapture", 0.5f, 0.25f);
                else
                    InvokeRepeating("offlineCheckCapture", 0.5f, 0.25f);
                anim.Play("cutted");
            }
        }

        // The tail is simulated only while the kite is in the air and a tail exists; close to the
        // local player, or when this is the local player, every segment follows, otherwise the
        // tail collapses.
        if (hasTail && tailObj != null && !onGround)
        {
            if (mainPlayer != null)
            {
                // 50 world units from the local player is the cut-off for running the tail chain.
                if (Vector3.Distance(transform.position, mainPlayer.position) < 50 || mainPlayer == transform)
                {
                    enableTail = true;
                    MoveTail();
                }
                else
                {    //If the kite is far from main player, tail doesnt follows
                    if (enableTail)
                    { //Send the tails parts to the kite position to be rendered
                        // Runs once per far-away period: all segments are snapped onto the
                        // container's origin.
                        for (int i = 0; i < tParts; i++)
                            tailObj.transform.GetChild(i).localPosition = Vector3.zero;

                        //Deactive the part update
                        enableTail = false;
                    }
                    // The container keeps following the kite, so the collapsed segments are drawn
                    // at the kite.
                    tailObj.transform.position = transform.position;    //Just sets the parent of parts in the kite position to have a reference of close(0)
                }
            }
            else
            {
                enableTail = true;
                MoveTail();
            }

        }

        if (!hasTail && captured)
            if (crossGrabbed != null)
            {   //Faz o bot acompanhar o cursor
                // A captured kite without a tail is held on the ray from the camera through the
                // grabber's crosshair, at its current camera distance.
                Vector3 normalMove = crossGrabbed.position - gameCamera.position;
                Vector3 overPos = gameCamera.position + normalMove.normalized * distanceFromCamera;
                // A rate of 7 per second gives about 7 * 0.0167 = 0.117 of the remaining gap per
                // frame at 60 fps, so the kite trails the crosshair smoothly.
                transform.position = Vector3.Lerp(transform.position, overPos, 7 * Time.deltaTime);
                transform.rotation = Quaternion.Slerp(transform.rotation, playerGrabbedScr.transform.rotation, 7 * Time.deltaTime);
            }

        //Update da posição dos botões na nova interface
        Vector2 buttonPos = new Vector2();
        // Online, only the client whose player ID matches playerGrabbedId gets a catch button; it
        // is kept over the kite's screen position each frame.
        if (online && captured && playerGrabbedId == PhotonNetwork.player.ID)
        {
            if (clickKiteCut != null)
            {
                buttonPos = cam.WorldToScreenPoint(kiteRender.transform.position);
                clickKiteCut.rectTransform.position = buttonPos;
            }
            else if (!btHasBeenCreated)
                createCatchButton();
        }

        // Offline there is one viewer, so any captured kite shows its catch button.
        if (!online && captured)
        {
            if (clickKiteCut != null)
            {
                buttonPos = cam.WorldToScreenPoint(kiteRender.transform.position);
                clickKiteCut.rectTransform.position = buttonPos;
            }
            else if (!btHasBeenCreated)
                createCatchButton();
        }



        // String, cut area and life are updated only until the kite is cut; both branches below do
        // the same.
        if (!cutted)
        {
            if (online)
            {
                LinePosition();
                AimPosition();
                //Morte por corte
                if (engaged)
                    decreaseLife();
                else
                    recoveryLife();

            }
            else
            {
                LinePosition();
                AimPosition();
                //Morte por corte
                if (engaged)
                    decreaseLife();
                else
                    recoveryLife();
            }
        }


    }

    /// <summary>
    /// Decreases the life of the kite.
    /// When life if below 0, and player is online, this method calls the method click needed to cut the player.
    /// When life if below 0, and player is offline, this method calls the offlineCut method.
    /// If the kite does not have enemy to fight, it does not lose life, and recovers of recoveryLife method.
    /// </summary>
    public virtual void decreaseLife()
    {
        // realDamage is per second; at 18 and 60 fps that is 0.3 per frame, so 100 life lasts
        // about 5.6 seconds.
        life -= realDamage * Time.deltaTime;
        // hunterCross is null on the kite that was engaged by the other, so this side shows its
        // own and the opponent's life; the side that started the fight has its bars zeroed.
        if (hunterCross == null)
        {
            newCrosshair.fillAmount = 1;
            // Dividing by 200 shows full life as a half bar; with no opponent script known, the
            // enemy bar shows 0.5.
            lifeBar.fillAmount = life / 200;

            if (playerEngaged != null)
            {
                if (scrPlayerEngaged == null)
                    enemyLifeBar.fillAmount = 0.5f;
                else
                    enemyLifeBar.fillAmount = scrPlayerEngaged.life / 200;
            }
            else
                enemyLifeBar.fillAmount = 0.5f;

        }
        else
        {
            lifeBar.fillAmount = 0;
            enemyLifeBar.fillAmount = 0;
            newCrosshair.fillAmount = 0;
        }


        if (online)
        {
            // Only the owner decides its own cut; life is clamped to 0 and onlineCut is sent to
            // all clients with the local player ID and the opponent's owner ID.
            if (life <= 0 && thisPhotonView.isMine)
            {
                life = 0;
                if (playerEngaged != null)
                {
                    scrPlayerEngaged = null;
                    // Requires the opponent to still have a PhotonView; if playerEngaged is null
                    // nothing is sent and life stays at 0 until an engagement resumes.
                    thisPhotonView.RPC("onlineCut", PhotonTargets.All, PhotonNetwork.player.ID, playerEngaged.GetComponent<PhotonView>().ownerId);
                }
            }
        }
        else
        {
            // Offline the cut runs locally, and only if an opponent is still linked.
            if (life <= 0)
            {
                life = 0;
                if (playerEngaged != null)
                {
                    scrPlayerEngaged = null;
                    offlineCut();
                }
            }

        }
    }

    /// <summary>
    /// When a kite is not engaged, this method takes care of the life regeneration.
    /// </summary>
    public virtual void recoveryLife()
    {
        //Regeneração normal
        if (life < maxLife)
            life += recovery * Time.deltaTime;
        else
            life = maxLife;

        // life is clamped only on the call after it reaches maxLife, so it can end one frame
        // slightly above 100, for example 99.95 + 5 * 0.016 = 100.03. The bars are null-checked
        // here but not in decreaseLife.
        if (lifeBar != null)
            lifeBar.fillAmount = life / 200;

        if (enemyLifeBar != null)
            enemyLifeBar.fillAmount = 0;
        if (newCrosshair != null)
            newCrosshair.fillAmount = 0.5f;

    }

    /// <summary>
    /// Makes the simulation of the taught
    /// </summary>
    public virtual void LinePosition()
    {
        // Draws the string. With an opponent's crosshair it has three vertices and bends through a
        // lagging middle point; without one it runs straight from reel to kite.
        Renderer crossRenderer = null;
        if (!cutted)
        {
            if (hunterCross != null)
            {

                // Vector3.zero means no middle point yet, so the first engaged frame starts
                // exactly at the opponent's crosshair.
                if (oldPosMidLine == Vector3.zero)
                    oldPosMidLine = hunterCross.position;

                // The middle vertex closes 6 * deltaTime of the gap per frame, so the bend trails
                // the opponent's crosshair.
                Vector3 midPos = Vector3.Lerp(oldPosMidLine, hunterCross.position, 6 * Time.deltaTime);
                oldPosMidLine = midPos;

                line.SetVertexCount(3);
                line.SetPosition(0, carretelObjects[lineSlotIndex].position);
                line.SetPosition(1, midPos);
                line.SetPosition(2, linePosition.position);

                crossRenderer = crosshair.gameObject.transform.GetComponent<Renderer>();
                if (crossRenderer.enabled)//Disable the renderer
                    crossRenderer.enabled = false;

                if (newCrosshair != null)
                {
                    // Viewport coordinates run 0 to 1, so they are scaled to the 800-wide canvas;
                    // with usefulPart 0.9375 the viewport centre (0.5, 0.5) becomes (400, 225).
                    Vector3 posCrossUI = cam.WorldToViewportPoint(midPos);
                    posCrossUI.x *= 800;
                    posCrossUI.y *= (480 * usefulPart);
                    newCrosshair.rectTransform.anchoredPosition = posCrossUI;
                }
            }
            else
            {
                // Clearing the sentinel makes the next engagement restart the bend at the
                // opponent's crosshair, not at a stale point.
                oldPosMidLine = Vector3.zero;
                line.SetVertexCount(2);
                line.SetPosition(0, carretelObjects[lineSlotIndex].position);
                line.SetPosition(1, linePosition.position);

                crossRenderer = crosshair.gameObject.transform.GetComponent<Renderer>();
                // The crosshair reappears with its texture offset reset, only on the frame it was
                // hidden.
                if (!crossRenderer.enabled)//Enable the renderer
                {
                    crossRenderer.enabled = true;
                    crossMat.SetTextureOffset("_MainTex", new Vector2(0, 0));
                }

            }
        }
    }

    /// <summary>
    /// Generate the aimpostion that is actualy the cutArea and keeps it on the right position.
    /// </summary>
    public virtual void AimPosition()
    {
        // linePosition is turned toward the reel, so its forward axis points along the string.
        linePosition.LookAt(carretelObjects[lineSlotIndex].position);
        // The cut area sits 30 units from the kite along the string toward the reel.
        Vector3 cutfixPosition = linePosition.position + linePosition.forward * 30;
        cutArea.position = cutfixPosition;

        // Turning it to face the camera keeps the crosshair sprite facing the viewer.
        cutArea.LookAt(gameCamera.position);

        /*This updates the crosshair position*/
        if (newCrosshair != null)
        {
            // While engaged on its own radar, LinePosition places the UI crosshair at the bend;
            // otherwise it tracks the cut area. The else below pairs with the isVisible check and
            // moves it off screen at (-50, -50).
            if (hunterCross == null)
                if (kiteRender.isVisible)
                {
                    Vector3 posCrossUI = cam.WorldToViewportPoint(cutArea.position);
                    posCrossUI.x *= 800;
                    posCrossUI.y *= (480 * usefulPart);
                    newCrosshair.rectTransform.anchoredPosition = posCrossUI;
                }
                else    //Out of the scene visualization
                    newCrosshair.rectTransform.anchoredPosition = new Vector2(-50, -50);
        }
    }

    /// <summary>
    /// Obtains the transforms uses to move the tail.
    /// </summary>
    public virtual void GetTailParts()
    {
        if (hasTail)
        {
            // The tail container is a separate root object, not a child of the kite, so the
            // segments are moved only by MoveTail; destroy paths move it to /Trash.
            tailObj = new GameObject();
            // The online name carries the owner ID and view ID, so each client's tails have
            // different names.
            if (online)
                tailObj.transform.name = "PlayerTail" + " " + GetComponent<PhotonView>().ownerId + "-" + GetComponent<PhotonView>().viewID;
            else if (transform.CompareTag("BootKite"))
            {
                tailObj.tag = "BootTail";
                tailObj.transform.name = "BotTail";
            }
            else
                tailObj.transform.name = "PlayerTail";
            // Every segment starts at the kite renderer's position and is stored in arrayParts at
            // the same index as its child order.
            for (int i = 0; i <= tParts - 1; i++)
            {
                // Instantiate with a Transform prefab returns the Transform of the new copy.
                Transform part = Instantiate(tailPart, kiteRender.transform.position, Quaternion.identity) as Transform;
                part.name = "p" + i;
                part.parent = tailObj.transform;
                arrayParts[i] = part;
            }
        }


    }

    /// <summary>
    /// Sets the texture to the tail parts
    /// </summary>
    /// <param name='texture'>
    /// Texture.
    /// </param>
    public virtual void SetTailTexture(Texture2D texture)
    {
        if (hasTail)
        {
            // Requires GetTailParts to have run, with each segment holding Pivot/p1 to p4.
            Material material = null;
            for (int i = 0; i <= tParts - 1; i++)
            {
                // The first segment's p1 material is cloned once, given the texture and then
                // assigned to all four pieces of every segment, so the whole tail shares one
                // material.
                if (i == 0)
                {
                    material = tailObj.transform.GetChild(i).Find("Pivot/p1").GetComponent<Renderer>().material;
                    material.mainTexture = texture;
                    material.name = "mainMaterial";
                }
                // For index 0 this reassigns the same material that was just cloned.
                tailObj.transform.GetChild(i).Find("Pivot/p1").GetComponent<Renderer>().material = material;
                tailObj.transform.GetChild(i).Find("Pivot/p2").GetComponent<Renderer>().material = material;
                tailObj.transform.GetChild(i).Find("Pivot/p3").GetComponent<Renderer>().material = material;
                tailObj.transform.GetChild(i).Find("Pivot/p4").GetComponent<Renderer>().material = material;
            }
        }

    }

    public virtual void MoveTail()
    {
        Vector3 moveTo = new Vector3();
        int i;
        // Three modes: captured, where the tail hangs from the grabber's crosshair; flying or
        // grounded, where the segments hang from tailCenter; and cut and falling, where tailCenter
        // swings from side to side.
        if (crossGrabbed != null && captured)
        {
            Vector3 normalMove = crossGrabbed.position - gameCamera.position;
            Vector3 overPos = gameCamera.position + normalMove.normalized * distanceFromCamera;

            // The grabbed segment is pulled to the crosshair point and copies the roll of the
            // grabber's tailCenter.
            i = partGrabbed;
            // Puts the grabbed segment 0.1 units below that point along the grabber's tailCenter
            // up axis.
            moveTo = overPos + -playerGrabbedScr.tailCenter.up * 0.1f;
            arrayParts[i].rotation = Quaternion.Slerp(arrayParts[i].rotation, playerGrabbedScr.tailCenter.rotation, 3 * Time.deltaTime);
            arrayParts[i].position = Vector3.Lerp(arrayParts[i].position, moveTo, Time.deltaTime * 11);

            //Determina a posição para tras
            for (i = partGrabbed - 1; i >= 0; i--)
            {
                // Segments below the grabbed one each hang 0.8 units down the up axis of the
                // segment above them.
                moveTo = arrayParts[i + 1].position + -arrayParts[i + 1].up * 0.8f;
                arrayParts[i].rotation = Quaternion.Slerp(arrayParts[i].rotation, arrayParts[i + 1].rotation, Time.deltaTime * 5);
                arrayParts[i].position = Vector3.Lerp(arrayParts[i].position, moveTo, Time.deltaTime * 11);
            }

            //Determina a posição para frente
            for (i = partGrabbed + 1; i < tParts; i++)
            {
                // Segments above the grabbed one are chained from their lower neighbour instead,
                // so the kite end hangs from the grabbed point.
                Vector3 overTailPart = arrayParts[i - 1].position + -arrayParts[i - 1].up * 0.8f;
                arrayParts[i].rotation = Quaternion.Slerp(arrayParts[i].rotation, arrayParts[i - 1].rotation, Time.deltaTime * 7);
                arrayParts[i].position = Vector3.Lerp(arrayParts[i].position, overTailPart, Time.deltaTime * 11);
            }

            // The kite itself is pulled to just below the last segment, so it dangles at the end
            // of its own tail.
            moveTo = arrayParts[tParts - 1].position + -arrayParts[tParts - 1].up * 0.1f;

            // The kite model is flipped 180 degrees on Z and raised to y = 1.2 inside the kite
            // while it hangs.
            kiteObj.localEulerAngles = new Vector3(kiteObj.localEulerAngles.x, kiteObj.localEulerAngles.y, 180);
            kiteObj.localPosition = new Vector3(kiteObj.localPosition.x, 1.2f, kiteObj.localPosition.z);

            // Kite rotation and position ease toward the last segment, at rates of 5 and 10 per
            // second.
            transform.rotation = Quaternion.Slerp(transform.rotation, arrayParts[tParts - 1].rotation, Time.deltaTime * 5);
            transform.position = Vector3.Lerp(transform.position, moveTo, Time.deltaTime * 10);

        }
        else
        {
            //Chama a animação normal da cauda
            if (!cutted || onGround)
            {
                // Built from the top down, so each segment reads the position its upper neighbour
                // has this frame.
                for (i = tParts - 1; i >= 0; i--)
                {
                    if (i == tParts - 1)
                    {
                        // The top segment hangs 0.1 units below tailCenter and matches its
                        // rotation.
                        moveTo = tailCenter.position + -tailCenter.up * 0.1f;
                        arrayParts[i].rotation = Quaternion.Slerp(arrayParts[i].rotation, tailCenter.rotation, 3 * Time.deltaTime);

                    }
                    else
                    {
                        // Each lower segment hangs 0.8 units along its upper neighbour's negative
                        // up axis, giving the spacing between segments.
                        moveTo = arrayParts[i + 1].position + -arrayParts[i + 1].up * 0.8f;
                        arrayParts[i].rotation = Quaternion.Slerp(arrayParts[i].rotation, arrayParts[i + 1].rotation, Time.deltaTime * 5);
                    }
                    // A rate of 12 per second lets the tail lag behind, which makes it trail in
                    // turns.
                    arrayParts[i].position = Vector3.Lerp(arrayParts[i].position, moveTo, Time.deltaTime * 12);
                }


            }
            else
            { //Ou chama a animação de perda de vôo

                // When falling, the tail is tipped 40 degrees on X and swings on Z through 0: from
                // 210 up through 360, wrapping to 1, to past 140, then back down to 9, wrapping to
                // 359, and down to below 220.
                tailCenter.localEulerAngles = new Vector3(40, tailCenter.localEulerAngles.y, tailCenter.localEulerAngles.z);

                // Z is read as 0 to 360, so the 180 test tells which side of the swing the tail is
                // on.
                float z = tailCenter.localEulerAngles.z;
                int topValue = 150;
                int downValue = 210;



                //Altera o sentido da rotação do eixo Z da cauda
                if (z > topValue - 10 && z < 180)
                    turningRight = false;
                else if (z < downValue + 10 && z > 180)
                    turningRight = true;


                //Gira no  sentido horário se verdadeiro
                if (turningRight)
                {
                    // Lerp never reaches 360, so the value is snapped to 1 once above 350, which
                    // crosses the wrap and continues toward 150 on later frames.
                    if (z > 180)
                    {
                        // Lerp at 3 per second closes about 5 percent of the gap per frame at 60
                        // fps.
                        z = Mathf.Lerp(z, 360, Time.deltaTime * 3);
                        // Snapping to 1 moves the angle below 180, so later frames take the branch
                        // that eases toward 150.
                        if (z > 350) z = 1;
                    }
                    else
                        z = Mathf.Lerp(z, topValue, Time.deltaTime * 3);
                }
                else
                {    //ou no sentido anti-horário se falso
                    // Mirror case: ease toward 0, snap to 359 once below 10, then ease toward 210.
                    if (z > 0 && z < 180)
                    {
                        // As with 360 on the other side, Lerp only approaches 0, so it needs the
                        // snap below 10.
                        z = Mathf.Lerp(z, 0, Time.deltaTime * 3);
                        // After the snap the angle is above 180, so the next frames ease down
                        // toward 210.
                        if (z < 10)
                            z = 359;
                    }
                    else
                        z = Mathf.Lerp(z, downValue, Time.deltaTime * 3);

                }
                //Aplica a rotação da cauda
                tailCenter.localEulerAngles = new Vector3(tailCenter.localEulerAngles.x, tailCenter.localEulerAngles.y, z);


                //Parts move - Controla o movimento de cada parte da cau individualmente
                for (i = tParts - 1; i >= 0; i--)
                {
                    // The chain rebuild matches the flying case, with slower rates of 3 and 10 so
                    // the falling tail flops.
                    if (i == tParts - 1)
                    {
                        moveTo = tailCenter.position + -tailCenter.up * 0.1f;
                        arrayParts[i].rotation = Quaternion.Slerp(arrayParts[i].rotation, tailCenter.rotation, 3 * Time.deltaTime);

                    }
                    else
                    {
                        moveTo = arrayParts[i + 1].position + -arrayParts[i + 1].up * 0.8f;
                        arrayParts[i].rotation = Quaternion.Slerp(arrayParts[i].rotation, arrayParts[i + 1].rotation, Time.deltaTime * 3);
                    }
                    // Positions ease at 10 per second here instead of 12.
                    arrayParts[i].position = Vector3.Lerp(arrayParts[i].position, moveTo, Time.deltaTime * 10);
                }

            }




        }

    }


    public virtual void GetKeys()
    {
        // Left and right fire once per key press, while down and up act for as long as they are
        // held; checks run in that order, so a turn press overrides a held key that frame.
        if (Input.GetKeyDown("left"))
            GetGestures("left");
        else
            if (Input.GetKeyDown("right"))
            GetGestures("right");
        else
            if (Input.GetKey(KeyCode.DownArrow))
            GetGestures("holdDOWN");
        else
            if (Input.GetKey(KeyCode.UpArrow))
            GetGestures("holdUP");
        else
            GetGestures("release");

    }

    public virtual void GetGestures(string gesture)
    {
        {

            // Nothing happens while control is disabled, for example during the dive tutorial
            // pause, or on the ground.
            if (!disableControl && !onGround)
            {

                //Check wich side is the kite, left side(true), right side(false)
                float z = transform.eulerAngles.z;
                // Same band as Move: a roll of 150 to 210 degrees, meaning the kite is near upside
                // down.
                bool turningLeft = false;
                // Inside that band turn gestures are ignored, while the up and down holds still
                // apply.
                if (z <= 210 && z >= 150)
                    turningLeft = true;
                else
                    turningLeft = false;

                // A cut kite keeps no control, and the tutorial counters below are skipped as
                // well.
                if (!cutted)
                {
                    // A turn clears both holds, and Move clears them again.
                    if (gesture == "right" && !turningLeft)
                    {
                        powerPull = false;
                        powerDown = false;
                        Move("r");
                    }

                    else
                    if (gesture == "left" && !turningLeft)
                    {
                        powerPull = false;
                        powerDown = false;
                        Move("l");
                    }
                    else
                    if (gesture == "holdUP")
                    {
                        // The small impulse each frame adds to the steady upward force Movement
                        // applies while powerPull is set.
                        kiteR.AddForce(Vector3.up * Time.deltaTime * 5, ForceMode.Impulse);
                        powerPull = true;
                        powerDown = false;

                    }
                    else
                    if (gesture == "holdDOWN")
                    {
                        //GO UP and reset the kite to 0 degrees if its not turning
                        if (!powerDown)
                            if (z >= 0 && z < 150)
                                GetGestures("right");

                            else
                            if (z > 210)
                                GetGestures("left");


                        // A new dive first calls GetGestures again with a turn, right for a roll
                        // of 0 to 150 and left above 210. That nested call also runs the tutorial
                        // block with the turn gesture, and its Move clears both flags, which are
                        // then set here.
                        powerPull = false;
                        powerDown = true;

                    }
                    else
                    if (gesture == "release")
                    {
                        powerPull = false;
                        powerDown = false;
                    }


                    // The tutorial runs only offline and reads its state from scrMenu, which only
                    // the offline branch of Start or StartTwo assigns.
                    if (!online)
                    {
                        // Steps 2 and 3 count turn presses; the step advances on the eighth press,
                        // when touchCount goes above 7.
                        if (scrMenu.tutorialStep == 2)
                        {
                            if (gesture == "right")
                            {
                                scrMenu.touchCount++;
                                // touchCount is reset after advancing so the next counting step
                                // starts from zero.
                                if (scrMenu.touchCount > 7)
                                {
                                    scrMenu.nextTutorialStep();
                                    scrMenu.touchCount = 0;
                                    scrMenu.myAudioSource.PlayOneShot(scrMenu.tutorialConfirm, 1);
                                }
                            }
                        }
                        else
                        if (scrMenu.tutorialStep == 3)
                        {
                            if (gesture == "left")
                            {
                                scrMenu.touchCount++;
                                if (scrMenu.touchCount > 7)
                                {
                                    scrMenu.nextTutorialStep();
                                    scrMenu.touchCount = 0;
                                    scrMenu.myAudioSource.PlayOneShot(scrMenu.tutorialConfirm, 1);
                                }
                            }
                        }
                        else
                        if (scrMenu.tutorialStep == 4)
                        {
                            // Step 4 accumulates up-hold time and resets it on release; on the
                            // first gesture call after 2 seconds, the step advances whatever the
                            // gesture is.
                            if (scrMenu.timerTouchHold < 2)
                            {
                                if (gesture == "holdUP")
                                    scrMenu.timerTouchHold += Time.deltaTime;
                                else
                                if (gesture == "release")
                                    scrMenu.timerTouchHold = 0;
                            }
                            else
                            {
                                // touchCount is still incremented here, even though this step
                                // counts time.
                                scrMenu.timerTouchHold = 0;
                                scrMenu.touchCount++;
                                scrMenu.nextTutorialStep();
                                scrMenu.myAudioSource.PlayOneShot(scrMenu.tutorialConfirm, 1);
                            }
                        }
                        else
                        if (scrMenu.tutorialStep == 5)
                        {
                            // Step 5 needs 3 seconds of continuous dive; other gestures neither
                            // add time nor reset it.
                            if (gesture == "holdDOWN" || gesture == "release")
                            {
                                // Only the dive gesture adds time and only a release resets it.
                                if (scrMenu.timerTouchHold < 3)
                                {
                                    if (gesture == "holdDOWN")
                                        scrMenu.timerTouchHold += Time.deltaTime;
                                    else
                                    if (gesture == "release")
                                        scrMenu.timerTouchHold = 0;
                                }
                                else
                                {
                                    // Once the dive has lasted 3 seconds the step is confirmed and
                                    // controls are frozen.
                                    scrMenu.timerTouchHold = 0;
                                    scrMenu.myAudioSource.PlayOneShot(scrMenu.tutorialConfirm, 1);
                                    scrMenu.touchCount++;
                                    powerPull = false;
                                    powerDown = false;
                                    // Control comes back two seconds later in endDiveTutorial,
                                    // which then advances the step.
                                    disableControl = true;
                                    StartCoroutine(endDiveTutorial());
                                }
                            }
                        }

                    }

                }
            }
        }
    }

    public virtual IEnumerator endDiveTutorial()
    {

        // Keeps control disabled for two seconds after the dive step before moving on.
        yield return new WaitForSeconds(2);
        disableControl = false;
        scrMenu.nextTutorialStep();
    }

    public virtual void CallMoveRight()
    {
        // Parameterless wrappers so Invoke and InvokeRepeating can call a turn by name; the bot
        // code schedules them and cancels them with CancelInvoke.
        Move("r");
    }

    public virtual void CallMoveLeft()
    {
        Move("l");
    }



    public virtual void Movement()
    {
        // lookCamRot is only computed off the ground; the dive code below copies its angles, and
        // FixedUpdate calls this only while airborne.
        Quaternion lookCamRot = new Quaternion();
        if (!onGround)
        {
            // The kite turns to face the camera at speedAdjust per second, so its forward axis
            // points at the viewer.
            lookCamRot = Quaternion.LookRotation(gameCamera.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, lookCamRot, Time.fixedDeltaTime * speedAdjust);
        }

        //Estado de Corte
        if (cutted && !onGround)
            kiteR.AddForce(-Vector3.up * Time.deltaTime * 100);
        //Estado de vôo
        if (kiteR.rotation.eulerAngles.z > 2 && kiteR.rotation.eulerAngles.z < 358)
        {//Muda a rotação da pipa quando ela gira muito para os lados para dar simeria e melhor equilibra nas curvas
            // Outside a 2-degree dead band a tilted kite drifts toward its tilt along the camera's
            // right axis and is torqued back upright, unless it is diving; a level kite gets a
            // small lift of 15 * deltaTime. Inside FixedUpdate, Time.deltaTime returns the fixed
            // step.
            if (kiteR.rotation.eulerAngles.z < 180)
            {
                if (!powerDown)
                {
                    // Roll between 2 and 180 degrees: push right, and torque around negative
                    // forward to level.
                    kiteR.AddForce(gameCamera.right * Time.deltaTime * 150 * speed);
                    // ForceMode.Acceleration ignores mass, so returnValue 7 gives the same angular
                    // acceleration on any kite.
                    kiteR.AddTorque(-transform.forward * returnValue, ForceMode.Acceleration);
                }
            }
            else
            if (kiteR.rotation.eulerAngles.z > 180)
            {
                // Roll between 180 and 358 degrees is the mirror case: push left and torque the
                // other way.
                if (!powerDown)
                {
                    kiteR.AddForce(-gameCamera.right * Time.deltaTime * 150 * speed);
                    kiteR.AddTorque(transform.forward * returnValue, ForceMode.Acceleration);
                }
            }
            //Propulsor lateral
            if (kiteR.rotation.eulerAngles.z > 30 && kiteR.rotation.eulerAngles.z < 330)
                kiteR.AddForce(kiteR.transform.up * Time.deltaTime * 240);
        }
        else
            kiteR.AddForce(Vector3.up * Time.deltaTime * 15);



        //Movimentação de Frente e trás
        distanceFromCamera = Vector3.Distance(transform.position, gameCamera.position);
        // Forward and back corrections apply only outside the band of 52 to 54 units from the
        // camera, which keeps the kite from jittering around the target distance.
        if (distanceFromCamera < camToKiteDistance - 1)
            kiteR.AddForce(-transform.forward * 10);
        else
        if (distanceFromCamera > camToKiteDistance + 1)
            kiteR.AddForce(transform.forward * 10);

        //Movimentação de cima para baixo controlada pelo mouse
        if (powerPull)
            kiteR.AddForce(Vector3.up * Time.deltaTime * 200);

        //FIX - Movimentação para baixo
        if (powerDown)
        {
            // On the first dive step the side is latched: leaning right gives an impulse right
            // with target 150, leaning left an impulse left with target 210, and a level kite gets
            // nothing and is checked again next step.
            if (lockRotation == 0)
            {    //Kite ta para a direita
                // Leaning right means a roll between 2 and 180 degrees.
                if (kiteR.rotation.eulerAngles.z > 2 && kiteR.rotation.eulerAngles.z < 180)
                {
                    kiteR.AddForce(Vector3.right * 2 * speed, ForceMode.Impulse);
                    // Latching the target ensures the impulse is applied only once per dive.
                    lockRotation = 150;
                }// Kite ta para a esquerda
                else
                if (kiteR.rotation.eulerAngles.z > 180 && kiteR.rotation.eulerAngles.z < 350)
                {
                    // Leaning left means a roll between 180 and 350 degrees.
                    kiteR.AddForce(Vector3.left * 2 * speed, ForceMode.Impulse);
                    lockRotation = 210;
                }
            }
            else
            {
                // After the latch, a torque of 70 (returnValue * 10) keeps rolling until Z reaches
                // the target; past it, a zero torque is applied.
                if (lockRotation == 150)
                {
                    // With target 150, the torque is applied while the roll is still below 150.
                    if (kiteR.rotation.eulerAngles.z < lockRotation)
                        kiteR.AddTorque(transform.forward * returnValue * 10, ForceMode.Force);
                    else
                        kiteR.AddTorque(transform.forward * returnValue * 0, ForceMode.Force);
                }
                if (lockRotation == 210)
                {
                    if (kiteR.rotation.eulerAngles.z > lockRotation)
                        kiteR.AddTorque(-transform.forward * returnValue * 10, ForceMode.Force);
                    else
                        kiteR.AddTorque(-transform.forward * returnValue * 0, ForceMode.Force);

                }
            }
            // Extra downward pull of 60 * speed per second.
            kiteR.AddForce(-Vector3.up * Time.deltaTime * 60 * speed);
            // Pitch and yaw are copied from lookCamRot in two steps through eulerAngles, so while
            // diving only the roll stays free.
            Quaternion rotation = transform.rotation;
            Vector3 euler = rotation.eulerAngles;
            euler.x = lookCamRot.eulerAngles.x;
            rotation.eulerAngles = euler; transform.rotation = rotation;

            // The second step re-reads the rotation, so the pitch just set is kept when yaw is
            // copied.
            rotation = transform.rotation;
            euler = rotation.eulerAngles;
            euler.y = lookCamRot.eulerAngles.y;
            rotation.eulerAngles = euler; transform.rotation = rotation;
        }
        else
        if (lockRotation != 0)
            lockRotation = 0;

    }

    /// <summary>
    /// A method that chooses if the move is leftt or right, then adds torque to the kite giving it rotation
    /// </summary>
    /// <param name='dir'>
    /// left or right
    /// </param>
    public virtual void Move(string dir)
    {
        //Check wich side is the kite, left side(true), right side(false)
        float z = transform.eulerAngles.z;
        // Roll between 150 and 210 degrees counts as near upside down, and then no torque is
        // added.
        bool turningLeft = false;
        if (z <= 210 && z >= 150)
            turningLeft = true;
        else
            turningLeft = false;

        // Each call gives one impulse of pullValue (3000) around the forward axis: "l" turns one
        // way, "r" the other, and any other string adds nothing.
        if (!turningLeft)
        {
            // "l" torques around negative forward and "r" around positive forward.
            if (dir == "l")
                kiteR.AddTorque(-transform.forward * pullValue, ForceMode.Impulse);
            else
            if (dir == "r")
                kiteR.AddTorque(transform.forward * pullValue, ForceMode.Impulse);
        }

        // Any turn ends a pull or dive hold, so the holds must be re-asserted every frame while
        // held.
        powerDown = false;
        powerPull = false;
    }

    /// <summary>
    /// Called to get an update on the kites positions.
    /// </summary>
    [PunRPC]
    public virtual void actualizeKiteArray()
    {
        // RPC that refreshes both snapshots; radars and capture checks see only what existed at
        // the last call, and destroyed entries later compare equal to null and are skipped.
        players = GameObject.FindGameObjectsWithTag("Player");
        bots = GameObject.FindGameObjectsWithTag("BootKite");
    }

    public virtual void offlineRadar()
    {
        // Offline engagement check. For every other uncut kite the weaker one, with the lower
        // cutPower or on a tie the lower kiteID, engages when the crosshairs come within 2.5 units
        // and lets go beyond 4; the gap between the two keeps the link from flickering.
        KiteControl scrPlayer = null;
        GameObject player = null;
        // Player kites are scanned first; a change there returns before bots are looked at this
        // tick.
        if (players != null)
        {
            // engage is recomputed for every candidate, so its starting value does not matter.
            bool engage = false;

            for (int i = 0; i < players.Length; i++)
            {
                player = players[i];
                if (player != null)
                {

                    scrPlayer = player.GetComponent<KiteControl>();


                    // Skips itself and kites that are already cut.
                    if ((scrPlayer.kiteID != kiteID) && !scrPlayer.cutted)
                    {
                        engage = false;

                        /*Calcula as condições de prioridade */
                        if (cutPower < scrPlayer.cutPower)
                            engage = true;
                        else if (cutPower == scrPlayer.cutPower && kiteID < scrPlayer.kiteID) //Se a pipa que tá testando for maior em ID mas igual em poder, então ela ataca
                            engage = true;


                        //Só quando é bot
                        if (transform.CompareTag("BootKite"))
                        {
                            // Bot AI: a player within 28 units becomes the hunt target if none is
                            // set, and the hunt is dropped once that same target is farther than
                            // 28.
                            float normalDistance = Vector3.Distance(player.transform.position, transform.position);
                            {
                                // A kite exactly 28 units away neither starts nor ends a hunt.
                                if (normalDistance < 28 && huntTarget == null)
                                    IAsortAction(i, engage);
                                else
                                if (normalDistance > 28 && huntTarget == player.transform)
                                    IAdesableAction();
                            }

                        }



                        if (engage)
                        {

                            // Distance is measured crosshair to crosshair, not kite to kite.
                            Transform enemyCross = player.transform.Find("cutArea/crosshair");

                            // Example: crosshairs 3 units apart never start a fight, but a fight
                            // already running at 3 units continues until the gap passes 4.
                            float distance = Vector3.Distance(enemyCross.position, crosshair.position);
                            //Engaja se a distancia for menor que o normal
                            if (hunterCross == null && distance < 2.5f && !scrPlayer.engaged)
                            {
                                // A kite whose engaged flag is already set is not taken by a
                                // second kite.
                                offlineEngage(scrPlayer.kiteID, true, false);
                                // Returning ends this tick after one change, so at most one
                                // engagement changes per 0.25-second tick.
                                return;
                            }
                            else
                            //Desengaja se a pipa que o existe estiver engajada e a pipa engajada for a esta e a distancia for maior
                            if (hunterCross != null && player.transform == playerHunter && distance > 4)
                            {
                                offlineEngage(scrPlayer.kiteID, false, false);
                                return;
                            }

                        }
                    }



                }
            }
        }
        if (bots != null)
        {
            // The bot loop follows the same rules, but ends with break instead of return.
            bool engage = true;
            for (int i = 0; i < bots.Length; i++)
            {
                player = bots[i];
                if (player != null)
                {

                    scrPlayer = player.GetComponent<KiteControl>();

                    // Same self and cut checks for bots.
                    if ((scrPlayer.kiteID != kiteID) && !scrPlayer.cutted)
                    {
                        // The lower cutPower wins; on a tie the lower kiteID engages.
                        engage = false;
                        /*Calcula as condições de prioridade */
                        if (cutPower < scrPlayer.cutPower)
                            engage = true;
                        else if (cutPower == scrPlayer.cutPower)
                            if (kiteID < scrPlayer.kiteID) //Se a pipa que tá testando for maior em ID mas igual em poder, então ela ataca
                                engage = true;

                        if (engage)
                        { //Testa se existe algum player perto Hunter                        

                            Transform enemyCross = player.transform.Find("cutArea/crosshair");

                            float distance = Vector3.Distance(enemyCross.position, crosshair.position);
                            //Engaja se a distancia for menor que o normal

                            if (hunterCross == null && distance < 2.5f && !scrPlayer.engaged)
                            {
                                // Logs each bot engagement with its kiteID.
                                print("engaged " + scrPlayer.kiteID);
                                // The last argument makes offlineEngage search BootKite-tagged
                                // objects for the ID.
                                offlineEngage(scrPlayer.kiteID, true, true);
                                // Break ends the bot loop at the first engagement change.
                                break;
                            }
                            else
                            //Desengaja se a pipa que o existe estiver engajada e a pipa engajada for a esta e a distancia for maior
                            if (hunterCross != null && player.transform == playerHunter && distance > 4)
                            {
                                print("desengaged " + scrPlayer.kiteID);
                                offlineEngage(scrPlayer.kiteID, false, true);
                                break;
                            }
                        }
                    }


                }
            }
        }
    }


    /// <summary>
    /// Unified command to engage a kite when a enemy crossed into its cutarea.
    /// </summary>
    /// <param name='playerNumber'>
    /// Player number.
    /// </param>
    /// <param name='enable'>
    /// Enable.
    /// </param>
    /// <param name='isBot'>
    /// Is bot.
    /// </param>
    public virtual void offlineEngage(int playerNumber, bool enable, bool isBot)
    {
        // Finds the opponent by kiteID among Player or BootKite objects. Enabling links both kites
        // and sets each side's drain. Any other case clears the link and needs playerHunter to be
        // set.
        GameObject player = null;
        GameObject[] playersArray = null;
        // The isBot flag decides which tag to search; a kite already tagged KiteCut is not found.
        if (!isBot)
            playersArray = GameObject.FindGameObjectsWithTag("Player");
        else
            playersArray = GameObject.FindGameObjectsWithTag("BootKite");

        // The first kite with a matching kiteID is taken.
        foreach (GameObject p in playersArray)
        {
            KiteControl kScr = p.transform.GetComponent<KiteControl>();
            if (kScr.kiteID == playerNumber)
            {
                player = p;
                break;
            }
        }


        // Only this side stores playerHunter and hunterCross, so only the kite that started the
        // fight bends its string through the other's crosshair.
        if (enable && player != null)
        {//Adiciono o jogador como inimigo
            // Both kites point to each other through playerEngaged, and the opponent also gets
            // this script so its UI can show this kite's life.
            playerHunter = player.transform;
            KiteControl scrpH = playerHunter.GetComponent<KiteControl>();
            hunterCross = player.transform.Find("cutArea/crosshair");
            playerEngaged = playerHunter;//Adiciona este objeto para fins de calculo de vida do inimigo no localplayer
            // The opponent's links are written directly, so both kites are engaged from this one
            // call.
            scrpH.playerEngaged = transform;
            scrpH.scrPlayerEngaged = GetComponent<KiteControl>();

            engaged = true;
            scrpH.engaged = true;

            //Calcula o dano sofrido pelo playerengajado();
            float hunterDamage = scrpH.damage;
            // Each kite's drain is the other's damage minus its own shield; for example, damage 20
            // and shield 6 here against damage 30 and shield 9 give this kite 30 - 6 = 24 per
            // second and the opponent 20 - 9 = 11.
            realDamage = hunterDamage - shield;
            //Calcula o dano dado pelo playerengajado();
            float hunterShield = scrpH.shield;
            // The opponent's drain uses this kite's damage and the opponent's shield.
            float realDamage2 = this.damage - hunterShield;
            scrpH.realDamage = realDamage2;

        }
        else
        {//Fim do engajamento
            // Clears the opponent's engaged flag and link as well as this kite's own fields.
            playerHunter.GetComponent<KiteControl>().engaged = false;
            playerHunter.GetComponent<KiteControl>().playerEngaged = null;
            playerEngaged = null;
            hunterCross = null;
            playerHunter = null;
            engaged = false;
            scrPlayerEngaged = null;

        }
    }

    public virtual void radar()
    {//Testa se as condições de batalha são favoraveis


        // Online engagement check. It uses the same rules as offlineRadar, but with PhotonView
        // viewID as the identity and tie-breaker, and each change is sent as a cutEngage RPC so
        // every client links the same pair.
        Transform enemyCross = null;
        PhotonView pw = null;
        bool engage = false;
        // Player kites are not checked while BuildGame is waiting for a new match; bots are still
        // checked below.
        if (players != null && !scrBuildGame.waitingNewMatch)
        {
            // Reset per candidate below, so this starting value is not used.
            engage = true;
            for (int i = 0; i < players.Length; i++)
            {
                GameObject player = players[i];
                if (player != null)
                {

                    KiteControl scrPlayer = player.GetComponent<KiteControl>();
                    pw = player.GetComponent<PhotonView>();

                    // viewID identifies kites across clients, where kiteID is only used offline.
                    if ((pw.viewID != thisPhotonView.viewID) && !scrPlayer.cutted)
                    {
                        engage = false;
                        /*Calcula as condições de prioridade */
                        if (cutPower < scrPlayer.cutPower)
                            engage = true;
                        else if (cutPower == scrPlayer.cutPower)
                            if (thisPhotonView.viewID < pw.viewID) //Se a pipa que tá testando for maior em ID mas igual em poder, então ela ataca
                                engage = true;

                        //Só quando é bot
                        if (!transform.CompareTag("Player") && thisPhotonView.isSceneView)
                        {
                            // Bot AI runs only for scene-owned kites not tagged Player, and only
                            // where this radar runs.
                            float normalDistance = Vector3.Distance(player.transform.position, transform.position);
                            {
                                if (normalDistance < 28 && huntTarget == null)
                                    IAsortAction(i, engage);
                                else
                                if (normalDistance > 28 && huntTarget == player.transform)
                                    IAdesableAction();
                            }

                        }

                        if (engage)
                        { //Testa se existe algum player perto Hunter                        

                            enemyCross = player.transform.Find("cutArea/crosshair");

                            float distance = Vector3.Distance(enemyCross.position, crosshair.position);
                            //Engaja se a distancia for menor que o normal
                            if (hunterCross == null && distance < 2.5f && !scrPlayer.engaged)
                            {
                                // Sent to PhotonTargets.All, so the sender applies the link
                                // through the same RPC as everyone else.
                                thisPhotonView.RPC("cutEngage", PhotonTargets.All, pw.viewID, true, false);
                                return;
                            }
                            else
                            //Desengaja se a pipa que o existe estiver engajada e a pipa engajada for a esta e a distancia for maior
                            if (hunterCross != null && player.transform == playerHunter && distance > 4)
                            {
                                // A disengage is sent only for the opponent stored in
                                // playerHunter.
                                thisPhotonView.RPC("cutEngage", PhotonTargets.All, pw.viewID, false, false);
                                return;
                            }
                        }
                    }


                }
            }
        }
        if (bots != null)
        {
            // Bot pass: the same checks, with isBot true so the receivers search BootKite objects.
            engage = true;
            for (int i = 0; i < bots.Length; i++)
            {
                GameObject player = bots[i];
                if (player != null)
                {

                    KiteControl scrPlayer = player.GetComponent<KiteControl>();
                    pw = player.GetComponent<PhotonView>();

                    if ((pw.viewID != thisPhotonView.viewID) && !scrPlayer.cutted)
                    {
                        engage = false;
                        /*Calcula as condições de prioridade */
                        if (cutPower < scrPlayer.cutPower)
                            engage = true;
                        else if (cutPower == scrPlayer.cutPower)
                            if (thisPhotonView.viewID < pw.viewID) //Se a pipa que tá testando for maior em ID mas igual em poder, então ela ataca
                                engage = true;

                        if (engage)
                        { //Testa se existe algum player perto Hunter                        

                            enemyCross = player.transform.Find("cutArea/crosshair");

                            float distance = Vector3.Distance(enemyCross.position, crosshair.position);
                            //Engaja se a distancia for menor que o normal

                            if (hunterCross == null && distance < 2.5f && !scrPlayer.engaged)
                            {
                                // Breaks after one change, like the offline bot loop.
                                thisPhotonView.RPC("cutEngage", PhotonTargets.All, pw.viewID, true, true);
                                break;
                            }
                            else
                            //Desengaja se a pipa que o existe estiver engajada e a pipa engajada for a esta e a distancia for maior
                            if (hunterCross != null && player.transform == playerHunter && distance > 4)
                            {
                                thisPhotonView.RPC("cutEngage", PhotonTargets.All, pw.viewID, false, true);
                                break;
                            }
                        }
                    }


                }
            }
        }
    }

    /// <summary>
    /// RPC form of offlineEngage, run on every client, that matches the opponent by viewID.
    /// </summary>
    [PunRPC]
    public virtual void cutEngage(int playerNumber, bool enable, bool isBot)
    {
        // Stays null when no kite with that viewID has the searched tag, and then the call does
        // nothing.
        GameObject player = null;
        GameObject[] playersArray = null;
        if (!isBot)
            playersArray = GameObject.FindGameObjectsWithTag("Player");
        else
            playersArray = GameObject.FindGameObjectsWithTag("BootKite");

        // There is no break, so when several objects share the viewID the last one wins.
        foreach (GameObject p in playersArray)
        {
            PhotonView pw = p.transform.GetComponent<PhotonView>();
            // playerNumber carries a viewID here, not a kiteID.
            if (pw.viewID == playerNumber)
                player = p;
        }


        // The enable branch mirrors offlineEngage: both links are set and each side's drain is the
        // other's damage minus its own shield.
        if (player != null)
            if (enable)
            {//Adiciono o jogador como inimigo
                playerHunter = player.transform;
                KiteControl scrpH = playerHunter.GetComponent<KiteControl>();
                hunterCross = player.transform.Find("cutArea/crosshair");
                playerEngaged = playerHunter;//Adiciona este objeto para fins de calculo de vida do inimigo no localplayer
                scrpH.playerEngaged = transform;
                scrpH.scrPlayerEngaged = GetComponent<KiteControl>();

                engaged = true;
                scrpH.engaged = true;

                //Calcula o dano sofrido pelo playerengajado();
                float hunterDamage = scrpH.damage;
                realDamage = hunterDamage - shield;
                //Calcula o dano dado pelo playerengajado();
                float hunterShield = scrpH.shield;
                float realDamage2 = this.damage - hunterShield;
                scrpH.realDamage = realDamage2;

            }
            else
            {//Fim do engajamento
                playerHunter.GetComponent<KiteControl>().engaged = false;
                playerHunter.GetComponent<KiteControl>().playerEngaged = null;
                playerEngaged = null;
                hunterCross = null;
                playerHunter = null;
                engaged = false;
                scrPlayerEngaged = null;

            }
    }

    public virtual void GotCutted()
    {

        // Common cut handling for both modes: the flag stops LinePosition, AimPosition, the life
        // updates and the controls.
        cutted = true;
        // Stops every bot timer by name, so no scheduled turn fires on a cut kite.
        CancelInvoke("AutoPilot");
        CancelInvoke("Hunt");
        CancelInvoke("CallMoveRight");
        CancelInvoke("CallMoveLeft");
        powerPull = false;
        powerDown = false;
        anim.Play("cutted");
        Vector3 crosshairPos = new Vector3();
        // The cut effect appears at the opponent's crosshair when this kite started the fight,
        // otherwise at its own.
        if (hunterCross != null)
            crosshairPos = hunterCross.position;
        else
            crosshairPos = crosshair.position;



        // Spawned with the kite's rotation.
        Instantiate(cutFX, crosshairPos, transform.rotation);
        // Online, the cut sound plays only on the clients that own the cut kite or its opponent;
        // playerEngaged must still be set here.
        if (online)
        {
            // The opponent's PhotonView is read first, so the opponent must still exist when the
            // cut arrives.
            if (playerEngaged.GetComponent<PhotonView>().ownerId == PhotonNetwork.player.ID || thisPhotonView.ownerId == PhotonNetwork.player.ID)
                ASEffects.PlayOneShot(audioCut);
        }
        else
        if ((playerEngaged != null && playerEngaged.name == "_playerKite") || transform.name == "_playerKite")
            ASEffects.PlayOneShot(audioCut);

        // The world crosshair and the string disappear for good; OnStartGame does not turn them
        // back on.
        crosshair.gameObject.SetActive(false);
        line.enabled = false;


        //Apaga post de vida
        Transform trash = GameObject.Find("/Trash").transform;
        // The UI crosshair is reparented under /Trash so it stops showing over the falling kite.
        newCrosshair.transform.parent = trash;

        if (online)
        {
            KiteSync networkScript = GetComponent<KiteSync>();
            // The floating name label is blanked online.
            networkScript.guiKiteName.transform.GetComponent<Text>().text = string.Empty;
        }

    }

    public virtual void offlineCut()
    {
        // The tutorial bot advances the tutorial as soon as it is cut.
        if (transform.name == "_tutorialBot")
            GameObject.Find("/Canvas/_MainScript").GetComponent<ScrMenu>().nextTutorialStep();

        KiteControl engagedScr = null;
        // Runs before the links are cleared, because GotCutted still reads hunterCross and
        // playerEngaged.
        GotCutted();

        // The surviving opponent's side of the link is cleared, and scoring and the game-over text
        // depend on which kite was the player.
        if (playerEngaged != null)
        {
            engagedScr = playerEngaged.GetComponent<KiteControl>();
            // Clearing these on the opponent stops its fight and lets it engage others.
            engagedScr.playerHunter = null; engagedScr.hunterCross = null; engagedScr.engaged = false;

            // The surviving player scores when the cut kite was its opponent.
            if (engagedScr.transform.CompareTag("Player"))
                GameObject.Find("/Canvas/_MainScript").GetComponent<mainScript>().GotPoint("normal");
            if (transform.CompareTag("Player"))
                GameObject.Find("/Canvas/GamePlay").transform.Find("txt_GameOver").gameObject.SetActive(true);
        }



        hunterCross = null;
        engaged = false;
        scrPlayerEngaged = null;

        // A cut kite takes no further part in fights.
        CancelInvoke("offlineRadar");

        // A cut bot can be captured by the player's crosshair; a cut player loses the kite from
        // the save and the game-over sequence starts.
        if (transform.CompareTag("BootKite"))
            InvokeRepeating("offlineCheckCapture", 0.5f, 0.25f);
        else
        { //Olha a pipa de inicio
            // LoseKite followed by SaveKite writes the loss immediately.
            SaveLoad scrSL = GameObject.Find("/Canvas/_MainScript").GetComponent<SaveLoad>();
            scrSL.LoseKite(kiteIndex);
            scrSL.SaveKite();
            GameObject.Find("/Canvas/GamePlay").transform.Find("txt_GameOver").gameObject.SetActive(true);
            StartCoroutine(GameObject.Find("/Canvas/_MainScript").GetComponent<mainScript>().GameOver());
        }

        crossMat.SetTextureOffset("_MainTex", new Vector2(0, 0));

        // Bots other than the tutorial bot are replaced through mainScript.NewRespaw.
        if (transform.CompareTag("BootKite") && transform.name != "_tutorialBot")
            StartCoroutine(GameObject.Find("/Canvas/_MainScript").GetComponent<mainScript>().NewRespaw(true));


        // The player clears existPlayer, while a bot asks mainScript to check for game over.
        if (transform.CompareTag("Player"))
        {
            offlinePlayer = true;
            GameObject.Find("/Canvas/_MainScript").GetComponent<mainScript>().existPlayer = false;
        }
        else
            GameObject.Find("/Canvas/_MainScript").GetComponent<mainScript>().CheckGameOver();

        // Retagging takes the kite out of every Player and BootKite search, including later
        // actualizeKiteArray snapshots and the Hunt target check.
        transform.tag = "KiteCut";

    }

    /// <summary>
    /// RPC broadcast by the cut kite's owner and run on every client; playerId is that owner's
    /// player ID and hunterId is the opponent's owner ID.
    /// </summary>
    [PunRPC]
    public virtual void onlineCut(int playerId, int hunterId)
    {
        KiteControl engagedScr = null;
        // Ignored while a new match is pending, so cuts arriving between rounds change nothing.
        Transform networkMenu = GameObject.Find("/Canvas/NetworkMenu").transform;
        BuildGame bg = networkMenu.GetComponent<BuildGame>();
        // Without the new-match wait the cut runs in the order GotCutted first, then link
        // clearing, as offline.
        if (!bg.waitingNewMatch)//If not waiting a new match 
        {

            // Runs before the links are cleared, because GotCutted still reads hunterCross and
            // playerEngaged.
            GotCutted();
            if (playerEngaged != null)
            {
                engagedScr = playerEngaged.GetComponent<KiteControl>();
                engagedScr.playerHunter = null; engagedScr.hunterCross = null; engagedScr.engaged = false;

                // Only the hunter's own client awards the point, and only when the surviving
                // opponent is not a bot.
                if ((hunterId == PhotonNetwork.player.ID) && !engagedScr.transform.CompareTag("BootKite"))
                    bg.getPoint(hunterId);
                // The cut notice shows only on a client that owns this kite and is also the
                // hunter.
                if (hunterId == PhotonNetwork.player.ID && thisPhotonView.isMine)
                    GameObject.Find("/Canvas/GamePlay").transform.Find("txt_Corte").gameObject.SetActive(true);
            }

            hunterCross = null;
            engaged = false;
            scrPlayerEngaged = null;
            // A cut kite's radar is cancelled.
            CancelInvoke("radar");

            KiteSync networkScript = GetComponent<KiteSync>();
            // Tells KiteSync that this kite has been cut.
            networkScript.gotCut = true;

            // Only the cut kite's owner polls for capture; for a non-bot kite it also removes the
            // kite from the save and asks BuildGame whether play can continue.
            if (playerId == PhotonNetwork.player.ID)
            {
                //Olha a pipa de inicio
                InvokeRepeating("checkCapture", 0.5f, 0.25f);
                if (!transform.CompareTag("BootKite"))
                {
                    SaveLoad scrSL = GameObject.Find("/Canvas/MainScript").GetComponent<SaveLoad>();
                    scrSL.LoseKite(kiteIndex);
                    scrSL.SaveKite();
                    bg.checkContinue();
                    GameObject.Find("/Canvas/GamePlay").transform.Find("txt_GameOver").gameObject.SetActive(true);
                }
            }

            crossMat.SetTextureOffset("_MainTex", new Vector2(0, 0));

            // A scene-owned bot, with ownerId 0, is respawned by the master client through newBot.
            if (PhotonNetwork.isMasterClient && thisPhotonView.ownerId == 0 && transform.CompareTag("BootKite"))
                newBot();

            transform.tag = "KiteCut";
            // NetworkManager.resetCutRelationship is called once the cut is done.
            networkMenu.GetComponent<NetworkManager>().resetCutRelationship();
        }

    }

    public virtual void createCatchButton()
    {
        // Set first so LateUpdate never creates a second button for the same capture.
        btHasBeenCreated = true;
        catchButton = Instantiate(prefCatchButton, Vector3.zero, Quaternion.identity) as GameObject;
        // Parented under the capture-button area of the gameplay canvas; the button has no parent
        // before this.
        catchButton.transform.parent = GameObject.Find("/Canvas/GamePlay/guiCaptureButtons").transform;

        Button bt = catchButton.GetComponent<Button>();
        // A click on the button captures this kite.
        bt.onClick.AddListener(() =>
        {
            captureKite();
        }
        );

        clickKiteCut = bt.GetComponent<Image>();
        // The scale is reset after reparenting and the size set to 100 by 100.
        clickKiteCut.rectTransform.sizeDelta = new Vector2(100, 100);
        clickKiteCut.rectTransform.localScale = Vector3.one;
    }

    public virtual void offlineCheckCapture()
    {
        // Offline capture polling while cut. A tailed kite checks whether another player's
        // crosshair is over tail segments 2 to 9 on screen; a kite without a tail checks the
        // crosshair against the kite body. Only player kites are checked.
        Transform enemyCross = null;
        KiteControl player = null;
        // Converting these points to Vector2 drops z, so distances here are in viewport units,
        // where the screen spans 0 to 1.
        Vector3 me = cam.WorldToViewportPoint(crosshair.position);
        float distance = 0;

        if (players != null)
        {
            for (int i = 0; i < players.Length; i++)
                if (players[i] != null)
                {
                    player = players[i].GetComponent<KiteControl>();
                    // Tailed kites skip other kites that are cut or have the same kiteID; the
                    // tailless check below has no such filter.
                    if (hasTail)
                    {
                        if (!player.cutted && player.kiteID != kiteID)
                        {
                            enemyCross = players[i].transform.Find("cutArea/crosshair");

                            Vector3 evil = cam.WorldToViewportPoint(enemyCross.position);
                            // 5 viewport units is wider than the screen, so for points on screen
                            // this check is almost always true.
                            distance = Vector2.Distance(me, evil);

                            // Segments 2 through 9 can be grabbed; the two at each end of the tail
                            // cannot.
                            if (distance < 5)
                                //Confere se o centro da pipa pega em algum dos parts da calda
                                for (int p = 2; p < 10; p++)
                                {
                                    Transform tailPart = arrayParts[p];

                                    Vector3 kiteTailCross = cam.WorldToViewportPoint(tailPart.position);
                                    distance = Vector2.Distance(kiteTailCross, evil);
                                    // 0.06 is 6 percent of the screen size.
                                    if (distance < 0.06f)
                                    {
                                        // Break leaves only the segment loop; the player loop goes
                                        // on to the next kite.
                                        offlineCaptureEngage(i, p);
                                        break;
                                    }
                                }

                        }
                    }
                    else
                    {
                        // A kite without a tail is grabbed when a crosshair comes within 0.1
                        // viewport units of its body.
                        Vector3 me2 = cam.WorldToViewportPoint(transform.position);
                        enemyCross = players[i].transform.Find("cutArea/crosshair");

                        Vector3 evil2 = cam.WorldToViewportPoint(enemyCross.position);
                        distance = Vector2.Distance(me2, evil2);
                        // This path prints "engage" and passes segment 0.
                        if (distance < 0.1f)
                        {
                            offlineCaptureEngage(i, 0);
                            print("engage");
                        }
                    }
                }

        }
    }

    public virtual void offlineCaptureEngage(int indexPlayer, int i)
    {
        // A captured kite is destroyed 10 seconds later unless it is released or clicked first.
        int time = 10;
        // indexPlayer indexes the players snapshot, which must not have been refreshed since
        // offlineCheckCapture ran.
        KiteControl kcs = players[indexPlayer].GetComponent<KiteControl>();
        Transform enemyCross = players[indexPlayer].transform.Find("cutArea/crosshair");
        // Offline the grabber is stored by kiteID.
        playerGrabbedId = kcs.kiteID;


        // Both branches stop capture polling, store the grabber, freeze the animation and start
        // the destroy timer; only the tailed branch records which segment was grabbed.
        if (hasTail)
        {
            CancelInvoke("checkCapture");
            CancelInvoke("offlineCheckCapture");
            partGrabbed = i;
            crossGrabbed = enemyCross;
            playerGrabbedScr = kcs;

            anim.Play("doNothing");
            captured = true;
            // The tutorial bot is never destroyed on capture; it advances the tutorial below
            // instead.
            if (transform.name != "_tutorialBot")
                callDestroyKite(time);
        }
        else
        {
            print("hasn't tail");

            CancelInvoke("checkCapture");
            CancelInvoke("offlineCheckCapture");
            playerGrabbedScr = kcs;
            crossGrabbed = enemyCross;

            anim.Play("doNothing");
            captured = true;
            if (transform.name != "_tutorialBot")
                callDestroyKite(time);

        }
        // The capture advances the tutorial.
        if (transform.name == "_tutorialBot")
            GameObject.Find("/Canvas/_MainScript").GetComponent<ScrMenu>().nextTutorialStep();




    }

    public virtual void checkCapture()
    {
        // Online capture polling, run on the owning client. It uses the same screen tests as
        // offlineCheckCapture, but a grab is sent as a captureEngage RPC carrying the grabber's
        // viewID and the segment index.
        float distance;
        Transform enemyCross = null;
        KiteControl kcs = null;
        // As offline, these distances are measured in viewport units.
        Vector3 me = cam.WorldToViewportPoint(crosshair.position);
        if (players != null)
        {
            for (int i = 0; i < players.Length; i++)
                if (players[i] != null)
                {
                    PhotonView pw = players[i].GetComponent<PhotonView>();
                    kcs = players[i].GetComponent<KiteControl>();
                    // A tailed kite skips itself and cut kites by viewID; a tailless kite does not
                    // filter.
                    if (hasTail)
                    {
                        if ((pw.viewID != thisPhotonView.viewID) && !kcs.cutted)
                        {
                            enemyCross = players[i].transform.Find("cutArea/crosshair");

                            Vector3 evil = cam.WorldToViewportPoint(enemyCross.position);
                            distance = Vector2.Distance(me, evil);

                            if (distance < 5)
                                //Confere se o centro da pipa pega em algum dos parts da calda
                                if (hasTail)
                                    for (int p = 2; p < 10; p++)
                                    {
                                        Transform tailPart = arrayParts[p];

                                        Vector3 kiteTailCross = cam.WorldToViewportPoint(tailPart.position);
                                        distance = Vector2.Distance(kiteTailCross, evil);
                                        if (distance < 0.06f)
                                        {
                                            // Every client resolves the viewID against its own
                                            // players array, because array order can differ
                                            // between clients.
                                            thisPhotonView.RPC("captureEngage", PhotonTargets.All, pw.viewID, p);
                                            break;
                                        }
                                    }

                        }
                    }
                    else
                    {
                        // A tailless kite is grabbed when a crosshair is within 0.1 viewport units
                        // of its body.
                        Vector3 me2 = cam.WorldToViewportPoint(transform.position);
                        enemyCross = players[i].transform.Find("cutArea/crosshair");

                        Vector3 evil2 = cam.WorldToViewportPoint(enemyCross.position);
                        distance = Vector2.Distance(me2, evil2);
                        if (distance < 0.1f)
                            thisPhotonView.RPC("captureEngage", PhotonTargets.All, pw.viewID, 0);
                    }
                }

        }
    }

    /// <summary>
    /// RPC run on every client to attach this cut kite to a grabbing player.
    /// </summary>
    [PunRPC]
    public virtual void captureEngage(int playerViewId, int i)
    {
        // The viewID is converted to a local index, because each client's players array can be
        // ordered differently.
        int indexPlayer = -1;
        if (players != null)
            for (int n = 0; n < players.Length; n++)
                if (players[n] != null && players[n].GetComponent<PhotonView>().viewID == playerViewId)
                    indexPlayer = n;
        // The call stops if the grabber is not in the local snapshot.
        if (players == null || indexPlayer < 0 || indexPlayer >= players.Length || players[indexPlayer] == null)
            return;
        // For a tailed kite the segment index must lie between 0 and tParts - 1 before MoveTail
        // uses it.
        if (hasTail && (i < 0 || i >= tParts))
            return;
        // Online the grabber is stored by its owner's player ID, which LateUpdate compares with
        // the local player to show the catch button.
        playerGrabbedId = players[indexPlayer].GetComponent<PhotonView>().ownerId;
        KiteControl kcs = players[indexPlayer].GetComponent<KiteControl>();
        Transform enemyCross = players[indexPlayer].transform.Find("cutArea/crosshair");

        int time = 10;


        // If this client has no player kite of its own and owns this one, the camera switches to
        // following the grabber's crosshair.
        bool hasLocalPlayer = false;
        //Checa se zuma da area vai acompanhar o player capturado
        GameObject[] allPlayers = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject p in allPlayers)
            if (p.transform.GetComponent<PhotonView>().isMine)
                hasLocalPlayer = true;
        // Only the owning client retargets its camera.
        if (!hasLocalPlayer && thisPhotonView.isMine)
        {
            SmoothLook cameraAnotherTarg = cam.GetComponent<SmoothLook>();
            cameraAnotherTarg.target = enemyCross;
        }



        // As offline, only the tailed branch records the grabbed segment.
        if (hasTail)
        {
            CancelInvoke("checkCapture");
            CancelInvoke("offlineCheckCapture");
            partGrabbed = i;
            crossGrabbed = enemyCross;
            playerGrabbedScr = kcs;
            anim.Play("doNothing");
            captured = true;
            // KiteSync is told about the capture, and only the owner starts the 10-second destroy
            // timer.
            if (online)
            {
                GetComponent<KiteSync>().captured = true;
                if (thisPhotonView.isMine)
                    callDestroyKite(time);
            }


        }
        else
        {
            CancelInvoke("checkCapture");
            CancelInvoke("offlineCheckCapture");
            playerGrabbedScr = kcs;
            crossGrabbed = enemyCross;
            anim.Play("doNothing");
            captured = true;
            if (online)
            {
                GetComponent<KiteSync>().captured = true;
                if (thisPhotonView.isMine)
                    callDestroyKite(time);
            }
        }


    }

    public virtual void captureKite()
    {

        // Clicking the catch button gives the kite to the clicker: it is saved under kiteIndex,
        // then destroyed with an effect and a sound.
        SaveLoad scrSL = null;
        if (online) scrSL = GameObject.Find("/Canvas/MainScript").GetComponent<SaveLoad>();
        else scrSL = GameObject.Find("/Canvas/_MainScript").GetComponent<SaveLoad>();

        // GetKite is called with false and then SaveKite writes the save.
        scrSL.GetKite(kiteIndex, false);
        scrSL.SaveKite();

        // clickKiteCut is checked as the sign that the button exists, then catchButton is
        // destroyed.
        if (clickKiteCut != null)
            Destroy(catchButton);
        Instantiate(gotFX, transform.position, transform.rotation);
        // The sound is skipped when the effects source is muted.
        if (!ASEffects.mute)
            ASEffects.PlayOneShot(audioGotcha, 1);

        // Online the destroy is broadcast, so every client cleans up its tail and UI.
        if (online)
            thisPhotonView.RPC("destroyKiteRPC", PhotonTargets.All);
        else
        {
            destroyKite();

            if (transform.name == "_tutorialBot")
                GameObject.Find("/Canvas/_MainScript").GetComponent<ScrMenu>().nextTutorialStep();


        }


    }


    public virtual void OnCollisionEnter(Collision other)
    {
        // A cut kite that hits the ground and is not held crashes and is destroyed after a delay;
        // any other touch with the ground only lifts the kite by 0.1.
        int time = 5;
        //check if its ground
        if (other.transform.name == "Ground")
            if (cutted && !captured)
            { //Kite crashed
                // onGround stops Movement, the tail loop and the controls.
                onGround = true;
                anim.Stop();
                kiteR.useGravity = true;
                // Zeroing the velocity leaves the kite resting where it landed.
                kiteR.velocity = Vector3.zero;
                // Online only the owner starts the 5-second destroy timer.
                if (online)
                {
                    CancelInvoke("checkCapture");
                    if (thisPhotonView.isMine)
                        callDestroyKite(time);
                }
                else
                {
                    CancelInvoke("offlineCheckCapture");
                    // The tutorial bot is removed after 2 seconds unless the tutorial is at step 9
                    // or 10.
                    if (transform.name == "_tutorialBot")
                    {
                        ScrMenu scrM = GameObject.Find("/Canvas/_MainScript").GetComponent<ScrMenu>();
                        // At step 9 or 10 no timer is started.
                        if (scrM.tutorialStep != 9 && scrM.tutorialStep != 10)
                            callDestroyKite(2);
                    }
                    else
                        callDestroyKite(time);
                }

            }
            else
            {
                // A small upward nudge keeps a flying kite from sitting on the ground.
                Vector3 pos = transform.position;
                pos.y += 0.1f;
                transform.position = pos;
            }

    }

    public virtual void callDestroyKite(int timerToDestroy)
    {
        // Schedules destroyKite by name; the release in LateUpdate, destroyKite and destroyKiteRPC
        // cancel it.
        Invoke("destroyKite", timerToDestroy);
    }




    public virtual void destroyKite()
    {
        // Online the destroy goes through the RPC; offline it happens locally.
        if (online)
            thisPhotonView.RPC("destroyKiteRPC", PhotonTargets.All);
        else
        {
            // Cancelled so an earlier timer cannot fire after this call.
            if (IsInvoking("destroyKite"))
                CancelInvoke("destroyKite");
            // A grounded tutorial bot forces the tutorial to step 9, advances it and restores the
            // player kite's life to 100.
            if (transform.name == "_tutorialBot" && onGround)
            {
                scrMenu.tutorialStep = 9;
                scrMenu.nextTutorialStep();
                GameObject.Find("/_playerKite").GetComponent<KiteControl>().life = 100;
            }
            // The tail container is not a child of the kite, so it would survive Destroy; it is
            // moved under /Trash and far away instead.
            if (tailObj != null)
            {
                tailObj.transform.parent = GameObject.Find("/Trash").transform;
                tailObj.transform.position = new Vector3(100, -100, 100);
            }
            if (clickKiteCut != null)
                Destroy(catchButton);
            // The kite is removed only on this client.
            Destroy(gameObject);
        }
        return;
    }

    [PunRPC]
    public virtual void destroyKiteRPC()
    {
        // Every client cancels its own pending timer.
        if (IsInvoking("destroyKite"))
            CancelInvoke("destroyKite");


        // Reparenting the UI crosshair, the name label and the tail under Trash removes them from
        // view on every client.
        Transform trash = GameObject.Find("Trash").transform;

        if (newCrosshair != null)
            newCrosshair.transform.parent = trash;

        KiteSync ks = GetComponent<KiteSync>();
        if (ks.guiKiteName != null)
            ks.guiKiteName.transform.parent = trash;

        // The tail container is moved far away on each client.
        if (tailObj != null)
        {
            tailObj.transform.parent = trash;
            tailObj.transform.position = new Vector3(100, -100, 100);
        }
        if (clickKiteCut != null)
            Destroy(catchButton);


        // Only the owner removes the networked object; PhotonNetwork.Destroy then removes it on
        // all clients.
        if (thisPhotonView.isMine)
            PhotonNetwork.Destroy(gameObject);
    }

    public virtual void newBot()
    {

        // SendMessage calls the method named SpawBot on the components of the network menu.
        GameObject.Find("/Canvas/NetworkMenu").SendMessage("SpawBot");

    }

    public virtual void onDestroy()
    {
        // Offline bookkeeping: a player clears existPlayer, and any other kite asks mainScript to
        // check for game over.
        if (!online)
        {
            mainScript scrMain = GameObject.Find("/Canvas/_MainScript").GetComponent<mainScript>();
            if (offlinePlayer)
                scrMain.existPlayer = false;
            else
                scrMain.CheckGameOver();
        }
    }



    public virtual void CallAutoPilot()
    {
        // AutoPilot runs at once and then every 5 seconds; the tutorial bot never starts it.
        if (transform.name != "_tutorialBot")
            InvokeRepeating("AutoPilot", 0, 5);
    }

    public virtual void AutoPilot()
    {/*Analoguos Left and Right*/
        // Stops the previous turn loop first, so only one turn direction repeats at a time.
        CancelInvoke("CallMoveRight"); CancelInvoke("CallMoveLeft");
        // Random.value lies between 0 and 1 inclusive.
        float random = Random.value;
        // 40 percent turn right and 40 percent turn left; in the other 20 percent no command is
        // sent and, with the loops cancelled, the kite drifts until the next tick.
        if (random < 0.4f)
            DoCommand("goRight");
        else
        if (random < 0.8f)
            DoCommand("goLeft");

    }

    #region HUNTER CODES

    [PunRPC]
    public virtual void IAsortAction(int playerIndex, bool isStronger)
    {
        // playerIndex indexes this client's players array, so out-of-range or destroyed entries
        // are ignored.
        if (players == null || playerIndex < 0 || playerIndex >= players.Length || players[playerIndex] == null)
            return;

        // The hunt follows the target's crosshair, not its body.
        huntTarget = players[playerIndex].transform.Find("cutArea/crosshair");
        if (IsInvoking("AutoPilot"))
            CancelInvoke("AutoPilot");
        // Starting Hunt only when it is not already running keeps one loop at 10 per second.
        if (!IsInvoking("Hunt") && transform.name != "_tutorialBot")
        {
            InvokeRepeating("Hunt", 0, 0.1f);
            hunting = true;
        }

    }

    [PunRPC]
    public virtual void IAdesableAction()
    {
        // Stops hunting and returns to AutoPilot, unless the kite is cut.
        CancelInvoke("Hunt");
        CancelInvoke("Avoid");
        huntTarget = null;
        hunting = false;

        // A cut bot does not get AutoPilot back.
        if (!cutted)
            CallAutoPilot();
    }

    public virtual void DoCommand(string command)
    {
        // Only one repeating turn loop runs at a time.
        CancelInvoke("CallMoveLeft");
        CancelInvoke("CallMoveRight");

        // While hunting, goUp and goDown keep their last values.
        if (!hunting)
        {
            // Above 100 the bot heads down and below 90 up; between the two it picks randomly: 20
            // percent down, 40 percent level and 40 percent up.
            if (transform.position.y > 100)
            {
                goDown = true; goUp = false;
            }
            else
            if (transform.position.y < 90)
            {
                goUp = true; goDown = false;
            }
            else
            {
                // The random split: below 0.2 down, below 0.6 level, otherwise up.
                float random = Random.value;
                if (random < 0.2f)
                {
                    goDown = true; goUp = false;
                }
                else
                if (random < 0.6f)
                {
                    goUp = false; goDown = false;
                }
                else
                {
                    goUp = true; goDown = false;
                }
            }
        }
        // Each command picks a turn direction and how often it repeats, and some also set or clear
        // powerPull; a shorter interval means more frequent turn impulses.
        switch (command)
        {
            // goLeft and goRight repeat every 0.9 s when level, 0.6 s when going down and 1.2 s
            // when going up.
            case "goLeft":
                {
                    if (!goDown && !goUp)
                        InvokeRepeating("CallMoveLeft", 0, 0.9f);
                    else
                    if (goDown)
                        InvokeRepeating("CallMoveLeft", 0, 0.6f);
                    else
                    if (goUp)
                        InvokeRepeating("CallMoveLeft", 0, 1.2f);
                }; break;
            case "goRight":
                {
                    if (!goDown && !goUp)
                        InvokeRepeating("CallMoveRight", 0, 0.9f);
                    else
                    if (goDown)
                        InvokeRepeating("CallMoveRight", 0, 0.6f);
                    else
                    if (goUp)
                        InvokeRepeating("CallMoveRight", 0, 1.2f);
                }; break;
            // runLeft and runRight repeat every 1.3, 0.55 or 0.75 s for level, down and up, and
            // hold powerPull only when going up.
            case "runLeft":
                {
                    if (!goDown && !goUp)
                    {
                        InvokeRepeating("CallMoveLeft", 0, 1.3f);
                        powerPull = false;
                    }
                    else
                    if (goDown)
                    {
                        InvokeRepeating("CallMoveLeft", 0, 0.55f);
                        powerPull = false;
                    }
                    else
                    if (goUp)
                    {
                        InvokeRepeating("CallMoveLeft", 0, 0.75f);
                        powerPull = true;
                    }
                }; break;
            case "runRight":
                {
                    if (!goDown && !goUp)
                    {
                        InvokeRepeating("CallMoveRight", 0, 1.3f);
                        powerPull = false;
                    }
                    else
                    if (goDown)
                    {
                        InvokeRepeating("CallMoveRight", 0, 0.55f);
                        powerPull = false;
                    }
                    else
                    if (goUp)
                    {
                        InvokeRepeating("CallMoveRight", 0, 0.75f);
                        powerPull = true;
                    }
                }; break;
            // The hunt commands ignore altitude intent and have fixed intervals: far-up 1.3 s,
            // near-up 2 s with pull, far-down 0.55 s and near-down 0.23 s.
            case "farUpRight":
                {
                    InvokeRepeating("CallMoveRight", 0, 1.3f);
                    powerPull = false;
                }; break;
            case "farUpLeft":
                {
                    InvokeRepeating("CallMoveLeft", 0, 1.3f);
                    powerPull = false;
                }; break;
            case "nearUpRight":
                {
                    InvokeRepeating("CallMoveRight", 0, 2f);
                    powerPull = true;
                }; break;
            case "nearUpLeft":
                {
                    InvokeRepeating("CallMoveLeft", 0, 2f);
                    powerPull = true;
                }; break;
            case "farDownRight":
                {
                    InvokeRepeating("CallMoveRight", 0, 0.55f);
                    powerPull = false;
                }; break;
            case "farDownLeft":
                {
                    InvokeRepeating("CallMoveLeft", 0, 0.55f);
                    powerPull = false;
                }; break;
            // Near-down turns fastest of all commands, at 0.23 s, without pull.
            case "nearDownRight":
                {
                    InvokeRepeating("CallMoveRight", 0, 0.23f);
                    powerPull = false;
                }; break;
            case "nearDownLeft":
                {
                    InvokeRepeating("CallMoveLeft", 0, 0.23f);
                    powerPull = false;
                }; break;
        }

    }

    public virtual void Hunt()
    {
        // Stops hunting when the target is gone or its kite, the crosshair's grandparent, is no
        // longer tagged Player, for example after being cut and retagged.
        if (huntTarget == null || !huntTarget.parent.parent.CompareTag("Player"))
        {
            huntTarget = null;

            if (online)
                thisPhotonView.RPC("IAdesableAction", PhotonTargets.All);
            else
                IAdesableAction();
            return;
        }
        Vector3 distVector;
        float distanceLenght;
        // The vector from this bot's crosshair to the target's crosshair.
        distVector = huntTarget.position - crosshair.position;
        distanceLenght = distVector.magnitude;
        // Divides by the length; the result is only used for its direction, through its z value.
        distVector /= distanceLenght; /* Normalize */

        // far means more than 10 units away with a direction whose z is between -0.7 and 0.7; near
        // means within 25 units and not far. At 20 units with z 0.5 it is far, at 8 units near,
        // and at 30 units with z 0.9 neither, so the current case is kept.
        bool far = distanceLenght > 10f && (distVector.z < 0.7f && distVector.z > -0.7f);
        // near is tested only after far fails, so the two never both apply.
        bool near = distanceLenght < 25 && !far;
        // The side is judged by the sign of world z.
        bool leftSide = distVector.z < 0;

        // The up cases apply when the target's crosshair is at or above this bot's crosshair.
        if (crosshair.position.y <= huntTarget.position.y)
        {   //A pipa ta em cima
            if (far)
            {
                if (leftSide && huntCase != "farUpLeft")
                {
                    huntCase = "farUpLeft";
                    changeMove = true;
                }
                else
                if (!leftSide && huntCase != "farUpRight")
                {
                    huntCase = "farUpRight";
                    changeMove = true;
                }
            }
            else
            if (near)
            {
                if (leftSide && huntCase != "nearUpLeft")
                {
                    huntCase = "nearUpLeft";
                    changeMove = true;
                }
                else
                if (!leftSide && huntCase != "nearUpRight")
                {
                    huntCase = "nearUpRight";
                    changeMove = true;
                }
            }
        }
        else
        {//A pipa ta em baixo
            if (far)
            {
                if (leftSide && huntCase != "farDownLeft")
                {
                    huntCase = "farDownLeft";
                    changeMove = true;
                }
                else
                if (!leftSide && huntCase != "farDownRight")
                {
                    huntCase = "farDownRight";
                    changeMove = true;
                }
            }
            else
            if (near)
            {
                if (leftSide && huntCase != "nearDownLeft")
                {
                    huntCase = "nearDownLeft";
                    changeMove = true;
                }
                else
                if (!leftSide && huntCase != "nearDownRight")
                {
                    huntCase = "nearDownRight";
                    changeMove = true;
                }
            }
        }
        // A command is sent only when the case changes, so Hunt running every 0.1 s does not
        // restart the turn loop each tick.
        if (changeMove)
        {
            changeMove = false;
            CancelInvoke("CallMoveLeft");
            CancelInvoke("CallMoveRight");

            // Near-up cases hold powerPull and all others release it; DoCommand then sets the same
            // value again.
            if (huntCase == "nearUpRight" || huntCase == "nearUpLeft")
                powerPull = true;
            else
                powerPull = false;

            // DoCommand cancels the turn loops again before starting the new one.
            DoCommand(huntCase);
        }
    }

    #endregion HUNTER CODES


}
