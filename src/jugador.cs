/*
 * Drives the player. Each frame, Update sets the time scale from the pause flag and calls
 * update_propio. When lives reach zero, update_propio ends the game; otherwise it reads the touch
 * buttons and the keys p, w, s, d, 1 and 2. These keys move the player along z between two limits,
 * fire projectiles on a frame-counted cooldown, and spend coins on a grenade (10) or a lightning
 * strike (15). Lives, points and coins are public and other scripts change them, but labels, the
 * life bar and the purchase buttons only refresh through actualiza_gui.
 */
using UnityEngine;

[System.Serializable]
public partial class jugador : MonoBehaviour {
	public GameObject disparo;
	public float cadencia_disparo = 10;
	public float velocidad_disparo = 21500;
	public float movement;
	public GUITexture bt_mover_arriba_text;
	public GUITexture bt_mover_abajo_text;
	private GameObject granada_obg2;
	public float moviendose;
	public AudioClip disparo_sound;
	
	
	public int vidas_var = 10;
	public int puntos_var;
	public int monedas_var;
	private int hadisparado;
	public bool juego_pausado;
	
	public AudioSource audio1;
	public AudioSource audio2;
	public AudioSource rayos_sound;
	
	private float hSliderValue = 5;
	
	/// <summary>
	/// Counts frames since the last shot; it is reset on each shot and when it reaches
	/// cadencia_disparo exactly, which works because it only ever holds whole numbers.
	/// </summary>
	private float cadencia_disparo_contador;
	public int disparos = 1;
	private int disparos_actuales = 1;
	
	/// <summary>
	/// Frame-counted cooldown: a shot sets it to cadencia_disparo and update_propio subtracts one
	/// per frame, so with 10 a held d fires on frames 0, 10, 20 and so on.
	/// </summary>
	private float esperar_siguiente_disparo;
	
	GameObject GameOver_obj;
	GameObject Puntos_GameOver_obj;
	GameObject nick_lb_obj;
	GameObject barra_vida;
	GameObject ButtonMinas;
	GameObject Buttonrayos;
	GameObject monedas_txt;
	GameObject puntos_txt;
	
    // Use this for initialization
    public void Start () {
		
		animation.Play("esperando",PlayMode.StopAll);
		puntos_txt = GameObject.Find("puntos_txt");
		monedas_txt = GameObject.Find("monedas_txt");
		
		Buttonrayos = GameObject.Find("Buttonrayos");
		ButtonMinas = GameObject.Find("ButtonMinas");
		
		barra_vida = GameObject.Find("barra_vida");
		
		// Stores the achievement panel's starting height in the shared
		// principal.logros_var_global, then parks the panel 75 units lower, e.g. from y 100 to 25.
		principal.logros_var_global.y_original = GameObject.Find("Panel_Logro").transform.position.y;
		Vector3 posicion_panel = GameObject.Find("Panel_Logro").transform.position;
		posicion_panel.y = principal.logros_var_global.y_original-75;
		GameObject.Find("Panel_Logro").transform.position = posicion_panel;
		
		
		// The grenade template is a scene object found by name; lanza_granada clones it.
		granada_obg2 = GameObject.Find("granada_obg");
		
		
		PlayerPrefs.SetString("sprite_logros_activo","sprite_logro");
		
		
		// Runs last because actualiza_gui reads the label, life bar and button objects found
		// above.
		actualiza_gui();
	}
	
	public void quita_vida(){
		audio2.Play();
		// update_propio sees zero or fewer lives on its next run and loads the gameover scene.
		vidas_var--;
		actualiza_gui();
	}
	public void desplaza_arriba(){
		// Moving up lowers z by 3 units per second while z is above -1.522468; a step can end past
		// the limit, e.g. at 60 fps from -1.52 to -1.57.
		if(gameObject.transform.position.z>-1.522468f){
			float eixoZ = gameObject.transform.position.z - 3* Time.deltaTime;
   			Vector3 posicion = gameObject.transform.position;
			posicion.z = eixoZ;
   			gameObject.transform.position = posicion;	
		}
	}
	public void desplaza_abajo(){
		// Mirror of desplaza_arriba: raises z while it is below 2.080377.
		if(gameObject.transform.position.z<2.080377f){
			float eixoZ = gameObject.transform.position.z + 3* Time.deltaTime;
   			Vector3 posicion = gameObject.transform.position;
			posicion.z = eixoZ;
   			gameObject.transform.position = posicion;	
		}
	}
	public void Update() {
		
		// Update keeps running at time scale zero, so p can still unpause; once the flag is off,
		// the scale returns to 1 on the next frame.
		if(juego_pausado==true)
			Time.timeScale = 0;
		else if(Time.timeScale!=1)
			Time.timeScale = 1;
		
		update_propio();
	}
	
