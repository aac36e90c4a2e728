/*
 * Component whose Start is empty, so it does nothing at run time.
 */
using System;
using UnityEngine;

[Serializable]
public class Music : MonoBehaviour
{
    public virtual void Start ()
    {
    }

}
