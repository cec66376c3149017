/*
 * Spins the coin in place; PickUp plays its sound and hides it for two seconds before showing it
 * again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class coin : MonoBehaviour {
	public virtual void Start() {
	}

	public virtual void Update() {
		transform.Rotate(new Vector3(0, 0, -60) * Time.deltaTime);
	}

	public virtual IEnumerator PickUp() {
		audio.Play();
		gameObject.renderer.enabled = false;
		// Only the renderer is toggled, so the coin object stays in the scene and becomes visible
		// again.
		yield return new WaitForSeconds(2);
		gameObject.renderer.enabled = true;
	}

}
