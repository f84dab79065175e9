/*
 * A life pickup: clones drift downward and are destroyed once off-screen, while the object named
 * vida_item stays put. A tap sends it flying upward, adds one life to the player, capped at ten,
 * and then refreshes the GUI.
 */
using UnityEngine;

[System.Serializable]
public class vida : MonoBehaviour {
bool usado;

public virtual void Start () {
	
}
public virtual void Update () {
	if (this.gameObject.name!="vida_item"){
	Vector3 posicion = gameObject.transform.position;
	posicion.y = gameObject.transform.position.y - (0.5f *Time.deltaTime);
	gameObject.transform.position = posicion;
	}
}


public virtual void OnMouseDown(){
// A pickup gives its life once; taps while it flies away do nothing.
if (usado) return;
usado = true;
iTween.MoveTo(gameObject, new Vector3(gameObject.transform.position.x,gameObject.transform.position.y+15,gameObject.transform.position.z), 5);
 // Below ten the life is added; at ten the tap only sends the pickup away.
 if ((GameObject.Find("jugador").GetComponent(typeof(jugador)) as jugador).vidas_var < 10){
				(GameObject.Find("jugador").GetComponent(typeof(jugador)) as jugador).vidas_var = (GameObject.Find("jugador").GetComponent(typeof(jugador)) as jugador).vidas_var+1;
				(GameObject.Find("jugador").GetComponent(typeof(jugador)) as jugador).actualiza_gui();
			}
}

public virtual void OnBecameInvisible() {
if (this.gameObject.name!="vida_item"){
		Destroy(gameObject);
	}
}
}
