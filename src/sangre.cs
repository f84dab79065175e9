/*
 * Clones destroy themselves after three seconds; objects named exactly sangre or polvo_shoot stay.
 */
using UnityEngine;

[System.Serializable]
public class sangre : MonoBehaviour {
public virtual void Start () {
if (this.name!="sangre" && this.name!="polvo_shoot"){
	Destroy(gameObject,3);
	}
}

public virtual void Update () {

}
}
