/*
 * Flashes a renderer for a moment at a random offset, angle and size, then keeps it hidden for 0.1
 * to 0.6 seconds. Update starts the coroutine every frame.
 */
using UnityEngine;
using System.Collections;

public class FX_logoFlash : MonoBehaviour {
	
	public MeshRenderer flash;
	private float lastTime;
	
	public void OnEnable () {
		flash.enabled = false;
	}
	
	public void Update () {
		StartCoroutine (flashGo ());
	}
	
	// flashing at random spots.
	public IEnumerator flashGo () {
		// This check keeps overlapping coroutines from stacking while a flash is visible.
		if (!flash.enabled) {
			if (lastTime < Time.time) {
				flash.transform.localPosition = new Vector2 (Random.Range (-0.06f, 0.06f), Random.Range (-0.028f, 0.028f));
				var angles = flash.transform.localEulerAngles;
				angles.z = Random.Range (0, 90);
				flash.transform.localEulerAngles = angles;
				flash.transform.localScale = Vector3.one * Random.Range (0.48f, 1.2f);
				flash.enabled = true;
				yield return typeof(WaitForEndOfFrame);
				flash.enabled = false;
				lastTime = Time.time + Random.Range (0.1f, 0.6f);
			}
		}
	}
}
