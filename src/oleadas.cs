using UnityEngine;
using System.Collections;

[System.Serializable]
public class oleadas : MonoBehaviour {
	/// <summary>
	/// Spawn points are indexed 0 to 4 by the rotating counter, so this array needs at least five
	/// entries.
	/// </summary>
	public Transform[] spawnspot;
	private GameObject zombie_tipo1;
	private GameObject zombie_tipo2;
	private GameObject zombie_tipo3;
	private GameObject zombie_tipo4;
	private GameObject zombie_tipo5;
	private GameObject zombie_tipo;
	/// <summary>
	/// Last spawn-point index used; it is advanced before each spawn, so the order runs
	/// 1,2,3,4,0,1...
	/// </summary>
	private int spawnedEnemies;
	
	private int espera_a_muerte_ultimo_zombie;
	
	private int nzombie = 1;

	//Cadencia entre que sale un zombie y otro, inicialmente es un magico 2 luego sube o baja dependiendo del nivel
	float cadencia_zombies_contador = 2;
	
	//oleada actual INDICE
	private int oleada_actual;
	
	/// <summary>
	/// One LevelData per wave, indexed by oleada_actual and rebuilt by carga_niveles.
	/// </summary>
	private UnityScript.Lang.Array niveles = new UnityScript.Lang.Array();
	
	
	//abstractos porque pueden cambiar entre niveles
	private int zombies_totales;
	
	//por alguna razon la x tenia que cambiar segun el tipo de zombie
	private float offset_incial_x;
	
	public int niveles_por_meganivel= 2;
	public int dificutad = 2;
	public virtual void  Awake (){

	}
	
	public virtual void  Start (){
		// This must run before the templates are looked up and before miUpdate starts, because it
		// builds the niveles table that every spawn reads.
		siguiente_mega_nivel();
		
		zombie_tipo1 = GameObject.Find("ZOMBIEHOMBRE1");
		zombie_tipo2 = GameObject.Find("ZOMBIEMUJER1");
		zombie_tipo3 = GameObject.Find("ZOMBIEHOMBRE1");
		zombie_tipo4 = GameObject.Find("ZOMBIEMUJER1");

		
		StartCoroutine(miUpdate());
	}
	
