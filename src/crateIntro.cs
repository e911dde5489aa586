/*
 * Finds the material whose name contains "core" on wake, then scrolls its texture every physics
 * step, wrapping both offsets with % 10.
 */
using UnityEngine;

[System.Serializable]
public class crateIntro : MonoBehaviour
{
	private Material coreMaterial;
	
	public void Awake(){
		foreach(Material m in renderer.materials){
			if(m.name.Contains("core")){
				coreMaterial = m;
			}
		}
	}

	public void FixedUpdate () 
	{
		
		coreMaterial.SetTextureOffset("_MainTex", new Vector2(Time.time * -0.5f % 10, Time.time * -3 % 10));
		
	}
}
