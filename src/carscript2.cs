/*
 * Drives a car forward; when no camera sees it any more, it spawns a random replacement 40 units
 * further along z and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class carscript2 : MonoBehaviour {
	public float speed;
	public GameObject[] cars;
	public Vector3 rot;

	public virtual void Start() {
		speed = Random.Range(10, 10);
	}

	public virtual void Update() {
		transform.Translate(new Vector3(0, 0, speed) * Time.deltaTime);
	}

	public virtual void OnBecameInvisible() {
		rot = transform.rotation.eulerAngles;
		rot = new Vector3(-90, rot.y, rot.z);
		// The integer Random.Range excludes its maximum, so the index is 0–3 and cars needs at
		// least four entries.
		Instantiate(cars[Random.Range(0, 4)], transform.position + new Vector3(0, 0, 40), Quaternion.Euler(rot));
		Destroy(gameObject);
	}

}
