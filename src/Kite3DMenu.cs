/*
 * Shows the selectable 3D kite in the menu and gives it a chain of tail segments. In Start it
 * finds the scene's main script to borrow its allKitePatterns textures, shows the first model,
 * starts building an 8-part tail and then hides itself. Enabling and disabling the object switch
 * the camera between a skybox and a solid colour. ChangeModel, PaintKite and PaintTail change the
 * shown model and its textures afterwards. Each tail part's tailScript follows the part before it,
 * and the first part follows tailCenter.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[System.Serializable]
public class Kite3DMenu : MonoBehaviour {

// public varibles
	public Transform tailPart;
	public GameObject[] kiteModels;
	public Transform tailCenter;
	private float speedTail = 2.5f;
	private float tailDist = 0.5f;
	public GameObject mainCamera;


// private varibles
	private GameObject kiteModelSelected;
	private Transform[] arrayParts;
	private bool tailCreated;
	private mainScript mainScr;
	private MainOnline mainOnline;
	private int selectedTail, selectedPaper, selectedModel;
	private bool haveTail;
	private Material tailMaterial;


//############
// Unity Class

	public void OnEnable () {
		// The skybox is used only while this preview is active. OnDisable puts the solid colour
		// back.
		mainCamera.GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
	}

	public void OnDisable () {
		mainCamera.GetComponent<Camera>().clearFlags = CameraClearFlags.SolidColor;
	}
	
	public void Start () {
		// The scene name decides which script supplies patterns. PaintKite and PaintTail make the
		// same test, so only the matching field is ever read.
		if (SceneManager.GetActiveScene().name == "Game") mainScr = GameObject.Find("/Canvas/_MainScript").GetComponent(typeof(mainScript)) as mainScript;
		else mainOnline = GameObject.Find("/Canvas/MainScript").GetComponent<MainOnline>();

		kiteModelSelected = kiteModels[0];
		selectedModel = 0;
		StartCoroutine(CreateTail(8));
		// The 0.2 s delay is longer than CreateTail's 0.1 s wait, so the tail parts exist before
		// the object is deactivated.
		StartCoroutine(DisableOnStart());
	}

// Functions
	public IEnumerator DisableOnStart () {
		yield return new WaitForSeconds(.2f);
		gameObject.SetActive(false);
	}

	public IEnumerator CreateTail (int tParts) {

		// A tail is built only when an active object named "tailCenter" exists. Otherwise haveTail
		// becomes false, which makes PaintTail a no-op.
		if (GameObject.Find("tailCenter")) {
			// ClearTail checks haveTail before it is reassigned, so it destroys only parts that an
			// earlier call actually built.
			ClearTail();
			haveTail = true;
			yield return new WaitForSeconds(.1f);
			// The lookup is repeated after the wait, so the tail attaches to whichever tailCenter
			// is active at that moment.
			tailCenter = GameObject.Find("tailCenter").transform;

			// Create the objects
			arrayParts = new Transform[tParts];
			for (int i = 0; i < tParts; i++) {
				Transform part = Instantiate(tailPart, tailCenter.position, Quaternion.identity) as Transform;
				// tailScript parses the digits after 'p' to find its predecessor "p(N-1)", so the
				// names must keep this form.
				part.name = "p"+i;
				part.parent = transform;

				// reposition the object under center object
				part.localPosition = new Vector3(part.localPosition.x, part.localPosition.y - tailDist, part.localPosition.z);

				arrayParts[i] = part;
				
				// Only part 0 is linked to tailCenter; later parts chain to their predecessor. Its
				// line material is kept as the one material that PaintTail shares.
				if (i == 0) {
					tailScript scr = part.gameObject.GetComponent(typeof(tailScript)) as tailScript;
					scr.tailCenter = tailCenter;
					tailMaterial = (part.Find("lineRender").gameObject.GetComponent(typeof(LineRenderer)) as LineRenderer).GetComponent<Renderer>().material;
				}
			}
		} else {
			ClearTail();
			haveTail = false;
		}

		// This flag is set even when no tail was built, which is why ClearTail also checks
		// haveTail.
		tailCreated = true; 

	}

	public void ClearTail () {
		if (tailCreated == true && haveTail == true) {
			for (int i = 0; i < arrayParts.Length; i++) {Destroy(arrayParts[i].gameObject);}
		}
	}

	/// <summary>
	/// PaintTail waits the same 0.1 s that CreateTail waits before creating parts. It then puts the
	/// texture on tailMaterial and assigns that single material to every LineRenderer in every
	/// part.
	/// </summary>
	public IEnumerator PaintTail (int textureCode) {
		if (haveTail == true) {
			yield return new WaitForSeconds(.1f);
			Texture2D newTexture = null;
			if (SceneManager.GetActiveScene().name == "Game") newTexture = mainScr.allKitePatterns[textureCode];
			else newTexture = mainOnline.allKitePatterns[textureCode];
			tailMaterial.mainTexture = newTexture;
		
			LineRenderer[] allRenderers;
			for (int i = 0; i < arrayParts.Length; i++) {
				allRenderers = arrayParts[i].gameObject.GetComponentsInChildren<LineRenderer> ();
				foreach ( LineRenderer renderer in allRenderers ) {
					renderer.material = tailMaterial;
				}
			}
			selectedTail = textureCode;
		}
	}


	/// <summary>
	/// The texture at textureCode, with the given offset and tiling, goes on the "Render" child of
	/// the current model; reading Renderer.material gives that renderer its own material instance.
	/// </summary>
	public void PaintKite (int textureCode, Vector2 matOffset, Vector2 matTiling) {
		Texture2D newTexture = null;
		if (SceneManager.GetActiveScene().name == "Game") newTexture = mainScr.allKitePatterns[textureCode];
		else newTexture = mainOnline.allKitePatterns[textureCode];

		Renderer render = kiteModelSelected.transform.Find("Render").GetComponent(typeof(Renderer)) as Renderer;
		render.material.mainTexture = newTexture;
		render.material.mainTextureOffset = matOffset;
		render.material.mainTextureScale = matTiling;
		selectedPaper = textureCode;
	}

	public void ChangeModel (int model) {
		// If model equals selectedModel, the model is hidden and then shown again, so it stays
		// active; the tail is rebuilt either way.
		kiteModels[selectedModel].SetActive(false);
		kiteModels[model].SetActive(true); 
		kiteModelSelected = kiteModels[model];
		selectedModel = model;
		StartCoroutine( CreateTail(8) );
	}
}
