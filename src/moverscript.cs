using UnityEngine;

[System.Serializable]
public class moverscript : MonoBehaviour {
	public GameObject whichToMove;

	public virtual void Move() {
		float newZ = whichToMove.transform.position.z + 9867;
		var position = whichToMove.transform.position;
		float assignedZ;
		position.z = assignedZ = newZ;
		Vector3 assignedPosition;
		whichToMove.transform.position = assignedPosition = position;
	}

}
