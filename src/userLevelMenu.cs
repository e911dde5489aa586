/*
 * An empty MonoBehaviour; attaching it adds no fields or behaviour.
 */
using UnityEngine;

[System.Serializable]
public class userLevelMenu : MonoBehaviour
{
}
