/*
 * Plays a super attack as a timed coroutine sequence. LaunchSuper hides the active weapon, throws
 * a projectile upward, and plays three sounds spaced by pauses. It then spawns the super object at
 * originPoint and starts HitGround. HitGround spawns the area effect, shakes the camera, shows and
 * later destroys the impact effect, reports completion to the main loop, updates the super UI, and
 * hands the spawned object back for removal. LaunchSuper must set pumpkinTransform before
 * HitGround reads it.
 */
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

[System.Serializable]
public class fc_super_toss : fc_super
{
    public GameObject superPumpkin;

    public GameObject projectilePumpkin;

    public Vector3 originPoint;

    /// <summary>
    /// All timings are in seconds. timeToPause is split into two equal waits around the second
    /// sound.
    /// </summary>
    public float timeUntilRelease = 0.2f;

    public float timeToPause = 1.3f;

    public float timeUntilImpact = 0.075f;

    public float timeUntilFX = 0.425f;

    public GameObject impactFX;

    public GameObject impactAOE;

    public Vector3 fxOffset;

    internal bool impactedGround;

    internal GameObject spawnedPumpkin;

    internal GameObject spawnedFX;

    internal GameObject spawnedAOE;

    internal Transform pumpkinTransform;

    public bool hideAtStart = true;

    public bool useHandPosition = true;

    internal fc_weapon weaponScript;

    public virtual void Update()
    {
    }

    /// <summary>
    /// With the default values, impact starts 0.2 + 1.3 + 0.075 = 1.575 seconds after launch, plus
    /// one frame.
    /// </summary>
    public override IEnumerator LaunchSuper()
    {
        weaponScript = fc_mainloop.InstanceScript.character1Script.GetActiveWeaponScript();
        superLaunched = true;
        yield return new WaitForSeconds(timeUntilRelease);
        GameObject projectileTemp = null;
        weaponScript.HideWeapon();
        // useHandPosition chooses the weapon's own position; otherwise the first entry of
        // projectileSpawnPositions is used.
        if (!useHandPosition)
            projectileTemp = (GameObject)Object.Instantiate(projectilePumpkin, weaponScript.projectileSpawnPositions[0].transform.position, Quaternion.identity);
        else
            projectileTemp = (GameObject)Object.Instantiate(projectilePumpkin, weaponScript.transform.position,Quaternion.identity);

        // With identity rotation, relative up is world up, so the projectile is pushed straight
        // up, scaled by projectileSpeed.
        projectileTemp.rigidbody.AddRelativeForce(Vector3.up * weaponScript.projectileSpeed);
        fc_mainloop.InstanceScript.audioManager.PlaySound(weaponScript.mySound.GetSoundPlayerSlot(1));

        yield return new WaitForSeconds(timeToPause / 2);
        fc_mainloop.InstanceScript.audioManager.PlaySound(weaponScript.mySound.GetSoundPlayerSlot(2));
        yield return new WaitForSeconds(timeToPause / 2);
        
        spawnedPumpkin = (GameObject)Object.Instantiate(superPumpkin, originPoint, Quaternion.identity);
        fc_mainloop.InstanceScript.audioManager.PlaySound(weaponScript.mySound.GetSoundPlayerSlot(3));

        yield return null;
        pumpkinTransform = spawnedPumpkin.transform;
        yield return new WaitForSeconds(timeUntilImpact);
        StartCoroutine(HitGround());
    }

    public virtual IEnumerator HitGround()
    {
        // impactedGround is set here and only cleared near the end, so a second call during the
        // sequence does nothing.
        if (!impactedGround)
        {
            impactedGround = true;
            spawnedAOE = (GameObject)Object.Instantiate(impactAOE, pumpkinTransform.position + fxOffset, Quaternion.identity);

            GameObject tmpCamera = GameObject.Find("Camera Main");
            // The camera is found by the name "Camera Main" and shaken 10 units on the y axis for
            // 0.75 seconds.
            iTween.ShakePosition(tmpCamera, new Vector3(0, 10, 0), 0.75f);
            yield return new WaitForSeconds(timeUntilFX);
            spawnedFX = (GameObject)Object.Instantiate(impactFX, pumpkinTransform.position + fxOffset, Quaternion.identity);
            fc_mainloop.InstanceScript.audioManager.PlayKidSound(kidSound.SUPER_YAY);
            yield return new WaitForSeconds(0.15f);

            // Together with the 0.15-second wait above, the impact effect stays up for 1.0 second.
            yield return new WaitForSeconds(0.85f);
            Object.Destroy(spawnedFX);
            fc_mainloop.InstanceScript.SuperCompleted();
            // The charge count is read after SuperCompleted returns: zero or less shows the OUT
            // state, otherwise USED.
            if (fc_mainloop.InstanceScript.superCharges <= 0)
                fc_mainloop.InstanceScript.UIScriptManager.StartCoroutine(fc_mainloop.InstanceScript.UIScriptManager.SuperUI_Update(inGameWeaponSlotSuperEnum.OUT));
            else
                fc_mainloop.InstanceScript.UIScriptManager.StartCoroutine(fc_mainloop.InstanceScript.UIScriptManager.SuperUI_Update(inGameWeaponSlotSuperEnum.USED));
            fc_mainloop.InstanceScript.UIScriptManager.SuperFlurry();
            impactedGround = false;
            fc_mainloop.InstanceScript.StartCoroutine(fc_mainloop.InstanceScript.RemoveAfterAnim(spawnedPumpkin));
        }
    }

    public override void ChargeStart()
    {
        if (hideAtStart)
        {
            // This local shadows the field, so ChargeStart leaves the weaponScript field unset.
            fc_weapon weaponScript = fc_mainloop.InstanceScript.character1Script.GetActiveWeaponScript();
            weaponScript.HideWeapon();
        }
    }
}
