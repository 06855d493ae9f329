/// <summary>
/// Loops an idle animation clip on this object. The clip starts at a random time within its length
/// and plays at a random speed from 0.8 to 1.2, so copies of it do not move in step. If
/// manuallyDisabled is set and global.SKIP_LEADERBOARDS is true, the object deactivates itself and
/// its children on enable, and Start and animationPlayIdle do nothing.
/// </summary>
[System.Serializable]
public class fc_ui_loading : UnityEngine.MonoBehaviour
{
    public string animIdle;
    public bool manuallyDisabled;
    public fc_ui_loading()
    {
        animIdle = "ui button anim";
    }
    public virtual void OnEnable()
    {
        if ((manuallyDisabled && global.SKIP_LEADERBOARDS))
        {
            gameObject.SetActiveRecursively(false);
        }
    }
    public virtual void Start()
    {
        if ((!manuallyDisabled || !global.SKIP_LEADERBOARDS))
        {
            // Random.Range with float bounds gives a start offset anywhere from 0 to the clip
            // length in seconds.
            animation[animIdle].time = UnityEngine.Random.Range(0, animation[animIdle].length);
            var animSpeedRandomizer = UnityEngine.Random.Range(0.8f,
                                                               1.2f);
            animation[animIdle].speed = animSpeedRandomizer;
            animationPlayIdle();
        }
    }
    public virtual void animationPlayIdle()
    {
        if ((!manuallyDisabled || !global.SKIP_LEADERBOARDS))
        {
            // An empty clip name skips playback.
            if (!string.IsNullOrEmpty(animIdle))
            {
                animation[animIdle].wrapMode = UnityEngine.WrapMode.Loop;
                animation.Play(animIdle);
            }
        }
    }
}
