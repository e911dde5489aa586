/*
 * Animates a tube's ghost crate and particles for a tube slot and a direction. SetDirection reads
 * the slot stored by SetPosition, so that call must come first. It sets the slot's clip speed to
 * half the direction, rewinds the clip to time 0, then updates the particles.
 */
using UnityEngine;

[System.Serializable]
public class crateTubeEditor : MonoBehaviour {

	// Top = 1, Bottom = -1
	public int tubePosition;
	
	public GameObject ghostCrate;
	public ParticleSystem tubeFlare;
	public ParticleSystem tubeParticles;
	
	public int direction;
	
	private int xPos;
	private int yPos;

	public void  Start (){
		// Rounds the world position into grid indices, for example x = 8.3 gives Round(2.075) = 2.
		xPos = (int)Mathf.Round(this.transform.position.x / 4);
		yPos = (int)Mathf.Round(this.transform.position.y / 7);


	}

	public void  Update (){
    }

	public void  SetPosition ( int newPosition  )
	{
		tubePosition = newPosition;
	}

	public void  SetDirection ( int newDirection  )
{
	direction = newDirection;
	// Slots other than 1, 0 and -1 only store the direction; direction 1 gives clip speed 0.5 and
	// -1 gives -0.5.
	switch(tubePosition){

		case 1:		ghostCrate.animation["ghostCrateTop"].speed = direction * 0.5f;
					ghostCrate.animation["ghostCrateTop"].time = 0;
					// The top slot hides the particles and flare for direction 1 and shows them
					// otherwise; the bottom slot does the reverse.
					if(direction == 1){
						tubeParticles.renderer.enabled = false;
						tubeFlare.renderer.enabled = false;
					}else{
						tubeParticles.renderer.enabled = true;
						tubeFlare.renderer.enabled = true;

					}
					break;
		case 0:		ghostCrate.animation["ghostCrateMiddle"].speed = direction * 0.5f;
					ghostCrate.animation["ghostCrateMiddle"].time = 0;
					if(direction == 1){
						Vector3 angles = tubeParticles.transform.eulerAngles;
						angles.x = -90;
						tubeParticles.transform.eulerAngles = angles;
						Vector3 localPos = tubeParticles.transform.localPosition;
						localPos.z = -2.5f;
						tubeParticles.transform.localPosition = localPos;
					}else{
						Vector3 angles = tubeParticles.transform.eulerAngles;
						angles.x = 90;
						tubeParticles.transform.eulerAngles = angles;
						Vector3 localPos = tubeParticles.transform.localPosition;
						localPos.z = -2.5f;
						tubeParticles.transform.localPosition = localPos;
					}
					break;
		case -1:	ghostCrate.animation["ghostCrateBottom"].speed = direction * 0.5f;
					ghostCrate.animation["ghostCrateBottom"].time = 0;
					if(direction == 1){
						tubeParticles.renderer.enabled = true;
						tubeFlare.renderer.enabled = true;

					}else{
						tubeParticles.renderer.enabled = false;
						tubeFlare.renderer.enabled = false;

					}
					break;

	}
}
}
