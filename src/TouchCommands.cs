/*
 * Turns the first screen touch into gesture strings for the local player's KiteControl, sent
 * through GetGestures. Awake decides online or offline mode once. Update then picks the player
 * each frame. Online, the public existPlayer flag gates the search and FindPlayer finds the
 * player. Offline, scrMain.existPlayer gates a lookup of a fixed object path. TouchInput sends
 * holdUP or holdDOWN while the finger drags vertically. After a vertical swipe it keeps sending
 * that gesture for about 0.3 s, and otherwise sends "release". TouchButton sends left and right
 * presses unless a drag has just flagged it to skip one.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TouchCommands : MonoBehaviour
{
	public KiteControl playerScr;
	private ScrMenu scrMenu;
	private mainScript scrMain;

    private Vector2 beginPosition;
    private float distBeginEnd;
    private bool holdMoveUp;
    private bool holdMoveDown;
    private bool disableButton;
    
    private GameObject touchBtR;
	private GameObject touchBtL;

    private bool swipeUp;
    private bool swipeDown;
    private float swipeVertTime;
    
    private bool enableTouch;
    
    public bool existPlayer;
    private GameObject checkOnline;
	private bool online; 
    
    public void Awake ()
    {
    	// Online mode comes only from whether the network menu object exists when Awake runs. It
    	// is not checked again later.
    	checkOnline = GameObject.Find("/Canvas/NetworkMenu");
    	
    	if (checkOnline != null)
    		online = true;
    	else
     		online = false;
    	
    	touchBtR = GameObject.Find("/Canvas/GamePlay/touchR");
    	touchBtL = GameObject.Find("/Canvas/GamePlay/touchL");

    	scrMenu = transform.GetComponent(typeof(ScrMenu)) as ScrMenu;
		scrMain = transform.GetComponent(typeof(mainScript)) as mainScript;
    }

    public void Start ()
    {
        // Touch handling runs only on these mobile platforms. Elsewhere the player reference is
        // still kept, but TouchInput is never called.
        enableTouch = (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player);
        // Online, this must be set true from elsewhere before any player lookup or touch input
        // happens.
        existPlayer = false;
    }
    
    public void Update ()
    {
    	if (online)
    	{
    		// While the flag is true the player is searched for each frame until found. When the
    		// flag turns false the reference is dropped, so a fresh search happens later.
    		if (existPlayer)
    		{
    			if (playerScr == null)
    				FindPlayer();

    			if (enableTouch && playerScr != null)
    				TouchInput();
    		}
    		else
    		{
    			if (playerScr != null)
    				playerScr = null;
    		}
    	}
		else
		{    	
	    	if (scrMain.existPlayer)
	    	{
				if (playerScr == null)  
					playerScr = GameObject.Find("/_playerKite").GetComponent(typeof(KiteControl)) as KiteControl;
	
				if (enableTouch)
					TouchInput ();
			}
			else
			{
				if (playerScr != null)
					playerScr = null;
			}
    	}
    }
    
	/// <summary>
	/// Takes the first "Player"-tagged object whose PhotonView is locally owned and whose kite is
	/// not cut. If none qualifies, playerScr stays null and Update retries next frame.
	/// </summary>
	public void FindPlayer()
	{
		KiteControl playerFind = null;

		GameObject[] objPlayers = GameObject.FindGameObjectsWithTag("Player");

		foreach (GameObject obj in objPlayers)
		{
			PhotonView view = obj.GetComponent(typeof(PhotonView)) as PhotonView;

			if (view.isMine)
			{
				playerFind = obj.GetComponent(typeof(KiteControl)) as KiteControl;

				if (!playerFind.cutted)
				{	
					playerScr = playerFind;
					return;
				}
			}
		}
	}

    /// <summary>
    /// A drag over 10 px in TouchInput sets disableButton. It is cleared on every call, so one drag
    /// blocks only one press. A press also cancels any lingering swipe.
    /// </summary>
    public void TouchButton(string side)
    {
		if (!disableButton && playerScr != null)
        {
        	if (side == "left")
        	{
				swipeUp = false;
				swipeDown = false;
				playerScr.GetGestures("left");
        	}
			if (side == "right")
        	{
				swipeUp = false;
				swipeDown = false;
				playerScr.GetGestures("right");
        	}
        	
        }
        disableButton = false;
    }

    public void TouchInput()
    {
    	float distanceY = 0;
    	float distanceH = 0;

	   	if (Input.touches.Length > 0)  
		{
	      	Touch touch = Input.GetTouch(0);
	      	TouchPhase touchPhase = touch.phase;

	      	switch (touchPhase)
	      	{
	      		case TouchPhase.Began:
	      			beginPosition = touch.position;
	      			break;
	      			
	      		case TouchPhase.Moved:
        			float dist = Vector2.Distance(beginPosition, touch.position);
        			// A drag of more than 10 px from the start point marks the touch as a swipe,
        			// so the next TouchButton call is ignored.
        			if (dist > 10)
        				disableButton = true;
        				
	          		distanceY = touch.position.y - beginPosition.y;

	          		// Example: a start y of 100 and a current y of 115 give distanceY 15, so up is
	          		// set. If both flags end up set, the up block clears down, so up takes over
	          		// until the touch ends.
	          		if (distanceY > 10)
	          			holdMoveUp = true;
	          		else if (distanceY < -10)
	          			holdMoveDown = true;

	          		if (holdMoveUp)
	          		{
	          			holdMoveDown = false;
	          			playerScr.GetGestures("holdUP");
	          		}
          		
	          		if (holdMoveDown)
	          		{
	          			holdMoveUp = false;
						playerScr.GetGestures("holdDOWN");
						}
	          		break;
	      			
	      		case TouchPhase.Stationary:
	          		distanceY = touch.position.y - beginPosition.y;

	          		if (distanceY > 10)
	          			holdMoveUp = true;
	          		else if (distanceY < -10)
	          			holdMoveDown = true;

	          		if (holdMoveUp)
	          		{
	          			holdMoveDown = false;
	          			playerScr.GetGestures("holdUP");
	          		}
          		
	          		if (holdMoveDown)
	          		{
	          			holdMoveUp = false;
						playerScr.GetGestures("holdDOWN");
						}

					// Re-bases the start to where the finger rests, so later distances are
					// measured from this point, not from where the touch began.
					beginPosition = touch.position;
	          		break;
	          		
        		case TouchPhase.Ended:
					distanceY = touch.position.y - beginPosition.y;
		          	distanceH = touch.position.x - beginPosition.x;
	          		
					// Example: a start of (50,100) and an end of (55,130) give distanceY 30 >
					// distanceH 5, so the swipe goes up. Down needs only distanceY < -10.
					if (distanceY > 10 && distanceY > distanceH)
	          		{
	          			playerScr.GetGestures("holdUP");
	          			swipeVertTime = 0;
	          			swipeUp = true;
	          			swipeDown = false;
	          		}
	          		else if (distanceY < -10)
					{
						playerScr.GetGestures("holdDOWN");
						swipeVertTime = 0;
						swipeDown = true;
						swipeUp = false;
					}

					if (holdMoveUp)
						holdMoveUp = false;

					if (holdMoveDown)
	          			holdMoveDown = false;

        			beginPosition = Vector2.zero;

          			break;
	      	}
	   	}
	   	else 
	   	{
			// With no touch, an active swipe repeats its gesture each frame while swipeVertTime
			// grows. Otherwise "release" is sent every frame.
			if (swipeUp)
			{
				swipeVertTime += Time.deltaTime;
          		playerScr.GetGestures("holdUP");
			}
			else if (swipeDown)
			{
				swipeVertTime += Time.deltaTime;
          		playerScr.GetGestures("holdDown");
			}
			else
			{
				swipeVertTime = 0;
          		playerScr.GetGestures("release");
			}

				         	
          	// After more than 0.3 s the swipe ends, and the next frame without a touch sends
          	// "release".
          	if (swipeVertTime > 0.3f)
          	{
          		swipeVertTime = 0;
				swipeUp = false;
				swipeDown = false;
          	}

			distBeginEnd = 0;
		 }
    }
}
