/*
 * Animates a hologram object every frame. It spins the object about its up axis and clears the x
 * and z Euler angles, so only yaw is kept. It scrolls the model's main texture by elapsed time and
 * sets the material alpha to a random value between minFlicker and maxFlicker. It also bobs the
 * object up and down through the shared floatup flag: Update starts floatingup or floatingdown
 * depending on the flag, and each coroutine moves the object by shakeIntensity times the frame
 * time, waits its speed in seconds and then sets the flag to the other direction.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AndromedaModelSystem : MonoBehaviour
{
	public float floatUpSpeed = 0.01f;
	public float floatDownSpeed = 0.01f;
	public float shakeIntensity = 0.1f;
	public GameObject hologramModel;
	public float rotateSpeed;

	/// <summary>
	/// Stored as an object and read through Convert.ToBoolean; Start sets it to false, so the first
	/// frame moves the object down.
	/// </summary>
	private object floatup;
	private float flickerSpeed;
	public float minFlicker;
	public float maxFlicker = 1;
	public float offsetX;
	public float offsetY;
	public float xSpeed = 1;
	public float ySpeed = 1;	

	
	// Use this for initialization
	void Start ()
	{
		floatup = false;
		if (hologramModel == null){Debug.LogError("You need to apply a model to the Hologram Model slot. The model must contain 1st the the Hologram Static Shader then the Hologram Solid Shader. Refer to the demo scene for an example if needed.");}
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		transform.Rotate(Vector3.right * rotateSpeed);
		transform.Rotate(Vector3.up * rotateSpeed, Space.Self);
		Quaternion rotation = transform.rotation;
		Vector3 angles = rotation.eulerAngles;
		// Clearing x here, then re-reading the angles and clearing z, leaves only the y angle, so
		// the turn about Vector3.right does not stay as a tilt.
		angles.x = 0;
		rotation.eulerAngles = angles;
		transform.rotation = rotation;
		rotation = transform.rotation;
		angles = rotation.eulerAngles;
		angles.z = 0;
		rotation.eulerAngles = angles;
		transform.rotation = rotation;


		//UV Scrolling
		offsetX = Time.time * xSpeed;
		offsetY = Time.time * ySpeed;
		
		//Floating Up and Down
		
		if (System.Convert.ToBoolean(floatup)){StartCoroutine(floatingup());}
		else if (!System.Convert.ToBoolean(floatup)){StartCoroutine(floatingdown());}
		
		
		//Flicker the Hologram Static Shader
		flickerSpeed = Random.Range(minFlicker, maxFlicker);
		Color color = hologramModel.renderer.material.color;
		// With minFlicker 0 and maxFlicker 1, alpha lands anywhere from 0 to 1 each frame.
		color.a = flickerSpeed;
		hologramModel.renderer.material.color = color;
		
		if (maxFlicker >2){Debug.LogError("Max flicker amount should not exceed 2");}
		if (minFlicker <-1){Debug.LogError("Min flicker amount should not go below -1");}
		hologramModel.renderer.material.mainTextureOffset = new Vector2(offsetX, offsetY);
		
		
	}
	
	
	public IEnumerator floatingup ()
	{
		Vector3 position = transform.position;
		position.y = transform.position.y + shakeIntensity * Time.deltaTime;
		transform.position = position;
		yield return new WaitForSeconds(floatUpSpeed);
		floatup = false;
	}
	
	public IEnumerator floatingdown()
	{
		Vector3 position = transform.position;
		position.y = transform.position.y - shakeIntensity * Time.deltaTime;
		transform.position = position;
		yield return new WaitForSeconds(floatDownSpeed);
		floatup = true;
	}
	
}
