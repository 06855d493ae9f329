/*
 * Sets up a displayed character model: on wake it finds the main-loop script, spawns each
 * configured prop onto its target transform, and starts the looping idle_menu clip. Skins are
 * changed through SetLoadedSkin, which pairs a material from GetSkinMaterial with a mesh that
 * GetSkinMesh pulls out of a temporary prefab instance, then restarts the idle clip.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class fc_character_ui : MonoBehaviour
{
	internal bool allowShot;
	internal float secondsPerShot;
	internal Vector3 enemyToShootAt;
	internal weaponFireType firetype;
	private float distance;
	public string animIntro;
	public string animIntroIdle;
	public bool tutorialMode;
	public SkinnedMeshRenderer myMesh;
	internal skinType currentSkin;
	private GameObject target;
	private Vector3 targetPoint;
	private bool useTargetPoint;
	private Vector3 enemyGroundPosition;
	public float damping;
	public bool smooth;
	private RaycastHit hit;
	public Camera gameCamera;
	private CharacterController controller;
	private bool nextShotAllowed;
	private GameObject mainloop;
	private fc_mainloop mainloopScript;
	internal GameObject[] slottedWeapons;
	private int activeWeaponSlot;
	private fc_weapon activeWeaponScript;
	private bool switchingWeapons;
	public Transform weaponAttachBone;
	public Props[] props;
	internal bool cancelSwitchAnims;
	internal bool startedSuper;
	internal GameObject superChargeFX;

	/// <summary>
	/// Defaults for a newly added component; Unity then overwrites public serialized fields with
	/// the values saved in the scene or prefab, so editing these affects only new components.
	/// </summary>
	public fc_character_ui()
	{
		allowShot = true;
		secondsPerShot = 0.2f;
		enemyToShootAt = new Vector3(0, 0, 0);
		animIntro = "idle_menu";
		animIntroIdle = "idle_menu";
		targetPoint = Vector3.zero;
		enemyGroundPosition = Vector3.zero;
		damping = 6.0f;
		smooth = true;
		nextShotAllowed = true;
	}

	public virtual void Awake()
	{
		// An object tagged MainLoop carrying fc_mainloop must exist before this wakes, because the
		// lookup result is used directly.
		mainloop = GameObject.FindGameObjectWithTag("MainLoop");
		mainloopScript = (fc_mainloop)mainloop.GetComponent("fc_mainloop");
		AttachProps();
		animationPlayIdle();
		// myMesh must be assigned and hold a shared mesh, since its name is read for this log line
		// under the CHARACTERS debug category.
		@global.DebugLog(name + " : " + myMesh.sharedMesh.name, (int)debugLog.CHARACTERS);
	}

	public virtual void AttachProps()
	{
		if (props.Length != 0)
		{
			GameObject clone = null;
			int index = 0;
			Props[] propList = props;
			int count = propList.Length;
			while (index < count)
			{
				// Entries missing either the prefab or the target transform are skipped.
				if ((bool)propList[index].prop && (bool)propList[index].attachToTransform)
				{
					// The offset is added in world space and is not rotated with the target: a
					// target at (1, 2, 0) with offset (0, 0.5, 0) spawns the prop at (1, 2.5, 0)
					// whatever way the target faces, using the target's rotation.
					clone = (GameObject)Instantiate(propList[index].prop, propList[index].attachToTransform.position + propList[index].offset, propList[index].attachToTransform.rotation);
					// Parenting after placement keeps that world pose and makes the prop follow
					// the target as it animates.
					clone.transform.parent = propList[index].attachToTransform;
				}
				index++;
			}
		}
	}

	public virtual string animationPlayIdle()
	{
		// Setting Loop before Play makes the idle repeat instead of stopping on its last frame; a
		// clip named idle_menu must exist on the Animation component.
		animation["idle_menu"].wrapMode = WrapMode.Loop;
		animation.Play("idle_menu");
		return "idle_menu";
	}

	/// <summary>
	/// Instantiates the skin's prefab only to read the sharedMesh of its first SkinnedMeshRenderer,
	/// then destroys the instance and returns that mesh. Several skins share a prefab, e.g.
	/// ORIGINALP1, ORIGINALP1_V2 and ORIGINALP1_V3 all load original_p1, so they differ only by
	/// material.
	/// </summary>
	public virtual Mesh GetSkinMesh(skinType skinNum)
	{
		Mesh mesh = null;
		GameObject model = null;
		skinType skin = skinNum;
		if (skin == skinType.ORIGINALP1)
		{
			model = (GameObject)Instantiate(Resources.Load("original_p1"));
		}
		else
		{
			if (skin == skinType.ORIGINALP2)
			{
				model = (GameObject)Instantiate(Resources.Load("original_p2"));
			}
			else
			{
				if (skin == skinType.ORIGINALP1_V2)
				{
					model = (GameObject)Instantiate(Resources.Load("original_p1"));
				}
				else
				{
					if (skin == skinType.ORIGINALP2_V2)
					{
						model = (GameObject)Instantiate(Resources.Load("original_p2"));
					}
					else
					{
						if (skin == skinType.ORIGINALP1_V3)
						{
							model = (GameObject)Instantiate(Resources.Load("original_p1"));
						}
						else
						{
							if (skin == skinType.ORIGINALP2_V3)
							{
								model = (GameObject)Instantiate(Resources.Load("original_p2"));
							}
							else
							{
								if (skin == skinType.GIRL_V1)
								{
									model = (GameObject)Instantiate(Resources.Load("newmodel_girl_1"));
								}
								else
								{
									if (skin == skinType.GIRL_V2)
									{
										model = (GameObject)Instantiate(Resources.Load("newmodel_girl_1"));
									}
									else
									{
										if (skin == skinType.BIG_V1)
										{
											model = (GameObject)Instantiate(Resources.Load("newmodel_boy_3"));
										}
										else
										{
											if (skin == skinType.BIG_V2)
											{
												model = (GameObject)Instantiate(Resources.Load("newmodel_boy_3"));
											}
											else
											{
												if (skin == skinType.ROBOT)
												{
													model = (GameObject)Instantiate(Resources.Load("original_p2"));
												}
												else
												{
													if (skin == skinType.MUMMY)
													{
														model = (GameObject)Instantiate(Resources.Load("newmodel_mummyboy"));
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		mesh = ((SkinnedMeshRenderer)model.GetComponentInChildren(typeof(SkinnedMeshRenderer))).sharedMesh;
		// Destroy is deferred to the end of the frame and removes only the temporary instance, not
		// the mesh asset being returned.
		UnityEngine.Object.Destroy(model);
		return mesh;
	}

	/// <summary>
	/// Maps each skin to a material in Resources; an unlisted skin or a missing asset gives null.
	/// It pairs with GetSkinMesh, e.g. GIRL_V2 combines the newmodel_girl_1 mesh with girl_pl_base
	/// altskin, and ROBOT combines original_p2 with boys_pl_base altskin.
	/// </summary>
	public virtual Material GetSkinMaterial(skinType skinNum)
	{
		Material material = null;
		skinType skin = skinNum;
		if (skin == skinType.ORIGINALP1)
		{
			material = (Material)Resources.Load("boys_pl_base skin", typeof(Material));
		}
		else
		{
			if (skin == skinType.ORIGINALP2)
			{
				material = (Material)Resources.Load("boys_pl_base skin", typeof(Material));
			}
			else
			{
				if (skin == skinType.ORIGINALP1_V2)
				{
					material = (Material)Resources.Load("boys_pl_base altskin", typeof(Material));
				}
				else
				{
					if (skin == skinType.ORIGINALP2_V2)
					{
						material = (Material)Resources.Load("boys_pl_base altskin", typeof(Material));
					}
					else
					{
						if (skin == skinType.ORIGINALP1_V3)
						{
							material = (Material)Resources.Load("boys_pl_base altskin2", typeof(Material));
						}
						else
						{
							if (skin == skinType.ORIGINALP2_V3)
							{
								material = (Material)Resources.Load("boys_pl_base altskin2", typeof(Material));
							}
							else
							{
								if (skin == skinType.GIRL_V1)
								{
									material = (Material)Resources.Load("girl_pl_base skin", typeof(Material));
								}
								else
								{
									if (skin == skinType.GIRL_V2)
									{
										material = (Material)Resources.Load("girl_pl_base altskin", typeof(Material));
									}
									else
									{
										if (skin == skinType.BIG_V1)
										{
											material = (Material)Resources.Load("boys_pl_big_base skin", typeof(Material));
										}
										else
										{
											if (skin == skinType.BIG_V2)
											{
												material = (Material)Resources.Load("boys_pl_big_base altskin", typeof(Material));
											}
											else
											{
												if (skin == skinType.ROBOT)
												{
													material = (Material)Resources.Load("boys_pl_base altskin", typeof(Material));
												}
												else
												{
													if (skin == skinType.MUMMY)
													{
														material = (Material)Resources.Load("mummy skin", typeof(Material));
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		return material;
	}

	public virtual void SetLoadedSkin(skinType skinNum)
	{
		currentSkin = skinNum;
		// Assigning material rather than sharedMaterial gives this renderer its own material
		// instance.
		myMesh.material = GetSkinMaterial(skinNum);
		myMesh.sharedMesh = GetSkinMesh(skinNum);
		animationPlayIdle();
	}
}
