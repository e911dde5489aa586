/*
 * Shows one countdown icon for a timer group kept by the gc controller. On creation it finds the
 * controller, picks its colorIndicator material, and takes the slot just above the highest
 * occupied one in gc.timerSlots, placing itself on a two-column grid. Each physics step it reads
 * its group's remaining and total time, slides the timer texture, and blinks faster as time runs
 * low. When the remaining time equals zero, it tells the controller to update the slots and
 * destroys itself. group is 0 until UpdateColor sets it.
 */
using UnityEngine;

public class timerGroup : MonoBehaviour {
	public GameObject groupColor;
	public GameObject timerObject;
	private Material screen;
	public gc gc;
	public GameObject gcObject;
	private int group;
	
	public timerGroup()
	{
	}

	public void Awake () {
		// Awake runs before Start, so gc is found before Start reads timerSlots.
		gcObject = GameObject.Find("gameController");
		gc = (gc)gcObject.GetComponent("gc");
		
		var ind = 0;
		Material[] arr = groupColor.renderer.materials;
		while(ind < arr.Length) {
			var val = arr[ind];
			// If several materials match, the last one found is kept.
			if(val.name.Substring(0, 14) == "colorIndicator") screen = val;
			ind ++;
		}
	}

	public void Start () {
		// Scans down from slot 10 for the highest occupied slot and takes the one after it. With
		// slots 0 and 1 filled it takes 2; with none filled, the i == 0 branch takes slot 0. Empty
		// slots below the highest filled one are not reused.
		for(int i = 10; i >= 0; i--) {
			if(gc.timerSlots[i]) {
				gc.timerSlots[i + 1] = gameObject;
				PositionIcon(i + 1);
				break;
			}
			else if(i == 0) {
				gc.timerSlots[0] = gameObject;
				PositionIcon(0);
				break;
			}
		}
		
		transform.localRotation = new Quaternion(0, 180, 0, 0);
	}

	public void FixedUpdate () {
		var color = 0.82f;
		// Above 5 the tint stays at 0.82. At or below 5 it swings between 0.2 and 1.0 with a sine
		// of Time.time times 20, and at or below 2.5 the swing is twice as fast.
		if(gc.timers[group, 0] <= 2.5f) color = Mathf.Sin(Time.time * 40) * 0.4f + 0.6f;
		else if(gc.timers[group, 0] <= 5) color = Mathf.Sin(Time.time * 20) * 0.4f + 0.6f;
		timerObject.renderer.material.SetColor("_Color", new Color(color, color, color));
		// The offset runs from 0 when the timer is full to -0.5 when it is empty; for example, 3
		// left of 12 gives -0.5 × 0.75 = -0.375.
		timerObject.renderer.material.mainTextureOffset = new Vector2(-0.5f * (1 - gc.timers[group, 0]/gc.timers[group, 1]), 0);
		if(gc.timers[group, 0] == 0) {
			gcObject.SendMessage("UpdateTimerSlots", gameObject);
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Groups 0 to 8 each get a fixed tint; any other value still sets group but leaves the colour
	/// as it was.
	/// </summary>
	public void UpdateColor (int setGroup) {
		group = setGroup;
		switch(group) {
			case 0: screen.color = new Color(0.5f, 0.0f, 0.0f); break;
			case 1: screen.color = new Color(0.0f, 0.5f, 0.0f); break;
			case 2: screen.color = new Color(0.0f, 0.0f, 0.5f); break;
			case 3: screen.color = new Color(0.86f, 0.89f, 0.0f); break;
			case 4: screen.color = new Color(0.64f, 0.00f, 0.84f); break;
			case 5: screen.color = new Color(0.00f, 0.8f, 0.84f); break;
			case 6: screen.color = new Color(0.82f, 0.82f, 0.82f); break;
			case 7: screen.color = new Color(0.39f, 0.39f, 0.39f); break;
			case 8: screen.color = new Color(0.5f, 0.32f, 0.0f); break;
		}
	}
	
	/// <summary>
	/// Slots 0 to 5 stack down a column at x 0.302 and slots 6 to 11 down one at x 0.234, each 0.04
	/// lower than the slot before; any other value leaves the position unchanged.
	/// </summary>
	public void PositionIcon (int newPosition) {
		switch(newPosition) {
			case 0: transform.localPosition = new Vector3(0.302f, 0.255f, 0.99f); break;
			case 1: transform.localPosition = new Vector3(0.302f, 0.215f, 0.99f); break;
			case 2: transform.localPosition = new Vector3(0.302f, 0.175f, 0.99f); break;
			case 3: transform.localPosition = new Vector3(0.302f, 0.135f, 0.99f); break;
			case 4: transform.localPosition = new Vector3(0.302f, 0.095f, 0.99f); break;
			case 5: transform.localPosition = new Vector3(0.302f, 0.055f, 0.99f); break;
			case 6: transform.localPosition = new Vector3(0.234f, 0.255f, 0.99f); break;
			case 7: transform.localPosition = new Vector3(0.234f, 0.215f, 0.99f); break;
			case 8: transform.localPosition = new Vector3(0.234f, 0.175f, 0.99f); break;
			case 9: transform.localPosition = new Vector3(0.234f, 0.135f, 0.99f); break;
			case 10: transform.localPosition = new Vector3(0.234f, 0.095f, 0.99f); break;
			case 11: transform.localPosition = new Vector3(0.234f, 0.055f, 0.99f); break;
		}
	}
}
