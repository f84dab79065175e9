using UnityEngine;

[System.Serializable]
public class escudo : MonoBehaviour {
	// A player's shot that hits the shield is stopped there, so the zombie behind it is covered.
	public void OnCollisionEnter(Collision collision) {
		if(collision.transform.tag=="disparos"){
			Destroy(collision.gameObject);
		}
	}
}
