/*
 * Drives one enemy that walks along +x each frame and takes hits from objects tagged "disparos". A
 * hit starts damage, which lowers vida and flashes a red texture. Update then sees vida at or
 * below zero and runs the death sequence once, guarded by muerto: it awards a point and spawns
 * coins. If the enemy passes x = 6 while alive, the player loses a life instead. When
 * ultimo_zombie is 1, either ending can advance the wave through oleadas.
 */
using System;
using Boo.Lang;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class zombie : MonoBehaviour {
	public float velocidad;
	public int vida;
	public int ultimo_zombie;
	public float impacto_retraso;
	private GameObject sangre;
	private int muerto;
	private Texture2D textura_original;
	public bool escoche;
	public bool es_subzombie;
	public SkinnedMeshRenderer textura_cambiante;
	public bool esta_estatico;

	/// <summary>
	/// Defaults: 0.28 units per second, two hits to kill, and 0.2 units of knockback per hit.
	/// </summary>
	public zombie() {
		velocidad = 0.28f;
		vida = 2;
		impacto_retraso = 0.2f;
	}

	public void Start() {

		if (textura_cambiante != null) {
			// Keeps the starting texture so damage can restore it after the red flash.
			// Random.Range with ints excludes 100, so values 51 to 99 (49 of 100) pick the first
			// texture of each pair.
			textura_original = (Texture2D) textura_cambiante.renderer.material.mainTexture;

			if (gameObject.name == "ZOMBIEHOMBRE1(Clone)") {
				if (UnityEngine.Random.Range(0, 100) > 50) {
					textura_original = (Texture2D) Resources.Load("zombiehombre1", typeof(Texture2D));
				}
				else {
					textura_original = (Texture2D) Resources.Load("zombiehombre2", typeof(Texture2D));
				}
			}

			if (gameObject.name == "ZOMBIEMUJER1(Clone)") {
				if (UnityEngine.Random.Range(0, 100) > 50) {
					textura_original = (Texture2D) Resources.Load("zombiemujer1", typeof(Texture2D));
				}
				else {
					textura_original = (Texture2D) Resources.Load("zombiemujer2", typeof(Texture2D));
				}
			}

			textura_cambiante.renderer.material.mainTexture = textura_original;
		}
		muerto = 0;
		sangre = GameObject.Find("sangre");

		// Animation speed scales with walking speed: 0.28 gives 0.56.
		foreach (AnimationState estado in animation) {
			estado.speed = velocidad * 2;
		}
	}

	public void Update() {
		// Time.deltaTime makes velocidad a distance per second rather than per frame.
		if (muerto == 0 && !esta_estatico) { transform.position = new Vector3(transform.position.x + velocidad * Time.deltaTime, transform.position.y, transform.position.z); }
		// Setting muerto to 1 stops movement, further hits and a repeat of this block. Removing
		// the collider stops new collisions while the body sinks for three seconds before it is
		// destroyed.
		if (vida <= 0 && muerto == 0) {
			if (animation != null && animation["idle0"]) { animation.Play("idle0", PlayMode.StopAll); }
			muerto = 1;
			Destroy(gameObject.GetComponent(typeof(BoxCollider)));
			Destroy(gameObject, 3);
			// A subzombie that is also the last one takes the second branch, so it does not
			// advance the wave.
			if (ultimo_zombie == 1 && !es_subzombie) {
				
				( (oleadas) GameObject.Find("jugador").GetComponent(typeof(oleadas)) ).siguiente_nivel();
				GameObject.Find("EffectClient").transform.position = gameObject.transform.position;
				( (EffectController) GameObject.Find("EffectClient").GetComponent(typeof(EffectController)) ).OnEffect("cyclone");
				iTween.MoveTo(gameObject, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 3, gameObject.transform.position.z), 20);
			}
			else if (es_subzombie) {
				
				GameObject.Find("EffectClient").transform.position = gameObject.transform.position;
				( (EffectController) GameObject.Find("EffectClient").GetComponent(typeof(EffectController)) ).OnEffect("cyclone");
				animation.Stop();
				iTween.MoveTo(gameObject, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 6, gameObject.transform.position.z), 20);
			}
			else {
				iTween.MoveTo(gameObject, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 0.3f, gameObject.transform.position.z), 20);
			}
			( (jugador) GameObject.Find("jugador").GetComponent(typeof(jugador)) ).puntos_var = ( (jugador) GameObject.Find("jugador").GetComponent(typeof(jugador)) ).puntos_var + 1;
			( (jugador) GameObject.Find("jugador").GetComponent(typeof(jugador)) ).actualiza_gui();

			foreach (AnimationState estado in animation) {
				estado.speed = 0.8f;
			}

			// Enemies with velocidad up to 3 drop one coin and faster ones drop three.
			if (velocidad <= 3) { crea_moneda(1); } else { crea_moneda(3); }
		}
		//me ha dado, le quito vida y desaparezco
		if (gameObject.transform.position.x > 6 && muerto == 0) {
			muerto = 1;
			( (jugador) GameObject.Find("jugador").GetComponent(typeof(jugador)) ).quita_vida();
			Destroy(gameObject);
			// Unlike the death path, this path advances the wave without checking es_subzombie.
			if (ultimo_zombie == 1) {
				( (oleadas) GameObject.Find("jugador").GetComponent(typeof(oleadas)) ).siguiente_nivel();
			}
		}
	}

	public void OnCollisionEnter(Collision collision) {
		if (muerto == 0 && collision.transform.tag == "disparos") 
		{
			StartCoroutine(damage(1));
			// Knocks the enemy back along -x. The blood copy appears at the projectile's position
			// and is removed after 0.2 seconds.
			transform.position = new Vector3(transform.position.x - impacto_retraso, transform.position.y, transform.position.z);
			GameObject sangreobj;
			sangreobj = (GameObject) Instantiate(sangre, collision.transform.position, Quaternion.identity);
			Destroy(sangreobj, 0.2f);
		}
	}

	public virtual void crea_moneda(int num_monedas) {
		int k;
		float randx = 0;
		for (k = 1; k <= num_monedas; k++) {
			GameObject moneda;
			// The first coin sits at the collider's x/z centre offset, one unit up. Each later
			// coin adds the same random 0.2 to 0.8 to both x and z. The collider removed in Update
			// is still readable here, because Destroy takes effect only after the frame.
			moneda = (GameObject) Instantiate(GameObject.Find("moneda"), gameObject.transform.position, Quaternion.identity);
			randx = 0;
			if (k > 1) {
				randx = UnityEngine.Random.Range(.2f, .8f);
			}
			Vector3 monedapos = moneda.transform.position;
			monedapos.x = moneda.transform.position.x + ( ( (BoxCollider) gameObject.GetComponent(typeof(BoxCollider)) ).center.x + randx );
			moneda.transform.position = monedapos;
			monedapos = moneda.transform.position;
			monedapos.z = moneda.transform.position.z + ( ( (BoxCollider) gameObject.GetComponent(typeof(BoxCollider)) ).center.z + randx );
			moneda.transform.position = monedapos;
			monedapos = moneda.transform.position;
			monedapos.y = moneda.transform.position.y + 1;
			moneda.transform.position = monedapos;
		}
	}
	public virtual IEnumerator damage(int cuanto) {
		// vida drops at once, and the next Update handles death. Without textura_cambiante, no
		// flash happens.
		vida -= cuanto;
		Texture2D textura_damage = null;
		textura_damage = (Texture2D) Resources.Load("rojo", typeof(Texture2D));
		if (textura_cambiante != null) {
			textura_cambiante.renderer.material.mainTexture = textura_damage;
			yield return new WaitForSeconds(0.2f);
			textura_cambiante.renderer.material.mainTexture = textura_original;
		}
	}
	 
}
