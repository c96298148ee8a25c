/*
 * Applies a static speed to Time.timeScale every frame. Spd is an inspector-editable copy that
 * overrides speed on each Update.
 */
using UnityEngine;

public class GameSpeed: MonoBehaviour {

	[Range(0, 3)]
	public static float speed = 1f;
	public float Spd;

	public void SetSpeed(float s) {
		Spd = s;
		speed = s;
		Time.timeScale = speed;
	}

	void Start() {
		Spd = speed;
        SetSpeed(speed);
	}
	void Update() {
		SetSpeed(Spd);
	}
}
