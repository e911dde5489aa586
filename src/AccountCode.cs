/*
 * Declares a serializable Unity component whose only method, Main, has no body.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using Boo.Lang.Runtime;
[Serializable]
public class AccountCode : MonoBehaviour
{
    public virtual void Main()
    {
    }
}
