using UnityEngine;

public class cutFX : MonoBehaviour
{
	public Renderer rend;

	private Transform mainCam;

	private float time;

	public virtual void Start()
	{
		mainCam = GameObject.Find("/_MainCamera").transform;
		transform.LookAt(mainCam.position);
	}

	public virtual void Update()
	{
		time += Time.deltaTime; //Increment Timer
		float fadeAmount = Mathf.Lerp(1f, 0f, time); //Make colour change over time
		Color pixelColor = rend.material.color; //Get the block's object colour
		pixelColor.a = fadeAmount; //Replace transparency value with new value
		rend.material.color = pixelColor; // Set the block's object to that colour

		if (rend.material.color.a < 0.1f)
		{
			Destroy(rend.material);
			Destroy(gameObject);
		}
	}
}
