/*
 * Scrolls the assigned material's main texture every physics step, faster along X than Y.
 */
using System;
using UnityEngine;

[Serializable]
public class animateBeams : MonoBehaviour {
	public Material crateCore;
	
	void Start () {
	}
	
	void FixedUpdate () {
		crateCore.SetTextureOffset ("_MainTex", new Vector2(Time.time * 0.5f % 10, Time.time * 0.1f % 10));
	}
}
