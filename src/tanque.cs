/*
 * Drives an enemy tank: each frame it works out aim velocities toward target, fires a shell at
 * random intervals, and creeps toward the player while left of x = -1. The object named
 * Tanque50frm neither fires nor moves, though it still runs the timing.
 */
using UnityEngine;

[System.Serializable]
public class tanque : MonoBehaviour {
	public float velocidad_de_la_bala = 6;
	public float speed = 10;
	public float velocidad_del_tanque = 0.02f;
	public GameObject fireballObject;
	public Transform target;
	private float timeDelay 	= 0.0f;
	public float delayAmount	= 2.0f;
	public float forceMultiplier = 1.5f;
	public AudioSource audio1;

	
	public virtual void Update () {
	
//CANNON
	
	var rNum  = transform.position.y;
	var rDen  = Physics.gravity.y;
	
	var xDistance = target.position.x - transform.position.x;
	// This scales the horizontal distance by |g / (2·height)|; for example, height 2, gravity
	// -9.81 and distance 4 give 4 × 2.45 ≈ 9.8.
	var velocityX = xDistance * Mathf.Abs(rDen / (2 * rNum));
	
	var zDistance = target.position.z - transform.position.z;
	var velocityZ = zDistance * Mathf.Abs(rDen / (2 * rNum));
	
	if (Time.time > timeDelay){
		// The next shot comes between delayAmount and four seconds later; with the default 2, that
		// is 2 to 4 seconds.
		timeDelay = Time.time + Random.Range(delayAmount,4);
	
	if (Mathf.Abs(velocityX)<=Mathf.Abs(velocityZ)){
		createFireball(velocityX);
	}else{
		createFireball(velocityZ);

	}
	}

	if (this.name!="Tanque50frm"){
	if(transform.position.x >=-1)
	{
			//no se mueve no interesa
		}
		else
		{
			// A lerp by deltaTime × 0.02 closes a small fraction of the gap each frame, so the
			// tank slows as it nears the player.
			transform.position = Vector3.Lerp(transform.position, GameObject.Find("jugador").transform.position, Time.deltaTime * velocidad_del_tanque);
		}
	}

	}

	public virtual void createFireball(float V) {
		if (this.name!="Tanque50frm"){
		audio1.Play();
		GameObject fireball = Instantiate(GameObject.Find("disparotanque"), new Vector3(gameObject.transform.position.x+1, gameObject.transform.position.y+0.5f,gameObject.transform.position.z), Quaternion.identity) as GameObject;
		fireball.transform.rotation = Quaternion.Euler(0, 90, 0);
		// Shell speed along the tank's local X is random between 3 and velocidad_de_la_bala.
		fireball.rigidbody.velocity = transform.TransformDirection(new Vector3(Random.Range(velocidad_de_la_bala,3), 0, 0));
		fireball.AddComponent(typeof(disparo_enemigo));
		
			// These calls turn off collisions between layers 0 and 8, within layer 9, and between
			// 8 and 9, for the whole scene.
			Physics.IgnoreLayerCollision (0, 8);
			Physics.IgnoreLayerCollision(9,9);
			Physics.IgnoreLayerCollision(8,9);
			
		//efectore terremoto
		iTween.ShakePosition(GameObject.Find("camara"), new Vector3(0.1f,0.1f,0.1f), 1.0f);
		}
	}
	
	

	
public virtual void Start () {
}

}
