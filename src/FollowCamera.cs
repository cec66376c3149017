/*
 * Pulls this object toward the player's position every frame, closing a fixed fraction of the gap.
 */
using UnityEngine;

[System.Serializable]
public class FollowCamera : MonoBehaviour {
	public Transform player;
	public float smooth;

	public virtual void Update() {
		// With smooth 0.1, a 10-unit gap shrinks to 9 after one frame; the speed depends on frame
		// rate.
		gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, player.position, smooth);
	}

}
