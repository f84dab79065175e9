using UnityEngine;

[System.Serializable]
public class granadas : MonoBehaviour {
	// Degrees the thrown grenade turns each frame; jugador.lanza_granada sets it on each copy.
	public float vel_rotacion;
	
	public void Update () {
		transform.Rotate(new Vector3(0,0,vel_rotacion));
	}
}
