/*
 * Handles touches on the main menu by raycasting through the NGUI camera. It hides the question
 * panel on yes or no, and yes also opens a store page. Play loads scene index 1 after showing the
 * loading object, and quit exits.
 */
using UnityEngine;

[System.Serializable]
public class menuscript : MonoBehaviour {
	public GameObject loading;
	public Camera nguiCam;
	public GameObject question;

	public virtual void Start() {
	}

	public virtual void Update() {
		int i = 0;
		Touch[] tchs = Input.touches;
		for (int count = tchs.Length; i < count; i++) {
			Touch tch = tchs[i];
			Ray ray = nguiCam.ScreenPointToRay(tch.position);
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(ray, out hit)) {
				if (hit.collider.gameObject.name == "yes") {
					question.SetActive(false);
					// The question panel is hidden before the page opens.
					Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.bikegame");
				} else if (hit.collider.gameObject.name == "no") question.SetActive(false);
				// This second check is separate from the yes/no branch, so a single hit is tested
				// against all four names.
				if (hit.collider.gameObject.name == "play") {
					loading.SetActive(true);
					Application.LoadLevel(1);
				} else if (hit.collider.gameObject.name == "quit") Application.Quit();
			}
		}
		// The k key triggers the same load as the play button.
		if (Input.GetKey("k")) {
			loading.SetActive(true);
			Application.LoadLevel(1);
		}
	}

}
