using UnityEngine;
/// <summary>
/// A name paired with its menu Transform; serializable so both can be set in the Inspector.
/// </summary>
[System.Serializable]
public class menu {
	public string name;
	//menu to transfrom
	public Transform transform;
}
