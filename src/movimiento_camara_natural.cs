/*
 * Animates the camera. With gran_movimiento set, Start begins an endless iTween loop:
 * retornacamara and empiezacamara each glide to a fixed point over 10 s and call the other on
 * arrival. Otherwise, Update now and then widens the field of view by up to 5 and back, relative
 * to the value read in Start.
 */
using UnityEngine;
[System.Serializable]
public class movimiento_camara_natural : MonoBehaviour {
	public float multiplicador_sin = 10;
	public float divisor_posicion = 10;
	private Vector3 Posicion_base;
	private float contador;
	private float variablesin;
	private float contador_zoom;
	private float subida = 0.01f;
	private float bajada = -0.01f;
	private float activo;
	private float field_actual;
	public bool gran_movimiento;
	private int zoomeando=0;
	
	
	// Use this for initialization
	public void Start () {
		
		Posicion_base = gameObject.transform.position;
		contador = 0;
		activo = subida;
		field_actual = ((Camera)gameObject.GetComponent(typeof(Camera))).fieldOfView;
		if(gran_movimiento)
			retornacamara();
	}
	public void empiezacamara () {
   		iTween.MoveTo(gameObject,iTween.Hash("time", 10,"x", -0.2813666f,"z", 2.231822f,"y", 1.246943f,"oncomplete","retornacamara","transition","easeInOutSine"));
	}
	public void retornacamara () {
   		iTween.MoveTo(gameObject,iTween.Hash("time", 10,"x", 0.336065f,"z", 1.138292f,"y", 0.9403422f,"oncomplete","empiezacamara","transition","easeInOutSine"));
	}
	// Update is called once per frame
	public void Update () {
		if(gran_movimiento==false){
			// Integer Random.Range gives 0–999, so values 991–999 start a zoom: 9 in 1000 frames.
			if(Random.Range(0,1000)>990)
				zoomeando=1;
			
			// At 0.01 per frame the offset passes 5 after about 500 frames, then falls back below
			// 0, where zooming stops.
			if(zoomeando==1){
				contador_zoom += activo;
				((Camera)gameObject.GetComponent(typeof(Camera))).fieldOfView = field_actual + contador_zoom;
				if(contador_zoom>5)
					activo = bajada;
				if(contador_zoom<0){
					activo = subida;
					zoomeando = 0;
				}
				
			}
			
			
			contador = contador + divisor_posicion;
			variablesin = Mathf.Sin(contador) * multiplicador_sin;
		
		
		}
	}
}
