/*
 * A tap saves nivel under the nive_atual_global preference, then switches to the loading_scene
 * scene.
 */
using UnityEngine;

[System.Serializable]
public class onrelease_carganivel : MonoBehaviour {
public int nivel;
public string nivel_a_cargar = "";


public virtual void Start () {
	}
	
	
public virtual void Update () {
	}




public virtual void OnMouseDown(){
	PlayerPrefs.SetInt("nive_atual_global",nivel);
	Application.LoadLevel("loading_scene");

}
}
