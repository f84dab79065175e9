using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AchievementManager : MonoBehaviour {
	// The shown height of Panel_Logro, recorded by jugador before the panel is lowered 75 units.
	public float y_original;
	private Dictionary<string, float> progresos = new Dictionary<string, float>();
	
	// An achievement whose progress reaches 1 for the first time is shown once on Panel_Logro.
	public void SetProgressToAchievement(string nombre, float progreso){
		float anterior = 0;
		progresos.TryGetValue(nombre, out anterior);
		progresos[nombre] = progreso;
		if(anterior<1 && progreso>=1){
			GameObject panel = GameObject.Find("Panel_Logro");
			((logo_grid)panel.GetComponent(typeof(logo_grid))).nombre = nombre;
			((logo_grid)panel.GetComponent(typeof(logo_grid))).estado = true;
			iTween.MoveTo(panel, iTween.Hash("y", y_original, "time", 1));
			iTween.MoveTo(panel, iTween.Hash("y", y_original-75, "time", 1, "delay", 4));
		}
	}
}
