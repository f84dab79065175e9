/*
 * Touch buttons whose public flags pick their role; here only the up and down flags act, moving
 * the player once on press and again every frame while held. ACTIVO gates every action, and Start
 * records the shown and hidden positions before actualiza_estados slides the mine and ray buttons
 * between them.
 */
using UnityEngine;

[System.Serializable]
public class onClick_action : MonoBehaviour {
public int nivel;
public string nivel_a_cargar = "";
public bool boton_pausa=false;
public bool boton_disparo = false;
public bool boton_arriba = false;
public bool boton_abajo = false;
public bool boton_resumen = false;
public bool boton_envia_scores = false;
public bool boton_minas = false;
public bool boton_reset_data = false;
public bool boton_pasa_nivel = false;
public bool boton_rayos = false;
public bool boton_instrucciones = false;
public bool sin_zombies = false;
public bool boton_logros = false;
public bool boton_salir_jugando = false;

/// <summary>
/// When false, presses, releases and held movement are ignored, and actualiza_estados hides the
/// mine and ray buttons.
/// </summary>
public bool ACTIVO = true; //pausa total de los botones

private Vector3 posicion_activa; //info pa mostrar w hide los botones.
private Vector3 posicion_inactiva;

private bool moviendose=false;

public virtual void Start () {
posicion_activa = gameObject.transform.position;
posicion_inactiva = gameObject.transform.position;
// The hidden spot is two units below the starting position.
posicion_inactiva.y = posicion_inactiva.y - 2;

actualiza_estados();

	}
	
	
public virtual void Update () {
	
	if (ACTIVO == true){
		// moviendose is true only between this button's press and release, which gives continuous
		// movement while held.
		if (boton_arriba && moviendose==true){
			(GameObject.Find("jugador").GetComponent(typeof(jugador)) as jugador).desplaza_arriba();
			}

		if (boton_abajo  && moviendose==true){
			(GameObject.Find("jugador").GetComponent(typeof(jugador)) as jugador).desplaza_abajo();
			}
	}
	

}

public virtual void actualiza_estados(){
	if (this.name=="ButtonMinas" || this.name=="Buttonrayos"){
			if (ACTIVO == true){
				// This check skips starting a two-second slide when the button is already at its
				// target.
				if (gameObject.transform.position != posicion_activa){
				iTween.MoveTo(gameObject, posicion_activa, 2);
				}
			}else{
			
				if (gameObject.transform.position != posicion_inactiva){
				iTween.MoveTo(gameObject, posicion_inactiva, 2);
				}
			}
	}
}
	
	
	
public virtual void OnMouseDown(){
	
	if (ACTIVO==true){
		if (boton_arriba == true){
			moviendose = true;
			(GameObject.Find("jugador").GetComponent(typeof(jugador)) as jugador).desplaza_arriba();
		}
		if (boton_abajo == true){
			moviendose = true;
			(GameObject.Find("jugador").GetComponent(typeof(jugador)) as jugador).desplaza_abajo();
		}
	}
	
	
}

public virtual void OnMouseUp(){
	if (ACTIVO==true){
		if (boton_abajo||boton_arriba){
		moviendose = false;
		}
	}
}
}
