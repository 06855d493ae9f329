/// <summary>
/// When this object starts, it sets the time scale to 1 and asynchronously loads the scene named by
/// the "sceneToLoad" preference.
/// </summary>
[System.Serializable]
public class fc_ui_load_stored_scene : UnityEngine.MonoBehaviour
{
    UnityEngine.GameObject currentLevelScene;
    public fc_ui_load_stored_scene()
    {
    }
    public virtual void Start()
    {
        StartCoroutine_Auto(LoadLevelFromScene());
    }
    public virtual System.Collections.IEnumerator LoadLevelFromScene()
    {
        UnityEngine.Time.timeScale = 1;
        var loading = UnityEngine.Application.LoadLevelAsync(UnityEngine.PlayerPrefs.GetString("sceneToLoad"));
        // The coroutine ends when the load completes.
        yield return loading;
    }
}
