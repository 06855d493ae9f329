/*
 * In the editor, draws a cyan wire cube 10 units across at this object's position, plus a line to
 * each GameObject in validTargets, while drawDebugLines is true.
 */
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
        GameObject target;
        if (drawDebugLines)
        {
            Gizmos.color = Color.cyan;
            Gizmos.DrawWireCube(transform.position, new Vector3(10, 10, 10));

            // Only the array reference is checked, so an unassigned array draws just the cube.
            if (!object.ReferenceEquals(validTargets, null))
            {
                Gizmos.color = Color.cyan;
                for (int i = 0; i < validTargets.Length; i++)
                {
                    target = validTargets[i];
                    Gizmos.DrawLine(transform.position, target.transform.position);
                }
            }
        }
    }
}
