/*
 * Applies TargetFps as the application's frame rate cap when the scene starts.
 */
using UnityEngine;

public class SetTargetFps : MonoBehaviour {
	public int TargetFps = 60;

	void Start () {
		Application.targetFrameRate = TargetFps;
	}
}
