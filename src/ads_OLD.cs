/*
 * An empty MonoBehaviour; it adds no fields or behaviour to its object.
 */
using System;
using UnityEngine;

[Serializable]
public class ads_OLD : MonoBehaviour {
}