	public virtual void crea_zombie(GameObject zombie_tipo, int ultimo_zombie, int elemento){
	
		(GameObject.Find("lb_nivel").GetComponent(typeof(UILabel)) as UILabel).text = "Wave " +oleada_actual +" | Zombies Left: " + ((niveles[oleada_actual] as LevelData).zombies_totales  -   zombies_totales);
		
		spawnedEnemies++;
		//alternar el punto de spawn
		if (spawnedEnemies > 4){
			spawnedEnemies = 0;
		}

		//cuanto retrocede el zombie con cada impacto
		float retraso_impacto = 0.2f;
		//random vida zombie
		int iIntVida;
		
		//Random de la velocidad del Zombie
		float zeroFloatVelocidad = 0.5f;

		//generar valores aleatorios para cada zombie
		iIntVida= Random.Range( (niveles[oleada_actual] as LevelData).min_vidas_zombie,(niveles[oleada_actual] as LevelData).max_vidas_zombie);
		// The float overload of Random.Range includes both ends, so speed lies in [0.5, max].
		zeroFloatVelocidad = Random.Range(0.5f,(niveles[oleada_actual] as LevelData).maxima_velocidad_zombie);

		//la x de partida no es 0 en todos los enemigos
		offset_incial_x = 0;
		// Boss choice by wave: waves below 4 get ZOMBIEFINAL, 5 to 7 the car, 10 MOUSTRO_FINAL,
		// and any other wave the tank.
		if (ultimo_zombie == 1){
			if (oleada_actual < 4){
				zombie_tipo = GameObject.Find("ZOMBIEFINAL");
				retraso_impacto = 0.1f;
				iIntVida = 10;
				zeroFloatVelocidad = 0.7f;
			}else if (oleada_actual > 4 && oleada_actual < 8){
				offset_incial_x = -20;
				zombie_tipo = GameObject.Find("coche");
				retraso_impacto = 0;
				iIntVida = 10;
				zeroFloatVelocidad = 4;
				Vector3 posicion_danger = GameObject.Find("danger_lb").transform.position;
				posicion_danger.x = spawnspot[spawnedEnemies].transform.position.x;
				GameObject.Find("danger_lb").transform.position = posicion_danger;
				// The danger label slides to the car's lane first and leaves to x -10 after a 4 s
				// delay.
				iTween.MoveTo(GameObject.Find("danger_lb"), new Vector3(-1.27f, spawnspot[spawnedEnemies].transform.position.y, spawnspot[spawnedEnemies].transform.position.z), 3); 
				iTween.MoveTo(GameObject.Find("danger_lb"), iTween.Hash("x", -10, "time", 1, "delay", 4));	
				
			}else if (oleada_actual == 10){
				offset_incial_x = -5;
				zombie_tipo = GameObject.Find("MOUSTRO_FINAL");
				// The life value 33 marks this boss, and later steps test for it to skip setting
				// the zombie component.
				iIntVida = 33;
				retraso_impacto = 0;
				zeroFloatVelocidad = 0.2f;
			}else{
				offset_incial_x = 0;
				zombie_tipo = GameObject.Find("Tanque50frm");
				iIntVida = 30;
				retraso_impacto = 0;
				zeroFloatVelocidad = 0.2f;
			}
		}
		
		//AQUI LO CREAMOS
		Transform nuevo_zombie= Instantiate(zombie_tipo.transform,
		   new Vector3(spawnspot[spawnedEnemies].transform.position.x +offset_incial_x,spawnspot[spawnedEnemies].transform.position.y,spawnspot[spawnedEnemies].transform.position.z),
		   Quaternion.identity) as Transform;
		if (iIntVida!=33)(nuevo_zombie.GetComponent(typeof(zombie)) as zombie).impacto_retraso = retraso_impacto; //cada zombie tarda un poco mas segun su cadencia en aparecer...
		// Each axis is shifted by the collider's local center so that the collider, not the pivot,
		// sits on the spawn point.
		var posicion_zombie = nuevo_zombie.transform.position;
		posicion_zombie.z = posicion_zombie.z - (nuevo_zombie.GetComponent(typeof(BoxCollider)) as BoxCollider).center.z;
		nuevo_zombie.transform.position = posicion_zombie;
		posicion_zombie = nuevo_zombie.transform.position;
		posicion_zombie.x = posicion_zombie.x - (nuevo_zombie.GetComponent(typeof(BoxCollider)) as BoxCollider).center.x;
		nuevo_zombie.transform.position = posicion_zombie;
		
		posicion_zombie = nuevo_zombie.transform.position;
		posicion_zombie.y = posicion_zombie.y - (nuevo_zombie.GetComponent(typeof(BoxCollider)) as BoxCollider).center.y;
		nuevo_zombie.transform.position = posicion_zombie;
		
		if (iIntVida!=33){
			(nuevo_zombie.GetComponent(typeof(zombie)) as zombie).velocidad = zeroFloatVelocidad; 
			(nuevo_zombie.GetComponent(typeof(zombie)) as zombie).vida= iIntVida;
			(nuevo_zombie.GetComponent(typeof(zombie)) as zombie).ultimo_zombie = ultimo_zombie;
		}
		
		
		//diferencia entre zombies con escudo, sin nada..etc que vengan otros en el futuro
		switch (elemento){
			case 1: //zombie con escudo...
				GameObject miEscudo; //creamos la variable escudo
				
				// The shield is cloned from the scene object named "escudo" and parented to the
				// zombie, so it moves and is destroyed with it.
				miEscudo= Instantiate(GameObject.Find("escudo"),nuevo_zombie.transform.position,Quaternion.identity) as GameObject; //cargamso el recurso y lo instanciamos
				miEscudo.gameObject.AddComponent("escudo"); //le ponemso su componente
				miEscudo.tag = "zombie";//metemos un tag para las colisiones
				miEscudo.transform.parent = nuevo_zombie.transform; //hacemos al padre nuevo_zombie
				
				var posicion_escudo = miEscudo.transform.position; //ponemos el escudo un poquito mas delante y un poquito mas arriba
				posicion_escudo.x = posicion_escudo.x + 0.4f;
				miEscudo.transform.position = posicion_escudo;

				posicion_escudo = miEscudo.transform.position;
				posicion_escudo.y = posicion_escudo.y + 0.5f;
				miEscudo.transform.position = posicion_escudo;

				//el escudo va mas lento que la velocidad zombie para que no se pierda..(ira directamente con su padre
				(nuevo_zombie.GetComponent(typeof(zombie)) as zombie).velocidad = 0.3f;

				
				break;
			case 2: //zombie con bomba..
				break;
		}
		
	}
	
