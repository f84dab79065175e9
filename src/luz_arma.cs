/*
 * Pulses the attached Light forever: every 0.1 s the range drops by 0.1 until it reaches zero,
 * then rises by 0.1 until it passes 0.9.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class luz_arma : MonoBehaviour {
	public bool disminuyendo = true;
	public bool aumentando;
	
	public void Start () {
		StartCoroutine("MiUpdate");
	}
	public virtual IEnumerator MiUpdate() {
		while (true) {
			if (disminuyendo) {
				((Light)GetComponent(typeof(Light))).range = ((Light)GetComponent(typeof(Light))).range - 0.1f;
				disminuyendo = ((Light)GetComponent(typeof(Light))).range > 0;
				// The rise block runs in the same pass, so the step that reaches zero already adds
				// 0.1 back.
				if (((Light)GetComponent(typeof(Light))).range <= 0) {
					disminuyendo = false;
					aumentando = true;
				}
			}
			if (aumentando) {
				((Light)GetComponent(typeof(Light))).range = ((Light)GetComponent(typeof(Light))).range + 0.1f;
				if (((Light)GetComponent(typeof(Light))).range > 0.9f) {
					disminuyendo = true;
					aumentando = false;
				}
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
}
