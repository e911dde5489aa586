/*
 * Picks a random cell of a 3 by 3 texture grid for the electricity object every third fixed step,
 * with no pause check and no collider handling.
 */
using UnityEngine;

[System.Serializable]
public class electricityDemoVersion : MonoBehaviour {

	
	//Particle Stuff
	public GameObject dome;
	public GameObject electricity;
	public ParticleSystem electricityParticles;
	
	public gc gc;
	
	public int update;
	public bool electricityPaused;
	
	public void  Start (){
			
		this.electricityPaused = false;
		this.update = 3;
	}

	public void  FixedUpdate (){
			if(this.update == 3){
				this.electricity.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.33f * Random.Range(0,3), 0.33f * Random.Range(0,3)));
				this.update = 0;
			}
			this.update = this.update + 1;
	}
}