	//oleada_actual
	//LEVEL 
	public virtual void siguiente_nivel(){

		GameObject.Find("camara").animation.Play("camara_nivel1", PlayMode.StopAll);
		
		// The stage's first call (wave -1) skips the "next wave" banner, so the first wave of a stage
		// starts without it.
		if (oleada_actual >= 0){
		GameObject.Find("next_").animation.Play("NEXT_wave1", PlayMode.StopAll);
		GameObject.Find("wave_").animation.Play("next_WAVE2", PlayMode.StopAll);
		
		}
		foreach (AnimationState anim in animation) {
			anim.speed = 0.5f;
		}
					// Life pickups drop only after wave 5.
					if (oleada_actual > 5){
						pon_caja(GameObject.Find("vida_item"));
					}
					
					// The weapon pickup comes earlier on higher stages: on stage 2 it needs a wave
					// above 6, on stage 3 a wave above 4. It drops only while the player still has
					// disparos == 1.
					if (oleada_actual > 10- (PlayerPrefs.GetInt("nive_atual_global") *2 ) && (GameObject.Find("jugador").GetComponent(typeof(jugador)) as jugador).disparos == 1){
						pon_arma();
					}
		// The last wave rolls into a new stage. siguiente_mega_nivel resets the wave to -1 and
		// calls this method again, which opens wave 0, so niveles_por_meganivel must be at least 1
		// or the two calls keep calling each other.
		if (oleada_actual == (niveles_por_meganivel-1)){
			siguiente_mega_nivel();
		}else{
		
			// Resetting the spawn count lets miUpdate start spawning for the new wave on its next
			// tick.
			espera_a_muerte_ultimo_zombie = 0;
			//CUANDO CAMBIA DE NIVEL SIEMPRE PONE EL CONTADOR DEZOMBIES A 0
			zombies_totales = 0;
			oleada_actual++;
			iTween.MoveTo(GameObject.Find("danger_lb"), new Vector3(spawnspot[spawnedEnemies].transform.position.x - 10, spawnspot[spawnedEnemies].transform.position.y, spawnspot[spawnedEnemies].transform.position.z), 3); 
		}
				//TEMA LOGROS, poner logros en la nube ETC..con este codigo nomas..
				PlayerPrefs.SetString("sprite_logros_activo","sprite_logro");
				// Stage unlocks fire on reaching wave 8 of stage 1 or stage 2.
				if ((PlayerPrefs.GetInt("nive_atual_global") == 1 &&  (oleada_actual == 8)) ){
					
					PlayerPrefs.SetString("sprite_logros_activo","sprite_nuevo_nivel");
					PlayerPrefs.SetInt("nivel_conseguido",2);
					principal.logros_var_global.SetProgressToAchievement("Level 2 Unlooked", 1);

				}
				if ((PlayerPrefs.GetInt("nive_atual_global") == 2 &&  (oleada_actual == 8)) ){
					
					PlayerPrefs.SetInt("nivel_conseguido",3);
					PlayerPrefs.SetString("sprite_logros_activo","sprite_nuevo_nivel");
					principal.logros_var_global.SetProgressToAchievement("Level 3 Unlooked", 1);
				}
		
	}
	

