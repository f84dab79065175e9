/*
 * While rotando is true, the Y angle grows 0.1 degree each frame, so spin speed follows frame
 * rate.
 */
using UnityEngine;

[System.Serializable]
public class rotation_object : MonoBehaviour {

public float contador;
public bool rotando = false;

public virtual void Start () {
}

public virtual void Update () {
	if (rotando){
	contador += 0.1f;

	transform.rotation = Quaternion.Euler(0, contador, 0);
	}
}
}
