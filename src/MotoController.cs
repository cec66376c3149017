/*
 * Drives the player's bike: it reads touch or keyboard steering, moves forward at a speed that
 * eases toward maxSpeed, and reacts to trigger collisions. Coins add score through gameManager,
 * and mover or cars objects are told to Move. Any other trigger kills the rider. The crash runs
 * once per life: it plays the fall animation and crash sound, then the deadf coroutine shows the
 * crash screen. The wheelie state sends modifier 2 to gameManager and normal riding sends 1, which
 * sets how much each coin adds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MotoController : MonoBehaviour {
	public AudioClip soundfirst;
	public AudioClip soundsecond;
	public AudioClip crashsound;
	public float speed;
	public float maxSpeed;
	/// <summary>
	/// Set by a trigger and cleared in the same Update that handles the crash, so the crash steps
	/// run only once.
	/// </summary>
	public bool dead;
	/// <summary>
	/// Once true, it stops steering and lets the audio switch off after the crash sound ends.
	/// </summary>
	public bool end;
	public GameObject gameManager;
	public GameObject loadingOB;
	public GameObject left;
	public GameObject right;
	public GameObject crashedObj;
	public GameObject counterBG;
	public GameObject counterLabel;
	public bool oncedone;
	public Camera nguiCam;
	public string direction;
	public GameObject ads;

	public MotoController() {
		maxSpeed = 50;
	}

	public virtual void Start() {
		audio.clip = soundfirst;
		audio.Play();
	}

	public virtual void OnTriggerEnter(Collider col) {
		// Objects named coin or mover, and objects tagged cars, are safe; any other trigger
		// collider marks the rider dead.
		if (col.gameObject.name != "coin" && col.gameObject.name != "mover" && col.gameObject.tag != "cars") dead = true; else if (col.gameObject.name == "coin") {
			col.gameObject.SendMessage("PickUp");
			this.gameManager.SendMessage("AddPoint");
		} else if (col.gameObject.name == "mover") col.gameObject.SendMessage("Move"); else if (col.gameObject.tag == "cars") col.gameObject.SendMessage("Move");
	}

	public virtual void Update() {
		int i = 0;
		Touch[] tchs = Input.touches;
		for (int count = tchs.Length; i < count; i++) {
			Touch tch = tchs[i];
			Ray ray = nguiCam.ScreenPointToRay(tch.position);
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(ray, out hit)) {
				// The direction is only set when the touch ray hits a collider; a touch exactly on
				// the midline keeps the previous direction.
				if (tch.position.x < Screen.width / 2) direction = "left"; else if (tch.position.x > Screen.width / 2) direction = "right";
				if (hit.collider.gameObject.name == "restart") {
					crashedObj.SetActive(false);
					loadingOB.SetActive(true);
					Application.LoadLevel("1");
				} else if (hit.collider.gameObject.name == "exit") Application.LoadLevel("menu");
			}
			// Lifting or cancelling a touch clears the steering, so the bike stops turning.
			if (tch.phase == TouchPhase.Ended || tch.phase == TouchPhase.Canceled) direction = "none";
		}
		// After the crash clip finishes the AudioSource is disabled, which keeps the looping
		// restart below from replaying soundsecond.
		if (end && !audio.isPlaying) audio.enabled = false;
		// When soundfirst ends, soundsecond is restarted every time it stops, which makes it loop.
		if (!audio.isPlaying) {
			audio.clip = soundsecond;
			audio.Play();
		}
		// The speed closes 0.5% of the gap each frame; starting from 0 with maxSpeed 50 it reaches
		// 0.25 after one frame.
		speed = Mathf.Lerp(speed, maxSpeed, 0.005f);
		// Negative local z is forward for this model.
		if (!dead) transform.Translate(new Vector3(0, 0, -speed) * Time.deltaTime); else if (dead) {
			this.gameManager.SendMessage("Dead");
			end = true;
			StartCoroutine(deadf());
			animation.Play("fall");
			maxSpeed = 0;
			speed = 0;
			// Disabling the collider stops further triggers from setting dead again after the
			// crash.
			gameObject.collider.enabled = false;
			audio.clip = crashsound;
			audio.Play();
			dead = false;
		}
		if (!end) if (Input.GetKey("a") || direction == "left") {
			transform.Translate(new Vector3(1, 0, 0) * Time.deltaTime * 5);
			if (animation.IsPlaying("TurnR") || animation.IsPlaying("wheelie")) animation.CrossFade("run", 0.2f); else animation.CrossFade("TurnL", 0.5f);
		} else if (Input.GetKey("d") || direction == "right") {
			transform.Translate(new Vector3(-1, 0, 0) * Time.deltaTime * 5);
			if (animation.IsPlaying("TurnL") || animation.IsPlaying("wheelie")) animation.CrossFade("run", 0.2f); else animation.CrossFade("TurnR", 0.5f);
		} else if (Input.GetKey("w")) {
			animation.CrossFade("wheelie", 0.5f);
			this.gameManager.SendMessage("modfunc", 2);
		} else if (!animation.IsPlaying("wheelie")) {
			this.gameManager.SendMessage("modfunc", 1);
			animation.CrossFade("run", 0.35f);
		}
		if (Input.GetKey("l")) {
			crashedObj.SetActive(false);
			loadingOB.SetActive(true);
			Application.LoadLevel("1");
		}
	}

	/// <summary>
	/// The ad message is sent 2.8 seconds after the crash, and the crash panel appears 0.2 seconds
	/// later, with the steering buttons and counter hidden.
	/// </summary>
	public virtual IEnumerator deadf() {
		yield return new WaitForSeconds(2.8f);
		ads.SendMessage("ShowInterstitialAd");
		yield return new WaitForSeconds(0.2f);
		crashedObj.SetActive(true);
		left.SetActive(false);
		right.SetActive(false);
		counterBG.SetActive(false);
		counterLabel.SetActive(false);
	}

}
