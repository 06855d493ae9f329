/*
 * Base class for super attacks, holding state fields and virtual hooks that do nothing.
 * LaunchSuper returns an empty enumerator, so starting it as a coroutine finishes at once.
 */
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

[System.Serializable]
public class fc_super : MonoBehaviour
{
    internal superState state;

    internal bool superLaunched;

    public GameObject chargeFX;

    public virtual void ChargeStart()
    {
    }

    public virtual void ChargeCancel()
    {
    }

    public virtual IEnumerator LaunchSuper()
    {
        return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
    }
}
