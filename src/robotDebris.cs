/*
 * Animates one piece of robot debris. Start gives it random spin and drift and runs an iTween
 * value from 1 to 0 over 1.5 seconds, calling SlowDown on each update and Die at the end.
 * Meanwhile FixedUpdate moves it by that fading value unless gc reports a pause.
 */
using UnityEngine;

[System.Serializable]
public class robotDebris : MonoBehaviour {

    private float               rotY;
    private float               rotZ;
    private float               slowing;

    private float               dirX;
    private float               dirY;
    private float               dirZ;

    private float               gravity;

    public gc                   gc;

    /// <summary>
    /// When true, Start sets nothing, so every speed stays 0 and the object never moves or dies,
    /// though FixedUpdate still reads gc.
    /// </summary>
    public bool                 groupController         = false;

	public void Start () {
        if (!groupController) {
            gravity             = 0.6f;
            rotY                = Random.Range(-15, 15);
            rotZ                = Random.Range(-15, 15);
            dirX                = Random.Range(-0.4f, 0.4f);
            dirY                = Random.Range(0.6f, 1.2f);
            dirZ                = Random.Range(-0.2f, -0.8f);

            iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 1.5f, "onUpdate", "SlowDown", "easetype", "easeoutsine", "oncomplete", "Die"));
        }
	}
	
	public void FixedUpdate () {
        if (!gc.gameplayPaused) {
            // Sideways drift falls from the full dir to half of it as slowing goes from 1 to 0.
            // Vertical motion is dirY * slowing - 0.6, so with dirY at 1 the piece rises 0.4 per
            // step at first and falls 0.6 at the end.
            transform.position += new Vector3(dirX * 0.5f + dirX * 0.5f * slowing, dirY * slowing - gravity, dirZ * 0.5f + dirZ * 0.5f * slowing);
            transform.eulerAngles += new Vector3(0, rotY, rotZ);
        }
	}

    public void SlowDown(float theValue) {
        slowing = theValue;
        // Alpha is twice the value, so the piece stays opaque until the value drops below 0.5,
        // then fades to 0.
        renderer.material.color = new Color(0.5f, 0.5f, 0.5f, theValue * 2);
    }

    public void Die() {
        Object.Destroy(gameObject);
    }
}
