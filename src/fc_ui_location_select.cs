/// <summary>
/// A component with no fields or behaviour beyond what MonoBehaviour provides.
/// </summary>
[System.Serializable]
public class fc_ui_location_select : UnityEngine.MonoBehaviour
{
    public fc_ui_location_select()
    {
    }
}