	public virtual void pon_caja(GameObject regalo){
	
		// The integer Random.Range excludes its upper bound, so x is -2, -1, 0 or 1.
		Instantiate(regalo,new Vector3((Random.Range(-2,2)),5,0),Quaternion.identity);
		

			// These layer ignores are global physics settings and stay in force after this call.
			Physics.IgnoreLayerCollision (0, 8);
			Physics.IgnoreLayerCollision(9,9);
			Physics.IgnoreLayerCollision(8,9);

			
	}
	

	public virtual void pon_arma(){
		
		GameObject arma =Instantiate(GameObject.Find("ARMA_GET"),new Vector3((Random.Range(-2,2)),1,0),Quaternion.identity) as GameObject;
		arma.transform.Rotate(Vector3.up * 90);
			Physics.IgnoreLayerCollision (0, 8);
			Physics.IgnoreLayerCollision(9,9);
			Physics.IgnoreLayerCollision(8,9);
	}
	
	
	//aqui CARGAMOS el valor de los ninveles, este juego era muy jodido y a veces para que un nivel se pusiera asi ipsofacto algo hay que cambiar en todos los niveles
	//quizas en el futuro, en el formato se qediqueria un 5% del dataset a cargar la logica de los niveles y como evoluciona pero por ahora no voy a perder mas tiempo en esto
	//y paso de hardcodear esto no aprox scripts sol a ver un nivel si otro no.
	public virtual void carga_niveles(){
		
		// Difficulty is taken from the stored stage, so its increment in siguiente_mega_nivel is
		// overwritten here.
		dificutad = PlayerPrefs.GetInt("nive_atual_global");
		int i = 0;
		for (i = 0; i < niveles_por_meganivel; i++){
			LevelData bufferMe = new LevelData();
			
			//estos niveles se cargan por aqui...
			//num zombies a sacar cuanto mas tardes en completar un zombie mas zombies salen en cada nivel
			bufferMe.zombies_totales =  ((i * 2)+ 4) * (dificutad*2); //a partir del seguno meganivel, sacaremso mas zombies
			
			if (bufferMe.zombies_totales > 40){
				bufferMe.zombies_totales = 40;
			}
			
			//Cuanto mas hay en cada nivel sacamos mas rapido
			bufferMe.cadencia_zombies = 3 -(i * 0.1f +1);
			
			//Maxima velocidad del zombie
			bufferMe.maxima_velocidad_zombie = (i * 0.3f) + 1 + (dificutad/3);
			
			if (i > 6){
				bufferMe.maxima_velocidad_zombie = 2;
			}
			
			//minimo de vidas de un zombie
			bufferMe.min_vidas_zombie = i/4 + 1 + (dificutad-1);
			
			//maximo de vidas de un zombie
			bufferMe.max_vidas_zombie = (int)(i/1.5f + 1 + (dificutad-1));
			
			//elemento extra
			if (i > ((niveles_por_meganivel)/10)){
				bufferMe.permite_escudos = 1;
			}
			niveles[i] = bufferMe;
		}
	}
		
