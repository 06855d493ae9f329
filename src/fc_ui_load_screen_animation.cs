/// <summary>
/// Shows a two-dot loading indicator. Start launches an endless coroutine that hides both dots,
/// then shows the first dot, then the second, waiting loopSpeedInSeconds before each change.
/// </summary>
[System.Serializable]
public class fc_ui_load_screen_animation : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject dot01;
    public UnityEngine.GameObject dot02;
    public float loopSpeedInSeconds;
    public fc_ui_load_screen_animation()
    {
        // One cycle has three waits, so the default 0.2 seconds gives a 0.6-second cycle.
        loopSpeedInSeconds = 0.2f;
    }
    public virtual void Start()
    {
        StartCoroutine_Auto(LoopLoadingGraphics());
    }
    public virtual System.Collections.IEnumerator LoopLoadingGraphics()
    {
        for (;;)
        {
            dot01.renderer.enabled = false;
            dot02.renderer.enabled = false;
            yield return new UnityEngine.WaitForSeconds(loopSpeedInSeconds);
            dot01.renderer.enabled = true;
            yield return new UnityEngine.WaitForSeconds(loopSpeedInSeconds);
            dot02.renderer.enabled = true;
            yield return new UnityEngine.WaitForSeconds(loopSpeedInSeconds);
        }
    }
}
