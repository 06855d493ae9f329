/*
 * Runs a boss stage built around one boss and an animated "doc" figure. StartStage spawns the boss
 * at the origin and a hidden doc, then hands over to the base stage routine. StageLogic shows the
 * boss health bar and plays each configured wave in turn, each followed by a random boss attack
 * turn from considerRoboSpawning. It then alternates attack turns and random non-empty waves until
 * the stage is cancelled. Once the boss has no health, it waits for the boss to report dead and
 * for the doc's "robot_death" clip to finish, then completes the stage.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fc_stage_ga_boss : fc_stage
{
	// REFS
	private fc_enemy_boss_ga boss;
	public GameObject bossClass;
	
	// DOC
	public GameObject docClass;
	public Vector3 docPosition;
	public float docRotation;
	private GameObject doc;
	private fc_audioclip docSound;

	public override IEnumerator StartStage()
	{
		GameObject spawnedBoss = (GameObject)GameObject.Instantiate(bossClass, new Vector3(0, 0, 0), Quaternion.identity);
		// Every later method goes through this field, so the boss prefab must carry an
		// fc_enemy_boss_ga component.
		boss = spawnedBoss.GetComponent("fc_enemy_boss_ga") as fc_enemy_boss_ga;
		
		doc = (GameObject)GameObject.Instantiate(docClass, docPosition, Quaternion.AngleAxis(docRotation, Vector3.up));
		// Both playDocSound overloads read their slots from the first fc_audioclip found under the
		// doc.
		docSound = doc.GetComponentsInChildren(typeof(fc_audioclip))[0] as fc_audioclip;
		// The doc starts hidden; playDocAnim shows it only while one of its animations plays.
		doc.SetActiveRecursively(false);
		
		return base.StartStage();
	}	

	// Coroutine variant
	public virtual IEnumerator playDocSound(int nSlot, float delay)
	{	
		// A zero or negative delay plays the sound straight away, without waiting a frame.
		if (delay > 0) yield return new WaitForSeconds(delay);
			
		fc_mainloop.InstanceScript.audioManager.PlaySound(docSound.GetSoundPlayerSlot(nSlot));
	}
	
	public virtual void playDocSound(int nSlot)
	{
		fc_mainloop.InstanceScript.audioManager.PlaySound(docSound.GetSoundPlayerSlot(nSlot));
	}
	
	public virtual IEnumerator playDocAnim(string sAnim, float delay, bool bQueue)
	{
		if (delay > 0) yield return new WaitForSeconds(delay);
		
		// If the doc is already animating, a call with bQueue false is dropped; with bQueue true
		// it waits below for the current clip to end.
		if (doc.animation.isPlaying && !bQueue) yield break;
	
		// wait until current animation finished
		while (doc.animation.isPlaying) yield return null;
	
		doc.SetActiveRecursively(true);
		doc.animation.Play(sAnim);

		// start a random sound in docspeak
		if (sAnim == "watching_ga") playDocSound(fc_audioclip.getRandomSlot(new soundSlots_doc[] { soundSlots_doc.LAUGH, soundSlots_doc.GIGGLE, soundSlots_doc.STAGEINTRO1, soundSlots_doc.STAGEINTRO2, soundSlots_doc.STAGEINTRO3 }));
		
		while (doc.animation.IsPlaying(sAnim)) yield return null;
			
		// The doc is hidden again as soon as this clip stops, until a later call shows it again.
		doc.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// One boss attack turn: if bConsiderLaser is set, a 25% chance of a laser with a doc reaction;
	/// otherwise a possible random look, then a vertical or horizontal slam. Each branch waits 3
	/// seconds.
	/// </summary>
	public virtual IEnumerator considerRoboSpawning(bool bConsiderLaser)
	{	
		if (cancelStage) yield break;
		
		// Test for firing laser
		if (bConsiderLaser && Random.value < 0.25f)
		{
			boss.StartCoroutine(boss.fireLaser());
			StartCoroutine(playDocAnim("watching_ga", Random.Range(0.5f, 1.5f), false));
			yield return new WaitForSeconds(3);
		}
		else
		{	
			// look
			if (Random.value < 0.4f) boss.StartCoroutine(boss.lookRandom(8));
			
			// fire
			if (Random.value < 0.5f)
			{
				// The integer overload of Random.Range excludes its maximum, so z runs from -160
				// to 249 at a fixed x of -300.
				boss.StartCoroutine(boss.slamSpawn_vertical(new Vector3(-300, 0, Random.Range(-160, 250))));
				yield return new WaitForSeconds(3);
			}
			else
			{
				boss.StartCoroutine(boss.slamSpawn_horizontal());
				yield return new WaitForSeconds(3);
			}
			
			// Cancellation is checked again after the 3-second wait. The doc reaction that follows
			// has a 70% chance, and its integer Range(3, 5) gives a delay of 3 or 4 seconds.
			if (cancelStage) yield break;
			
			// start a random sound in docspeak
			if (Random.value < 0.7f) StartCoroutine(playDocAnim("watching_ga", Random.Range(3, 5), false));
		}
	}
	
	public override IEnumerator StageLogic()
	{
		// Pool of waves that have at least one slot; the endless phase below draws only from it.
		UnityScript.Lang.Array initialGazingWaves = new UnityScript.Lang.Array();
		int i;

		// open title vanquish robot
		UIScriptManagerScript.StageStartInGameHudOn();
		
		boss.showHealthBar();
		
		allowTouch = true;
		StartCoroutine(playDocAnim("watching_ga", 0, false));
		yield return new WaitForSeconds(0.5f);
		
		// DOC - Doc watches the action happen on screen, chats with games
		boss.StartCoroutine(boss.lookRandom(10));

		yield return new WaitForSeconds(4);
		
		// add waves
		// FIRST WAVES
		// DOC - start some enemies spawning in increasing intensity
		for (i = 0; i < Waves.Length && boss.health > 0; i++)
		{
			if (cancelStage) yield break;
			
			// The loop also stops early once boss health reaches zero. For example, with three
			// waves where one has no slots, the pool ends up with two.
			if (Waves[i].WaveSlots.Length > 0) initialGazingWaves.Push(Waves[i]);

			yield return StartCoroutine(SpawnWave(Waves[i]));
		
			yield return StartCoroutine(considerRoboSpawning(true));
		}
		
		// After a cancel, a live boss ends the routine here, while a dead boss falls through to
		// the completion wait.
		if (cancelStage && boss.health > 0) yield break;

		// CONTINUE ROBOT ATTACKS UNTIL CANCELLED
		if (boss.health > 0 && initialGazingWaves.length == 0) {
		 	// With no usable wave, the routine idles in one-second steps until the stage is
		 	// cancelled.
		 	Debug.LogError("fc_stage_ga_boss: Couldn't find any waves with enemies to spawn."); 
			while (!cancelStage)
			{
				yield return new WaitForSeconds(1);
			}
		}
		else {
			while (!cancelStage)
			{
				yield return StartCoroutine(considerRoboSpawning(true));
	
				if (cancelStage) break;	
	
				// Random.Range(0, length) can pick any pooled wave.
				yield return StartCoroutine(SpawnWave((Wave)initialGazingWaves[Random.Range(0, initialGazingWaves.length)]));
			}
		}
			
		// Reaching here with the boss still alive means the stage was cancelled, so it ends
		// without completing.
		if (boss.health > 0) yield break;
	
		// If we are called in here, the boss is dead
		// wait until doc has finished final anim
		while (!boss.isDead || doc.animation.IsPlaying("robot_death"))
		{
			yield return null;
		}
		
		// The stage completes one second after the boss is dead and the doc's death clip has
		// stopped.
		yield return new WaitForSeconds(1);

		mainloopScript.CompleteCurrentStage(true);
	}
	
	
	/// <summary>
	/// After 2.6 seconds, the death clip is queued so that it waits for any current clip. Sound
	/// slot 2 plays at once and slot 5 a second later, independent of the animation.
	/// </summary>
	public virtual IEnumerator playDocOutro()
	{
		yield return new WaitForSeconds(2.6f);
		StartCoroutine(playDocAnim("robot_death", 0, true));

		StartCoroutine(playDocSound(2, 0));
		StartCoroutine(playDocSound(5, 1.0f));
	}
	
	
	public override uint numEnemiesAlive()
	{
		uint enemyCount = 0;
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		
		// count enemies that are not boss parts
		foreach (GameObject thing in enemies) {
			// Boss parts are also tagged "Enemy", so they are skipped and only ordinary enemies
			// count as alive.
			if (thing.GetComponent("fc_enemy_boss_ga_part")) continue;
			
			enemyCount++;
		}

		return enemyCount;
	}
	
	public override void smashableProjectileLanded(GameObject thing)
	{
		// The landing is handled by a coroutine started on the boss's own component.
		boss.StartCoroutine(boss.smashableProjectileLanded(thing));
	}


	public override IEnumerator CustomFailure()
	{
		boss.hideHealthBar();
		// The health bar is hidden at once, and the empty enumerator means the failure adds no
		// waiting.
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}
}
