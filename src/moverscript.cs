/*
 * Moves the target object 9867 units further along world z when it receives Move.
 */
using UnityEngine;

[System.Serializable]
public class moverscript : MonoBehaviour {
	public GameObject whichToMove;

	public virtual void Move() {
		// The position is copied, changed and reassigned, because transform.position returns a
		// copy.
		float newZ = whichToMove.transform.position.z + 9867;
		var position = whichToMove.transform.position;
		position.z = newZ;
		whichToMove.transform.position = position;
	}

}
