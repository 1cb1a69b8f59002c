/*
 * Grows a spinning renderer from zero to ten times S, then fades it out while it keeps enlarging.
 * FixedUpdate spins it at the speed that scale sets.
 */
using UnityEngine;
using System.Collections;

public class FX_shootPower : MonoBehaviour {
	public MeshRenderer MR;

	private float roteSpeed;
	
	// scale to beginning, rotating
	public IEnumerator scale (float S) {
		roteSpeed = 360 * S;
		float time = 0;
		Vector3 size = Vector3.one * S * 10;
		// Growth lasts 1/(6S) seconds, so S = 0.5 takes about 0.33 s.
		float growSpeed = S * 6;
		while (time < 1) {
			time += growSpeed * Time.deltaTime;
			transform.localScale = Vector3.Lerp (Vector3.zero, size, time);
			yield return typeof(WaitForFixedUpdate);
		}

		// Alpha drops by 2 per second, so a fully opaque color fades in about half a second.
		while (MR.material.color.a > 0) {
			time = 2 * Time.deltaTime;
			var color = MR.material.color;
			color.a = MR.material.color.a - time;
			MR.material.color = color;
			transform.localScale = transform.localScale + Vector3.one * time;
			yield return typeof(WaitForFixedUpdate);
		}
	}
	
	public void FixedUpdate () {
		var rote = transform.localEulerAngles;
		rote.z = transform.localEulerAngles.z + roteSpeed * Time.deltaTime;
		transform.localEulerAngles = rote;
	}
}
