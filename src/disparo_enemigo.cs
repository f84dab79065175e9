using UnityEngine;

[System.Serializable]
public class disparo_enemigo : MonoBehaviour {
	// A tank shot that hits the player takes a life and is gone.
	public void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.name=="jugador"){
			((jugador)collision.gameObject.GetComponent(typeof(jugador))).quita_vida();
			Destroy(gameObject);
		}
	}
}
