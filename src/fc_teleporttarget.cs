using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class fc_teleporttarget : MonoBehaviour
{
    public GameObject[] validTargets;

    public bool allowRandomOffset = true;

    internal bool drawDebugLines = true;

    public virtual void OnDrawGizmos()
    {
        GameObject ui;
        if (drawDebugLines)
        {
            Gizmos.color = Color.cyan;
            Gizmos.DrawWireCube(transform.position, new Vector3(10, 10, 10));

            if (!object.ReferenceEquals(validTargets, null))
            {
                Gizmos.color = Color.cyan;
                var valid = validTargets;
                for (int iteratorValid = 0; iteratorValid < valid.Length; iteratorValid++)
                {
                    ui = valid[iteratorValid];
                    Gizmos.DrawLine(transform.position, ui.transform.position);
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
