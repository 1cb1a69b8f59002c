/*
 * Plays a short star effect at a target. hide sets colour and size from power and shows the star,
 * then follows the target while shrinking for about one second. It then parks the star at setPos.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class BM_star : UnityEngine.MonoBehaviour
{
    public UnityEngine.MeshRenderer mat;
    private UnityEngine.Vector3 setPos;
    public BM_star()
    {
        this.setPos = new UnityEngine.Vector3(0f, -5f, 0f);
    }
    public virtual System.Collections.IEnumerator hide(float power, UnityEngine.Transform target)
    {
        // power 0 gives blue and power 1 gives white. Size is power*5, so power 0.4 gives a scale
        // of 2.
        this.mat.material.color = UnityEngine.Color.Lerp(UnityEngine.Color.blue, UnityEngine.Color.white, power);
        this.transform.localScale = UnityEngine.Vector2.one * power * 5f;
        UnityEngine.Vector3 angles = this.transform.eulerAngles;
        angles.z = UnityEngine.Random.Range(-30, 30);
        this.transform.eulerAngles = angles;
        this.transform.position = target.position;
        this.gameObject.active = true;
        float time = 0f;
        while (time < 1f)
        {
            time += UnityEngine.Time.deltaTime;
            // Each frame the star covers 30% of the distance still left, so it trails a moving
            // target.
            this.transform.position = UnityEngine.Vector3.Lerp(this.transform.position, target.position, 0.3f);
            // The lerp factor is the elapsed time, so shrinking speeds up and reaches zero once
            // time passes 1.
            this.transform.localScale = UnityEngine.Vector3.Lerp(this.transform.localScale, UnityEngine.Vector3.zero, time);
            yield return typeof(UnityEngine.WaitForEndOfFrame);
        }
        this.transform.position = this.setPos;
    }
    public virtual void Main()
    {
    }
}
