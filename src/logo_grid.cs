/*
 * Each frame, copies nombre and the estado flag, as text, into the child labels nombre_logro and
 * realizado_logro.
 */
using UnityEngine;
[System.Serializable]
public class logo_grid : MonoBehaviour {
	
	public string nombre;
	public bool estado;
	
	public void Start () {
	}
	
	
	
	public void Update () {
		
		((UILabel)transform.Find("nombre_logro").gameObject.GetComponent(typeof(UILabel))).text = nombre;
		((UILabel)transform.Find("realizado_logro").gameObject.GetComponent(typeof(UILabel))).text = estado.ToString();
	}
}
