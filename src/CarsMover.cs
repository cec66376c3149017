/*
 * Shifts the target object along the world z axis by the integer moveNum each time Move is called,
 * for example by a collider message.
 */
using UnityEngine;

[System.Serializable]
public class CarsMover : MonoBehaviour {
	public int moveNum;
	public GameObject whichToMove;

	public virtual void Move() {
		// Only z changes; x and y are copied back unchanged, because transform.position returns a
		// copy that must be reassigned.
		float newZ = whichToMove.transform.position.z + moveNum;
		var position = whichToMove.transform.position;
		position.z = newZ;
		whichToMove.transform.position = position;
	}

}
