// Stand-in for iTween (the tweening library, Bob Berkebile / pixelplacement): ShakePosition, the one call the
// game makes. The target is shaken by a shrinking offset (alternating sides, up to amount on each axis) each
// frame for the time given; at the end the offset is taken back, so the object is where it would be unshaken.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
	protected Vector3 amount;
	protected float time;
	protected float elapsed;
	protected Vector3 applied;
	protected int frame;

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		if (target == null)
			return;
		iTween shake = target.AddComponent<iTween>();
		shake.amount = amount;
		shake.time = time;
	}

	public virtual void Update()
	{
		transform.position = transform.position - applied;
		applied = Vector3.zero;
		elapsed += Time.deltaTime;
		if (elapsed >= time)
		{
			UnityEngine.Object.Destroy(this);
			enabled = false;
			return;
		}
		float left = 1f - elapsed / time;
		// Alternates sides each frame, where iTween picks a random offset.
		float side = (frame++ % 2 == 0) ? 1f : -1f;
		applied = amount * (left * side);
		transform.position = transform.position + applied;
	}

	public virtual void OnDisable()
	{
		transform.position = transform.position - applied;
		applied = Vector3.zero;
	}
}
