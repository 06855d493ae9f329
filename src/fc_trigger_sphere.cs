/*
 * A Unity component that works as a spherical trap. On spawn it damages enemies already inside a
 * radius, on contact it damages entering enemies, and after lifeTime seconds it fires on its own.
 * Every path ends in ActivateTrigger, which plays the sounds, spawns the effect and follow-up
 * prefabs, and destroys the object unless stayAlive is set. A separate deactivateTime timer can
 * remove the object without firing.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class fc_trigger_sphere : MonoBehaviour
{
    public float lifeTime = 10f;
    public float triggerDelay;
    public GameObject effectDeath;
    public GameObject spawnAtDeath;
    public bool stayAlive;
    public float deactivateTime;
    public fc_damage damageIntruder;
    public fc_damage damageInitial;
    /// <summary>
    /// Set at the start of a non-stayAlive activation, before the delay, so contacts during
    /// triggerDelay start no second activation.
    /// </summary>
    private bool hasTriggered;
    public SphereCollider myCollider;
    /// <summary>
    /// At zero or below, the spawn check uses myCollider.radius instead.
    /// </summary>
    public float onSpawnCheckRadius;
    /// <summary>
    /// Ground triggers ignore enemies flagged immuneToGroundEffects; other triggers fire on any
    /// enemy contact.
    /// </summary>
    public bool isGroundTrigger = true;
    public fc_audioclip sound_triggered;
    public miscGameSound soundID = miscGameSound.NULL;
    public miscGameSound soundID_pretrigger = miscGameSound.NULL;
    public string animIntro;

    public virtual IEnumerator Start()
    {
        CheckForTargetsOnSpawn();
        StartCoroutine(CheckDeactivateTimer());
        if (!String.IsNullOrEmpty(animIntro) && animation != null)
            animation.Play(animIntro);

        // At zero or below, the trap never fires by timer. With the default of 10 it fires 10
        // seconds after spawn if still alive.
        if (lifeTime > 0)
        {
            yield return new WaitForSeconds(lifeTime);
            StartCoroutine(ActivateTrigger());
        }
    }

    public virtual IEnumerator CheckDeactivateTimer()
    {
        // Zero disables this timeout; otherwise the object is removed with no sounds or spawned
        // prefabs.
        if (deactivateTime > 0)
        {
            yield return new WaitForSeconds(deactivateTime);
            Destroy(gameObject);
        }
    }

    public virtual IEnumerator ActivateTrigger()
    {
        if (!hasTriggered)
        {
            fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(soundID_pretrigger);
            if (!stayAlive)
                hasTriggered = true;
            if (triggerDelay != 0)
                yield return new WaitForSeconds(triggerDelay);
            // soundID wins; the clip is played only when soundID is NULL.
            if (soundID == miscGameSound.NULL && sound_triggered != null)
                fc_mainloop.InstanceScript.audioManager.PlaySound(sound_triggered.GetSoundPlayer());
            else
                fc_mainloop.InstanceScript.audioManager.PlayMiscGameSound(soundID);
            if ((bool)effectDeath)
                Instantiate(effectDeath, transform.position, Quaternion.identity);
            if ((bool)spawnAtDeath)
                Instantiate(spawnAtDeath, transform.position, Quaternion.identity);
            if (!stayAlive)
                Destroy(gameObject);
        }
    }

    public virtual void CheckForTargetsOnSpawn()
    {
        Collider[] Hits = null;
        if (onSpawnCheckRadius > 0)
        {
            Hits = Physics.OverlapSphere(transform.position, onSpawnCheckRadius,
                fc_mainloop.HIT_LAYER_MASK_ENEMY | fc_mainloop.HIT_LAYER_MASK_ENEMYBLOCKER |
                fc_mainloop.HIT_LAYER_MASK_ENEMYSKIPGROUND);
        }
        else
        {
            Hits = Physics.OverlapSphere(transform.position, myCollider.radius,
                fc_mainloop.HIT_LAYER_MASK_ENEMY | fc_mainloop.HIT_LAYER_MASK_ENEMYBLOCKER |
                fc_mainloop.HIT_LAYER_MASK_ENEMYSKIPGROUND);
        }

        // Non-ground triggers fire on any overlap without applying damage here.
        if (Hits.Length > 0)
        {
            if (!isGroundTrigger)
            {
                StartCoroutine(ActivateTrigger());
            }
            else
            {
                bool colliderHit = false;
                fc_enemy enemyScript = null;
                foreach (Collider other in Hits)
                {
                    enemyScript = (fc_enemy)other.gameObject.GetComponent(typeof(fc_enemy));
                    if (enemyScript.immuneToGroundEffects == false)
                    {
                        // Spawn overlaps prefer damageInitial and fall back to damageIntruder.
                        if (damageInitial)
                            damageInitial.ApplyDamage(other.gameObject);
                        else if (damageIntruder)
                            damageIntruder.ApplyDamage(other.gameObject);
                        colliderHit = true;
                    }
                }

                // One activation covers all hit enemies, and it starts only if at least one was
                // not immune.
                if (colliderHit)
                    StartCoroutine(ActivateTrigger());
            }
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other && other.gameObject.tag == "Enemy")
        {
            fc_enemy enemyScript = (fc_enemy)other.gameObject.GetComponent(typeof(fc_enemy));
            if (!isGroundTrigger || enemyScript.immuneToGroundEffects == false)
            {
                if (damageIntruder)
                    damageIntruder.ApplyDamage(other.gameObject);
                // A part of this boss type forces a 0.3 second delay and makes the trap
                // single-use, whatever was set in the inspector.
                if ((fc_enemy_boss_ga_part)other.gameObject.GetComponent(typeof(fc_enemy_boss_ga_part)))
                {
                    triggerDelay = 0.3f;
                    stayAlive = false;
                }

                StartCoroutine(ActivateTrigger());
            }
        }
    }
}
