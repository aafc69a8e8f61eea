/*
 * Draws and animates one tail segment in a chain. The segment's index comes from its name "pN",
 * and it links to sibling "p(N-1)". Each frame Generate redraws three lines: one centre line back
 * to the previous segment (or to tailCenter) and two side lines to offset points. MoveTail then
 * eases the segment toward the one ahead, so movement passes down the chain.
 */
using UnityEngine;

[System.Serializable]
public class tailScript : MonoBehaviour {

// public varibles
	public Transform lastPart;
	public Transform tailCenter;


// private varibles
	private LineRenderer line;
	private LineRenderer line2;
	private LineRenderer lineCenter;
	private float distY = .5f;
	private float distX = .1f;
	private float tickness = .05f;
	private float ticknessCenter = .03f;
	private int partCode;
	private Transform pointL, pointR;
	private float gapParts = .3f;
	private Transform kitePoint;
	private Transform tailObj;
	private bool cutted = false;


//############
// Unity Class

	public virtual void Start () {
		tailObj = transform;
		pointL = transform.Find("pointL");
		pointR = transform.Find("pointR");

		line = (transform.Find("lineRender").gameObject.GetComponent(typeof(LineRenderer)) as LineRenderer);
		line2 = (transform.Find("lineRender2").gameObject.GetComponent(typeof(LineRenderer)) as LineRenderer);
		lineCenter = (transform.Find("lineCenter").gameObject.GetComponent(typeof(LineRenderer)) as LineRenderer);

		line.SetWidth(tickness, tickness);
		line2.SetWidth(tickness, tickness);
		lineCenter.SetWidth(ticknessCenter, ticknessCenter);

		string partName = transform.name;
		// "p12" gives 12 and "p3" gives 3; only the first two digits after 'p' are read.
		if (partName.Length > 2) partCode = int.Parse(partName[1] + "" + partName[2]);
		else partCode = int.Parse("" + partName[1]);
		// Segment 0 needs a third centre vertex to reach tailCenter.
		if ( partCode > 0 ) {
			lastPart = transform.parent.Find("p"+(partCode-1));
			lineCenter.SetVertexCount(2);
		} else lineCenter.SetVertexCount(3);
		line.SetVertexCount(2);
		line2.SetVertexCount(2);

		// Adjust point positioning
		pointL.position = new Vector3(pointL.position.x - distX, pointL.position.y, pointL.position.z);
		pointR.position = new Vector3(pointR.position.x + distX, pointR.position.y, pointR.position.z);
		pointL.position = new Vector3(pointL.position.x, pointL.position.y - distY, pointL.position.z);
		pointR.position = new Vector3(pointR.position.x, pointR.position.y - (distY+gapParts), pointR.position.z);

		Generate();
	}

	public virtual void Update () {
		Generate();
		MoveTail();
	}


// Functions

	public virtual void Generate () {
		Vector3 pL = pointL.position;
		Vector3 pR = pointR.position;
		Vector3 pC = transform.position;

		Vector3 sP;

		if (partCode == 0) {
			sP = pC;
			lineCenter.SetPosition(0, sP);
			lineCenter.SetPosition(1, pC);
			lineCenter.SetPosition(2, tailCenter.position);
		} else {
			sP = lastPart.position;
			lineCenter.SetPosition(0, sP);
			lineCenter.SetPosition(1, pC);
		}

		line.SetPosition(0, pC);
		line.SetPosition(1, pL);
		// line2 starts 0.3 below the centre, which matches pointR's extra drop.
		pC = new Vector3(pC.x, pC.y - gapParts, pC.z);
		line2.SetPosition(0, pC);
		line2.SetPosition(1, pR);
	}

	public virtual void MoveTail () {
		if (!cutted) {
			Vector3 targetPos = Vector3.zero;
			// Segment 0 aims 0.1 below tailCenter and turns at rate 3; the others aim 0.8 below
			// their predecessor at rate 5. Lerp clamps t, so when deltaTime is at least 1/12 the
			// segment snaps onto its target.
			if (partCode == 0) {
				targetPos = tailCenter.position + (-tailCenter.up*.1f);
			
				tailObj.rotation = Quaternion.Slerp (tailObj.rotation, tailCenter.rotation, 3 * Time.deltaTime);
			} else {
				targetPos = lastPart.position + (-lastPart.up*.8f);
	
				tailObj.rotation = Quaternion.Slerp (tailObj.rotation, lastPart.rotation, Time.deltaTime * 5);
			}

			tailObj.position = Vector3.Lerp( tailObj.position, targetPos, Time.deltaTime * 12 );
		}
	}

}
