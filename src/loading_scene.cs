using UnityEngine;

[System.Serializable]
public class loading_scene : MonoBehaviour {
	int contador;
	
	// Update is called once per frame
	public void Update () {
		// Counts frames, not time: the level loads after 101 frames.
		contador+=1;
		if(contador>100){
			contador=0;
		Application.LoadLevel("nivel1");
	}
	}
}
