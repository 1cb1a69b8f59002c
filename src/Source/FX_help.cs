/*
 * Shows a repeating two-step help hint: a mesh with a caption plays one animation clip, hides,
 * then plays the other clip. Start switches the whole object off. OnEnable schedules the first
 * showing and mirrors the mesh and caption by screen side. Update keeps it facing the target,
 * alternates shown and hidden phases, and turns itself off when the game is over or paused.
 */
using UnityEngine;

public class FX_help : MonoBehaviour {
	public GameObject mesh;
	public TextMesh info;
	public Transform target;

	private float startTime;
	private float waitHelpTime = 2;
	private string clipName;
	
	public void Start () {
		this.gameObject.SetActiveRecursively (false);
	}
	
	public void OnEnable () {
		startTime = Time.time + waitHelpTime;

		// set mirror animation
		var localScale = transform.localScale;
		// Objects left of the origin are flipped, so x = -3 gives an x-scale of -1.
		localScale.x = (transform.position.x >= 0) ? 1 : -1;
		transform.localScale = localScale;
		// set mirror text
		int mirror = (transform.localScale.x > 0) ? -1 : 1;

		// The caption gets the opposite sign, so the parent and caption x-scales multiply to -1 on
		// either side.
		var scale = info.transform.localScale;
		scale.x = mirror;
		info.transform.localScale = scale;
	}

	public void Update () {
		transform.LookAt (target);

		if (!data.Game.over && !data.Game.pause) {
			if (!mesh.active) {
				if (startTime < Time.time) {
					mesh.active = info.gameObject.active = true;

					// clipName starts null, so the first showing plays "up".
					clipName = (clipName == "up") ? "down" : "up";
					info.text = (clipName == "up") ? "1. Drop spike" : "2. Smashing";
					animation.Play (clipName);
					// Each clip stays visible for twice its length.
					startTime = Time.time + 2 * animation[clipName].length;
				}
			} else if (startTime < Time.time) {
				mesh.active = info.gameObject.active = false;
				animation.Stop ();
				startTime = Time.time + waitHelpTime;
			}
		} else {
			if (this.gameObject.active)
				this.gameObject.SetActiveRecursively (false);
		}
	}
}
