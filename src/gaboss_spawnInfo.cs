/*
 * A serializable pairing of a GameObject to spawn with an intro animation name;
 * fc_enemy_boss_ga_part holds an array of these.
 */
using System;
using UnityEngine;

[Serializable]
public class gaboss_spawnInfo
{
	public GameObject spawnClass;
	public string introAnim;

	public gaboss_spawnInfo() {}
}
