using UnityEngine;
[System.Serializable]
public class moneda : MonoBehaviour {
	public int va_desapareciendo = 1;
	
	
	public moneda() {
		va_desapareciendo = 1;
		
	}
	
	public void Start () {
	
		// Only clones expire after 4 s or when off screen; the template named exactly moneda
		// persists.
		if(gameObject.name!="moneda"){
		
			Destroy(gameObject,4);
			va_desapareciendo = 1;
		}
		
		
	}
	
	public void Update () {
		
		if(va_desapareciendo==1){
			// Falls at 0.5 units per second for as long as the flag equals 1.
			float eixoY = gameObject.transform.position.y - 0.5f*Time.deltaTime;
   			Vector3 posicion = gameObject.transform.position;
			posicion.y = eixoY;
   			gameObject.transform.position = posicion;	
		}
	}
	
	public void OnBecameInvisible() {
		if(gameObject.name!="moneda"){
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// The first click adds one coin, stops the fall and flies the coin up 15 units over 5 s; clicks
	/// during the flight add nothing.
	/// </summary>
	public void OnMouseDown () {
		if(va_desapareciendo==0)
			return;
		va_desapareciendo = 0;
		audio.Play();
		iTween.MoveTo(gameObject,new Vector3(gameObject.transform.position.x,gameObject.transform.position.y+15,gameObject.transform.position.z),5);
		
		((jugador)GameObject.Find("jugador").GetComponent(typeof(jugador))).monedas_var = ((jugador)GameObject.Find("jugador").GetComponent(typeof(jugador))).monedas_var+1;
		((jugador)GameObject.Find("jugador").GetComponent(typeof(jugador))).actualiza_gui();
		
	}
}
