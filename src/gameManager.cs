/*
 * Keeps the distance score in metres, updates the UI labels and stores the best score in
 * PlayerPrefs; the bike sends it AddPoint, Dead and modfunc.
 */
using UnityEngine;

[System.Serializable]
public class gameManager : MonoBehaviour {
	public int points;
	public float timer;
	public bool dead;
	public UILabel myLabel;
	public UILabel newscore;
	public UILabel bestscore;
	public int modifier;
	public GameObject loadingOB;
	public int highscore;

	public virtual void Start() {
	}

	public virtual void Update() {
		// The label shows the value read here, so a new best appears one frame after it is saved.
		highscore = PlayerPrefs.GetInt("bestscore");
		if (points > highscore) PlayerPrefs.SetInt("bestscore", points);
		newscore.text = points + " m";
		bestscore.text = highscore + " m";
		myLabel.text = points + " m";
		if (!dead) {
			// Timer grows by one per three seconds, and points add the whole timer each frame, so
			// scoring speeds up over time.
			timer += Time.deltaTime / 3;
			// The cast truncates, so points stay unchanged until timer reaches 1, after about
			// three seconds.
			points = (int) (points + timer);
		}
	}

	public virtual void AddPoint() {
		// With modifier 2 a coin adds 30; before modfunc is first received, modifier is 0 and a
		// coin adds nothing.
		points += 15 * modifier;
	}

	public virtual void Dead() {
		dead = true;
	}

	public virtual void modfunc(int value) {
		modifier = value;
	}

}
