// Replacements for two small scene plug-ins: CFX_SpawnSystem (hands out an effect object, here a
// new instance of it) and CombineChildren (a mesh-combining component, blank here: nothing is drawn).
using UnityEngine;

public static class CFX_SpawnSystem
{
	public static GameObject GetNextObject(GameObject source, bool activate)
	{
		var copy = (GameObject)Object.Instantiate(source);
		copy.SetActive(activate);
		return copy;
	}
}

public class CombineChildren : MonoBehaviour { }