	public virtual void siguiente_mega_nivel(){
		
		//reset back to the first oleada (siguiente_nivel steps it to 0)
		oleada_actual=-1;

		//guardamos el nivel en la pref
		PlayerPrefs.SetInt("nive_atual_global",PlayerPrefs.GetInt("nive_atual_global")+1);
		
		dificutad ++;
		var nive_atu = PlayerPrefs.GetInt("nive_atual_global");
		//TEMPORALIZAMSO LA POSI DE LAS BANDERAS
		if (nive_atu == 1){
			var posicion_bandera = GameObject.Find("nivel1").transform.position;
			posicion_bandera.y = -0.12f;
			GameObject.Find("nivel1").transform.position = posicion_bandera;
			posicion_bandera = GameObject.Find("nivel2").transform.position;
			posicion_bandera.y = 100000;
			GameObject.Find("nivel2").transform.position = posicion_bandera;
			posicion_bandera = GameObject.Find("nivel3").transform.position;
			posicion_bandera.y = 100000;
			GameObject.Find("nivel3").transform.position = posicion_bandera;
			
		}else if (nive_atu == 2){
			var posicion_bandera = GameObject.Find("nivel1").transform.position;
			posicion_bandera.y = 100000;
			GameObject.Find("nivel1").transform.position = posicion_bandera;
			posicion_bandera = GameObject.Find("nivel2").transform.position;
			posicion_bandera.y = 0;
			GameObject.Find("nivel2").transform.position = posicion_bandera;
			posicion_bandera = GameObject.Find("nivel3").transform.position;
			posicion_bandera.y = 100000;
			GameObject.Find("nivel3").transform.position = posicion_bandera;
			
		}else if (nive_atu == 3){
			var posicion_bandera = GameObject.Find("nivel1").transform.position;
			posicion_bandera.y = 100000;
			GameObject.Find("nivel1").transform.position = posicion_bandera;
			posicion_bandera = GameObject.Find("nivel2").transform.position;
			posicion_bandera.y = 100000;
			GameObject.Find("nivel2").transform.position = posicion_bandera;
			posicion_bandera = GameObject.Find("nivel3").transform.position;
			posicion_bandera.y = -0.12f;
			GameObject.Find("nivel3").transform.position = posicion_bandera;
			
		}
		
		
		carga_niveles();
		siguiente_nivel();
		
		
	}

public virtual IEnumerator miUpdate()
{
    while(true)
    {
    	// Random.Range(1,5) returns 1 to 4.
    	nzombie = Random.Range(1,5);
    	switch (nzombie){
    		case 1:
    		zombie_tipo = zombie_tipo1;
    		break;
    		case 2:
    		zombie_tipo = zombie_tipo2;
    		break;
    		case 3:
    		zombie_tipo = zombie_tipo3;
    		break;
    		case 4:
    		zombie_tipo = zombie_tipo4;
    		break;
    		case 5:
    		zombie_tipo = zombie_tipo5;
    		break;
    	}
		
			//se condiciona cuantos tiene que salir y si estan vivos
			if ( zombies_totales < (niveles[oleada_actual] as LevelData).zombies_totales && espera_a_muerte_ultimo_zombie == 0){
				zombies_totales ++; //CONTADOR DE TOTALES PARA SUBIR
			
					// The boss spawns when the count reaches total-2, and a regular zombie still
					// spawns on the same tick.
					if (zombies_totales == (niveles[oleada_actual] as LevelData).zombies_totales-2){
						espera_a_muerte_ultimo_zombie=0;
						crea_zombie(zombie_tipo,1,0);
						
					}
				
					if ((niveles[oleada_actual] as LevelData).permite_escudos == 1){ //Solo en niveles sup sale uno escudo por ahora
						// Values 91 to 99 out of 0 to 99 pass, about a 9% chance of a shield.
						if (Random.Range(0,100) > 90){//v ariacion de la cadencia zombie random entre 10 zombies sale 1 nomas con escudo
							crea_zombie(zombie_tipo,0,1);
						}else{
							crea_zombie(zombie_tipo,0,0);
						}
				
					}else{
						crea_zombie(zombie_tipo,0,0); //zombie normal...(como los antiguos)
					}
			}
		//cadencia zombies
		yield return new WaitForSeconds((niveles[oleada_actual] as LevelData).cadencia_zombies);
    }
}
}
