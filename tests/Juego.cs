// Plays the example's scenes through the stand-in's host class, as the start does.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Juego {
	static Juego() { Escenas.Registra(); }

	// nivel1 as a stage button leaves it: the stored stage is one less than the stage played.
	public static jugador Nivel1(int boton = 0) {
		EngineHost.LoadFirst("nivel1");
		PlayerPrefs.SetInt("nive_atual_global", boton);
		EngineHost.Frame();
		return Parte<jugador>("jugador");
	}

	public static T Parte<T>(string nombre) where T : Component { return Escenas.Parte<T>(GameObject.Find(nombre)); }
	public static string Texto(string nombre) { return Parte<UILabel>(nombre).text; }
	public static GameObject[] Todos(string nombre) { return EngineHost.Objects.Where(o => o.name == nombre).ToArray(); }

	public static void Frames(int n) {
		for (int i = 0; i < n; i++) EngineHost.Frame();
	}

	public static void Tecla(string tecla, int frames) {
		EngineHost.Key(tecla, true);
		Frames(frames);
		EngineHost.Key(tecla, false);
	}

	// A zombie copied from its scene template, as oleadas copies it, started by one frame.
	public static zombie Zombi(float x, float z, string plantilla = "ZOMBIEHOMBRE1") {
		var go = (GameObject)Object.Instantiate(GameObject.Find(plantilla), new Vector3(x, 0, z), Quaternion.identity);
		EngineHost.Frame();
		return Escenas.Parte<zombie>(go);
	}
}
