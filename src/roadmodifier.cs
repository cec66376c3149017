/*
 * Moves this object 9867 units further along world z when moveForward is called; Start and Update
 * do nothing.
 */
using UnityEngine;

[System.Serializable]
public class roadmodifier : MonoBehaviour {
	public virtual void Start() {
	}

	public virtual void Update() {
	}

	public virtual void moveForward() {
		// This is the same fixed offset moverscript uses, applied to this object.
		float newZ = gameObject.transform.position.z + 9867;
		var position = gameObject.transform.position;
		position.z = newZ;
		gameObject.transform.position = position;
	}

}
