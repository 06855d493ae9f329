/*
 * A component with empty Start and Update methods, so it adds no behaviour.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class fc_trapdoor : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
}
