/*
 * Keeps one instance of this GameObject alive across scene loads. The first Awake stores the
 * object in the static field and calls DontDestroyOnLoad; any later copy destroys its own object.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

[System.Serializable]
public class fc_storekit_quit : MonoBehaviour
{
    [System.NonSerialized]
    public static GameObject storeKitQuitGO;

    public virtual void Awake()
    {
        if (storeKitQuitGO)
        {
            Debug.Log("Destroyed this instance of the storekit quit GO");
            Object.Destroy(gameObject);
        }
        else
        {
            Debug.Log("created this instance of the storekit quit GO");
            storeKitQuitGO = this.gameObject;
            Object.DontDestroyOnLoad(transform.gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
