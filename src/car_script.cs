/*
 * Moves this car along its local z axis at a constant speed each frame.
 */
using UnityEngine;

[System.Serializable]
public class car_script : MonoBehaviour {
	public float speed;

	public virtual void Start() {
		// With equal bounds the integer Random.Range returns 10.
		speed = Random.Range(10, 10);
	}

	public virtual void Update() {
		transform.Translate(new Vector3(0, 0, speed) * Time.deltaTime);
	}

}