	public void dispara() {
		audio1.Play();
		
		GameObject disparo_obj2 = null;
		
		// With more than one shot, a second projectile spawns 0.1 further along z; both start 1
		// unit ahead in x and 0.5 up and get the same -500 push on x.
		if(disparos>1){
			disparo_obj2  = (GameObject)Instantiate(disparo, new Vector3(gameObject.transform.position.x+1,gameObject.transform.position.y+0.5f,gameObject.transform.position.z+0.1f), Quaternion.identity);
			disparo_obj2.transform.rotation = Quaternion.Euler(0,-90,0);
			disparo_obj2.rigidbody.AddForce(new Vector3(-500,0,0));	
		}
		
		
		
		GameObject disparo_obj  = (GameObject)Instantiate(disparo, new Vector3(gameObject.transform.position.x+1,gameObject.transform.position.y+0.5f,gameObject.transform.position.z), Quaternion.identity);
		
		disparo_obj.transform.rotation = Quaternion.Euler(0,-90,0);
		disparo_obj.rigidbody.AddForce(new Vector3(-500,0,0));
		// Projectiles ignore the player's collider, and each other when paired, so they do not
		// collide at spawn.
		Physics.IgnoreCollision(disparo_obj.collider,gameObject.collider,true);
		
		if(disparos>1){
			Physics.IgnoreCollision(disparo_obj2.collider,disparo_obj.collider,true);
			Physics.IgnoreCollision(disparo_obj2.collider,gameObject.collider,true);
		}
	
		// These calls change collisions between layers 0 and 8, within 9, and between 8 and 9 for
		// the whole physics scene, not just these objects.
		Physics.IgnoreLayerCollision(0,8,true);
		Physics.IgnoreLayerCollision(9,9,true);
		Physics.IgnoreLayerCollision(8,9,true);
	}
	public void lanza_granada(){
		
		
		// Input.GetKey repeats every frame, so holding 1 with 30 coins throws three grenades over
		// three frames.
		if(monedas_var>=10){
			
			monedas_var-=10;
		    
			GameObject granada_obj  = (GameObject)Instantiate(granada_obg2, new Vector3(gameObject.transform.position.x+1,gameObject.transform.position.y+0.6f,gameObject.transform.position.z), Quaternion.identity);
			// Integer Random.Range excludes its upper bound: sideways push -30 to 4, fixed 390
			// upward, spin speed 1 to 9.
			granada_obj.rigidbody.AddForce(new Vector3(Random.Range(-30,5),390,0));
			
			
			((granadas) granada_obj.GetComponent(typeof(granadas))).vel_rotacion = Random.Range(1,10);
			
			Physics.IgnoreCollision(granada_obj.collider,gameObject.collider,true);
			Physics.IgnoreLayerCollision(0,8,true);
		}
		
		actualiza_gui();
		
	}
	public void lanza_rayos(){
		if(monedas_var>=15){
			
			monedas_var-=15;
			
			GameObject.Find("EffectClient").transform.position = new Vector3(0,0,0);
			((EffectController)GameObject.Find("EffectClient").GetComponent(typeof(EffectController))).OnEffect("lightning");
			
			int i = 0;
			GameObject[] zombie_lista;
	
			zombie_lista = GameObject.FindGameObjectsWithTag("zombie");
			// Only tagged objects that have a zombie component and z below 2 get the damage
			// coroutine with 10.
			for(i = 0; i <= zombie_lista.Length - 1; i++){
				if(zombie_lista[i].GetComponent(typeof(zombie))!=null)
					if(zombie_lista[i].transform.position.z<2)
						((zombie)zombie_lista[i].GetComponent(typeof(zombie))).StartCoroutine("damage",10);
				
			}
			iTween.ShakePosition(GameObject.Find("camara"),new Vector3(0.2f,0.2f,0.2f),3);
			rayos_sound.Play();
			
			
		}
		
		actualiza_gui();
		
	}
	public void update_propio () {
		
		// At zero or fewer lives, points go to PlayerPrefs under puntos_actuales, and the rest of
		// this method is skipped.
		if(vidas_var<=0){
			PlayerPrefs.SetInt("puntos_actuales",puntos_var);
			Application.LoadLevel("gameover");
		}
		else if(vidas_var>0){
			
		
		if(esperar_siguiente_disparo>0)
			esperar_siguiente_disparo-=1;
		
		
		int count = Input.touchCount;
			
		for (int i = 0; i < count; i++)
		{
			
			var touch = Input.GetTouch(i);
			
        	// Each touch is tested against both button rectangles, so a frame with both held moves
        	// up and then down.
        	if (bt_mover_arriba_text.GetScreenRect().Contains(touch.position))
				desplaza_arriba();
			if (bt_mover_abajo_text.GetScreenRect().Contains(touch.position))
				desplaza_abajo();
      
			if (Input.GetTouch(0).phase == TouchPhase.Ended){
				hadisparado=0;
				moviendose = 0;
			}
			 
		}
		
		/*ESTO ES PARA QUE SE QUEDE QUIETO Y NO ESTÉ PASANDO TODO*/
		float eixoZ = gameObject.transform.position.z + movement;
   		Vector3 posicion = gameObject.transform.position;
		posicion.z = eixoZ;
    	if(gameObject.transform.position.z>-1.522468){
			if(gameObject.transform.position.z<2.080377){
    			gameObject.transform.position = posicion;
			}
		}
		
		cadencia_disparo_contador+=1;
		
		/*PAUSAR EL JUEGO*/
		if(Input.GetKeyDown("p")){
				
			// Toggles the flag and freezes time at once; after that, Update sets the scale from
			// the flag.
			if(juego_pausado==false){
				juego_pausado=true;
			}
			else{
				juego_pausado=false;
			}
			Time.timeScale = 0;
		}
		
		if(Input.GetKey("w")){
			desplaza_arriba();
		}
	
		/*DISPARAR*/
		if(Input.GetKey("d")){
			
			if(esperar_siguiente_disparo<=0){
				cadencia_disparo_contador=0;
				esperar_siguiente_disparo=cadencia_disparo;
				animation.Play("esperando",PlayMode.StopAll);
				dispara();
			}
		}
	
		if(Input.GetKey("s")){
			 desplaza_abajo(); 
		}
		
		if(cadencia_disparo_contador==cadencia_disparo)
			cadencia_disparo_contador=0;
		
		if(Input.GetKey("1"))
			lanza_granada();
		
		if(Input.GetKey("2"))
			lanza_rayos();
		
			
		}	
	}
	
	/// <summary>
	/// Shows points, coins and the life bar (10 lives fill it), and slides the grenade and lightning
	/// buttons in only while the coins pay for them (10 and 15).
	/// </summary>
	public void actualiza_gui(){
		((UILabel)puntos_txt.GetComponent(typeof(UILabel))).text = puntos_var.ToString();
		((UILabel)monedas_txt.GetComponent(typeof(UILabel))).text = monedas_var.ToString();
		
		Vector3 escala = barra_vida.transform.localScale;
		// vidas_var 3 gives a bar x scale of 0.3.
		escala.x = vidas_var/10f;
		barra_vida.transform.localScale = escala;
		
		((onClick_action)ButtonMinas.GetComponent(typeof(onClick_action))).ACTIVO = monedas_var>=10;
		((onClick_action)ButtonMinas.GetComponent(typeof(onClick_action))).actualiza_estados();
		((onClick_action)Buttonrayos.GetComponent(typeof(onClick_action))).ACTIVO = monedas_var>=15;
		((onClick_action)Buttonrayos.GetComponent(typeof(onClick_action))).actualiza_estados();
	}
}
