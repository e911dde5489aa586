/*
 * Controls a meteor hazard that waits in place and then flies along x. While idle it spins its
 * body and swings its direction arrow around its starting column. GoNow launches it: it plays
 * sound, hides the arrow, enables the collider and lights one fire trail. After that each physics
 * step moves it by 0.2 in its direction until it leaves the range -20 to 120. Collisions are
 * dispatched by the other object's name, triggers press the matching computer tile through gc, and
 * gc.gameplayPaused freezes movement and particles.
 */
using UnityEngine;

public class meteor : MonoBehaviour {
	
	public GameObject meteorBody;
	public GameObject arrow;
	public GameObject meteorFireLeft;
	public GameObject meteorFireRight;
	private bool arrowOn;
	private float arrowX;
	public int direction;
	/// <summary>
	/// groupX is the start x truncated to an int. For example, a start at 12.7 gives 12, and the
	/// arrow swings between 11.5 and 12.5.
	/// </summary>
	private int groupX;
	private bool idle;
	
	public GameObject meteorExplosion;
	public ParticleSystem fireLeftParticles;
	public ParticleSystem fireRightParticles;
	public GameObject meteorDebris;
	
	public gc gc;
	
	public bool meteorPaused;

	public AudioClip hitDoorSound;

	// Use this for initialization
	void Start () {
		idle = true;
		arrowOn = true;
		groupX = (int)transform.position.x;
		
		meteorFireLeft.SetActiveRecursively(false);
		meteorFireRight.SetActiveRecursively(false);
		
		// gc is replaced only when an object named "gameController" exists. Otherwise the
		// inspector value stays.
		GameObject gcObject = GameObject.Find("gameController");
		if(gcObject)
			this.gc = gcObject.GetComponent("gc") as gc;
			
		// The collider is off until GoNow, so an idle meteor cannot hit anything.
		this.collider.enabled = false;
		
		meteorPaused = false;
	}
	
	void FixedUpdate () {
		// While paused, the meteor neither moves nor spins. meteorPaused makes the particle pause
		// and resume run once per change of the pause state.
		if(gc.gameplayPaused){
			if(!meteorPaused){
				meteorPaused = true;
				PauseMeteor();
			}
		}
		else {
			if(meteorPaused){
				meteorPaused = false;
				UnpauseMeteor();
			}
			
			
			if(idle){
				// The body turns 7.5 degrees per physics step. direction sets the sign.
				meteorBody.transform.eulerAngles = new Vector3(0, 0, meteorBody.transform.eulerAngles.z - (7.5f * direction));
				arrow.transform.position = new Vector3(Mathf.Sin(Time.time * 10) * 0.5f + groupX, arrow.transform.position.y, arrow.transform.position.z);
			}
			else {
				transform.position = new Vector3(transform.position.x + (0.2f * direction), transform.position.y, transform.position.z);
				meteorBody.transform.eulerAngles = new Vector3(0, 0, meteorBody.transform.eulerAngles.z - (7.5f * direction));
				// Once the meteor is outside x from -20 to 120, it returns to idle and its whole
				// object is deactivated.
				if(transform.position.x > 120 || transform.position.x < -20){
					idle = true;
					gameObject.SetActiveRecursively(false);
				}
			}
		}
	}
	
	void FaceRight () {
	
	}
	
	void FaceLeft () {
	
	}
	
	void GoNow () {
		audio.Play();
		arrow.SetActiveRecursively(false);
		this.collider.enabled = true;
		
		idle = false;
		// Any direction other than 1 lights the right fire.
		if(direction == 1)
			meteorFireLeft.SetActiveRecursively(true);
		else
			meteorFireRight.SetActiveRecursively(true);
	}
	
	public void OnCollisionEnter(Collision collision) {
		string collisionName = collision.gameObject.name;
		
		// A wall is broken but the meteor keeps flying. A door or another meteor explodes this
		// meteor, and a meteor-to-meteor hit destroys both.
		if(collisionName == "wall"){
			audio.PlayOneShot(hitDoorSound);
			
			gc.ShakeCamera(.25f, .5f);
			collision.gameObject.SendMessage("BreakWall", direction);
		}
		else if(collisionName == "robot"){
			collision.gameObject.BroadcastMessage("MeteorHitRobot", gameObject);
		}
		else if(collisionName == "player"){
			collision.gameObject.BroadcastMessage("MeteorHitPlayer", gameObject);
			// Hitting the player also reports a failure to gc, on top of the message sent to the
			// player.
			gc.PlayerFailed();
		}
		else if(collisionName == "door"){
			audio.PlayOneShot(hitDoorSound);
			
			gc.ShakeCamera(1, 1);
			this.collider.enabled = false;
			collision.gameObject.SendMessage("BreakDoor", direction);
			DestroyMeteor();
		}
		else if(collisionName == "meteor"){
			audio.PlayOneShot(hitDoorSound);
			
			gc.ShakeCamera(1, 1);
			this.collider.enabled = false;
			collision.gameObject.SendMessage("DestroyMeteor");
			DestroyMeteor();
		}
	}
	
	void OnTriggerEnter (Collider other) {
		
		string triggerName = other.gameObject.name;
		if(triggerName == "trigger"){
			// Tiles are 4 units wide and 7 high. For example, a trigger at (8.2, 13.9) maps to
			// cell (2, 2), read from layer 1 of tileData.
			gc.ProcessComputerPress(gc.tileData[(int)Mathf.Round(other.gameObject.transform.position.x / 4), (int)Mathf.Round(other.gameObject.transform.position.y / 7), 1]);
			other.gameObject.SendMessage("ActivateTrigger");
		}
 	}
	
	void DestroyMeteor () {
		Instantiate(meteorExplosion, new Vector3(transform.position.x, transform.position.y, -1.5f), Quaternion.identity);
		meteorBody.SetActiveRecursively(false);
		// The two fire objects are moved 2 units toward each other in x as the particles stop.
		meteorFireLeft.transform.position = new Vector3(meteorFireLeft.transform.position.x + 2, meteorFireLeft.transform.position.y, meteorFireLeft.transform.position.z);
		meteorFireRight.transform.position = new Vector3(meteorFireRight.transform.position.x - 2, meteorFireRight.transform.position.y, meteorFireRight.transform.position.z);
		fireLeftParticles.Stop(true);
		fireRightParticles.Stop(true);
		// Setting idle stops movement where the meteor exploded. The hidden body keeps spinning,
		// and the arrow, already hidden by GoNow, keeps swinging.
		idle = true;
		
		Instantiate(meteorDebris, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
	}
	
	void CollisionCleared (int theValue) {
		
	}
	/// <summary>
	/// Any value other than 1 is treated as -1. The arrow's x scale is flipped to point the same
	/// way.
	/// </summary>
	void ChangeDirection ( int newDirection) {
		if(newDirection == 1){
			direction = 1;
			arrow.transform.localScale = new Vector3(1, arrow.transform.localScale.y, arrow.transform.localScale.z);
		}
		else {
			direction = -1;
			arrow.transform.localScale = new Vector3(-1, arrow.transform.localScale.y, arrow.transform.localScale.z);
		}
	}
	
	public void PauseMeteor(){
		// The true argument also pauses or plays the child particle systems.
		fireLeftParticles.Pause(true);
		fireRightParticles.Pause(true);
	}
	
	public void UnpauseMeteor(){
		fireLeftParticles.Play(true);
		fireRightParticles.Play(true);
	}
}
