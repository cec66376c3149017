/*
 * Stretches this object and places it relative to the screen size, once in Start and again every
 * frame in Update, so it follows resolution changes.
 */
using UnityEngine;

[System.Serializable]
public class resizeRelative : MonoBehaviour {
	public float widthModifier;
	public float heightModifier;
	public float xPosition;
	public float yPosition;

	/// <summary>
	/// With all four values at 1, the object is scaled to the full screen width and height and
	/// placed at local x and y 0.
	/// </summary>
	public resizeRelative() {
		widthModifier = 1f;
		heightModifier = 1f;
		xPosition = 1f;
		yPosition = 1f;
	}

	public virtual void Start() {
		// Screen.width is an int, but dividing by a float gives a float; 800 / 4 gives a scale of
		// 200.
		float scaleX = Screen.width / widthModifier;
		var scaleForX = gameObject.transform.localScale;
		float assignedScaleX;
		scaleForX.x = assignedScaleX = scaleX;
		Vector3 assignedScaleForX;
		// Each axis is written back separately, so the y step below reads the scale that already
		// holds the new x.
		gameObject.transform.localScale = assignedScaleForX = scaleForX;
		float scaleY = Screen.height / heightModifier;
		var scaleForY = gameObject.transform.localScale;
		float assignedScaleY;
		scaleForY.y = assignedScaleY = scaleY;
		Vector3 assignedScaleForY;
		gameObject.transform.localScale = assignedScaleForY = scaleForY;
		// A value of 2 on an 800-pixel screen gives 800 - 400 = 400, which places the object
		// halfway across.
		float posX = Screen.width - Screen.width / xPosition;
		var positionForX = gameObject.transform.localPosition;
		float assignedPosX;
		positionForX.x = assignedPosX = posX;
		Vector3 assignedPositionForX;
		gameObject.transform.localPosition = assignedPositionForX = positionForX;
		// The y position works the same way with the screen height, so a value of 1 puts it at 0.
		float posY = Screen.height - Screen.height / yPosition;
		var positionForY = gameObject.transform.localPosition;
		float assignedPosY;
		positionForY.y = assignedPosY = posY;
		Vector3 assignedPositionForY;
		gameObject.transform.localPosition = assignedPositionForY = positionForY;
	}

	/// <summary>
	/// This repeats the Start calculation every frame, so any change to the modifiers or screen
	/// size takes effect straight away.
	/// </summary>
	public virtual void Update() {
		float scaleX = Screen.width / widthModifier;
		var scaleForX = gameObject.transform.localScale;
		float assignedScaleX;
		scaleForX.x = assignedScaleX = scaleX;
		Vector3 assignedScaleForX;
		gameObject.transform.localScale = assignedScaleForX = scaleForX;
		float scaleY = Screen.height / heightModifier;
		var scaleForY = gameObject.transform.localScale;
		float assignedScaleY;
		scaleForY.y = assignedScaleY = scaleY;
		Vector3 assignedScaleForY;
		gameObject.transform.localScale = assignedScaleForY = scaleForY;
		float posX = Screen.width - Screen.width / xPosition;
		var positionForX = gameObject.transform.localPosition;
		float assignedPosX;
		positionForX.x = assignedPosX = posX;
		Vector3 assignedPositionForX;
		gameObject.transform.localPosition = assignedPositionForX = positionForX;
		float posY = Screen.height - Screen.height / yPosition;
		var positionForY = gameObject.transform.localPosition;
		float assignedPosY;
		positionForY.y = assignedPosY = posY;
		Vector3 assignedPositionForY;
		gameObject.transform.localPosition = assignedPositionForY = positionForY;
	}

}
