// The host's scenes, built in code (no engine scene files are written): the objects, names, tags, layers
// and inspector values that the game's scripts look up. Templates that the scripts copy stand far off the lane.
using System;
using System.Linq;
using UnityEngine;

public static class Escenas {
	/// <summary>
	/// Each scene's build action runs when EngineHost loads that name, after the previous scene's
	/// objects are cleared; a name with no registered action loads an empty scene.
	/// </summary>
	public static void Registra() {
		EngineHost.RegisterScene("menu", Menu);
		EngineHost.RegisterScene("loading_scene", () => Crea("loading", 0, 0, 0, typeof(loading_scene)));
		EngineHost.RegisterScene("nivel1", Nivel1);
		// The score text is read from PlayerPrefs when the scene is built, so it shows
		// puntos_actuales as it was at that moment, or 0 if it was never set.
		EngineHost.RegisterScene("gameover", () =>
			Parte<GUIText>(Crea("puntos_gameover", 0, 0, 0, typeof(GUIText))).text = "Score: " + PlayerPrefs.GetInt("puntos_actuales"));
	}

	/// <summary>
	/// Returns the first live component of that type, or null when there is none; Program's state
	/// listing relies on that null to skip objects without a label or text.
	/// </summary>
	public static T Parte<T>(GameObject go) where T : Component {
		return (T)go.GetComponent(typeof(T));
	}

	/// <summary>
	/// AddComponent runs each part's Awake at once, before the caller sets its fields; Start waits
	/// for the next frame, by which time the scene builder has filled them in.
	/// </summary>
	static GameObject Crea(string nombre, float x, float y, float z, params Type[] partes) {
		var go = new GameObject(nombre);
		go.transform.position = new Vector3(x, y, z);
		foreach (var parte in partes) go.AddComponent(parte);
		return go;
	}

	/// <summary>
	/// Only clips registered here can be played, because Animation.Play returns false for any other
	/// name; the object needs an Animation already, or Parte returns null and this throws.
	/// </summary>
	static GameObject Anima(GameObject go, params string[] clips) {
		foreach (var clip in clips) Parte<Animation>(go).states[clip] = new AnimationState();
		return go;
	}

	/// <summary>
	/// The box's world centre is the object's position plus (0, y, 0); for a zombie at y 0,
	/// Caja(go, 0.5f, 0.5f, 1, 0.8f) spans y 0 to 1.
	/// </summary>
	static BoxCollider Caja(GameObject go, float y, float ancho, float alto, float fondo) {
		var caja = Parte<BoxCollider>(go);
		caja.center = new Vector3(0, y, 0);
		caja.size = new Vector3(ancho, alto, fondo);
		return caja;
	}

	static void Menu() {
		// For i = 1 this makes boton_nivel2 at x 1 with nivel 1, so the number in a button's name
		// is one more than its nivel.
		for (int i = 0; i < 3; i++)
			Parte<onrelease_carganivel>(Crea("boton_nivel" + (i + 1), i, 0, 0, typeof(onrelease_carganivel))).nivel = i;
		Crea("selecion_niveles", 0, 0, 0, typeof(selecion_niveles));
		Crea("texto_php", 0, 0, 0, typeof(GUIText), typeof(php_text));
		Parte<movimiento_camara_natural>(Crea("camara", 0, 1, 1.5f, typeof(Camera), typeof(movimiento_camara_natural))).gran_movimiento = true;
	}

	static GameObject Zombi(string nombre, float z) {
		// Templates sit one unit apart in z, from 50 to 63, with depths of at most 1: for two
		// neighbours 1 * 2 = 2 is not below the sum of their depths, so the sweep's z test rejects
		// the pair.
		var go = Anima(Crea(nombre, -1000, 0, z, typeof(zombie), typeof(BoxCollider), typeof(Animation), typeof(SkinnedMeshRenderer)), "idle0");
		go.tag = "zombie";
		Caja(go, 0.5f, 0.5f, 1, 0.8f);
		Parte<zombie>(go).textura_cambiante = Parte<SkinnedMeshRenderer>(go);
		// The texture is named after the template, and a clone's renderer keeps the same
		// mainTexture, so every copy of one template shows that name.
		Parte<SkinnedMeshRenderer>(go).material.mainTexture = new Texture2D { name = nombre };
		return go;
	}

	static void Nivel1() {
		Crea("principal", 0, 0, 0, typeof(principal));
		Crea("puntos_txt", 0, 0, 0, typeof(UILabel));
		Crea("monedas_txt", 0, 0, 0, typeof(UILabel));
		Crea("lb_nivel", 0, 0, 0, typeof(UILabel));
		Crea("barra_vida", 0, 0, 0);
		Parte<onClick_action>(Crea("ButtonMinas", 3, 0, 0, typeof(onClick_action))).boton_minas = true;
		Parte<onClick_action>(Crea("Buttonrayos", 4, 0, 0, typeof(onClick_action))).boton_rayos = true;
		Parte<onClick_action>(Crea("boton_arriba", 0, 1, 0, typeof(onClick_action))).boton_arriba = true;
		Parte<onClick_action>(Crea("boton_abajo", 0, -1, 0, typeof(onClick_action))).boton_abajo = true;
		// Touch areas on a 480-point-high screen: the upper half moves the player up, the lower half down.
		var arriba = Parte<GUITexture>(Crea("bt_mover_arriba", 0, 0, 0, typeof(GUITexture)));
		// Rect.Contains keeps x in [0, 100) and y in [240, 480): a touch at (50, 300) hits this
		// area, one at (50, 100) the lower one, and one at x 100 neither.
		arriba.screenRect = new Rect(0, 240, 100, 240);
		var abajo = Parte<GUITexture>(Crea("bt_mover_abajo", 0, 0, 0, typeof(GUITexture)));
		abajo.screenRect = new Rect(0, 0, 100, 240);
		Crea("danger_lb", -10, 0, 0);
		Anima(Crea("next_", 0, 0, 0, typeof(Animation)), "NEXT_wave1");
		Anima(Crea("wave_", 0, 0, 0, typeof(Animation)), "next_WAVE2");
		for (int i = 1; i <= 3; i++) Crea("nivel" + i, 0, 100000, 0);
		var panel = Crea("Panel_Logro", 0, 0, 0, typeof(logo_grid));
		// Setting the parent keeps the world position, so realizado_logro stays at y -1 and moves
		// along whenever Panel_Logro is moved.
		Crea("nombre_logro", 0, 0, 0, typeof(UILabel)).transform.parent = panel.transform;
		Crea("realizado_logro", 0, -1, 0, typeof(UILabel)).transform.parent = panel.transform;
		Crea("Panel_Logro2", 0, 0, 0, typeof(AchievementManager));
		Anima(Crea("camara", 0, 1, 0, typeof(Camera), typeof(Animation), typeof(movimiento_camara_natural)), "camara_nivel1");
		Crea("EffectClient", 0, 0, 0, typeof(EffectController));

		Zombi("ZOMBIEHOMBRE1", 50);
		Zombi("ZOMBIEMUJER1", 51);
		Zombi("ZOMBIEFINAL", 52);
		Zombi("coche", 53);
		var tanque_obj = Zombi("Tanque50frm", 54);
		tanque_obj.AddComponent(typeof(AudioSource));
		// The AudioSource is added first so that Parte finds it for audio1; the tank's Awake runs
		// inside AddComponent, before audio1 and target are set.
		var tanque_parte = (tanque)tanque_obj.AddComponent(typeof(tanque));
		tanque_parte.audio1 = Parte<AudioSource>(tanque_obj);
		Parte<zombie>(tanque_obj).esta_estatico = true;
		Caja(tanque_obj, 0, 1, 1, 0.8f);
		Crea("MOUSTRO_FINAL", -1000, 0, 55, typeof(BoxCollider));
		Crea("moneda", -1000, 0, 56, typeof(moneda), typeof(AudioSource)).layer = 8;
		Crea("vida_item", -1000, 0, 57, typeof(vida)).layer = 8;
		var arma = Crea("ARMA_GET", -1000, 0, 58, typeof(rotation_object), typeof(Light), typeof(luz_arma));
		arma.layer = 8;
		Parte<rotation_object>(arma).rotando = true;
		var granada = Crea("granada_obg", -1000, 0, 59, typeof(granadas), typeof(Rigidbody), typeof(BoxCollider));
		granada.tag = "disparos";
		Caja(granada, 0, 0.2f, 0.2f, 0.2f);
		var disparotanque = Crea("disparotanque", -1000, 0, 60, typeof(Rigidbody), typeof(BoxCollider));
		Parte<Rigidbody>(disparotanque).useGravity = false;
		Caja(disparotanque, 0, 0.3f, 0.3f, 0.3f);
		Crea("sangre", -1000, 0, 61, typeof(sangre));
		Caja(Crea("escudo", -1000, 0, 62, typeof(BoxCollider)), 0, 0.6f, 1, 0.8f);
		var bala = Crea("disparo", -1000, 0, 63, typeof(Rigidbody), typeof(BoxCollider));
		bala.tag = "disparos";
		bala.layer = 9;
		Parte<Rigidbody>(bala).useGravity = false;
		Caja(bala, 0, 0.2f, 0.2f, 0.2f);

		// The player at the lane's right end; zombies come from the five spawn points across it, at x -4.
		var jug = Anima(Crea("jugador", 6.5f, 0, 0, typeof(jugador), typeof(oleadas), typeof(BoxCollider), typeof(Animation),
			typeof(AudioSource), typeof(AudioSource), typeof(AudioSource)), "esperando");
		Caja(jug, 0.75f, 0.6f, 1.5f, 0.6f);
		// OfType keeps the order in which the three AudioSources were added, so audio1, audio2 and
		// rayos_sound each get a different source.
		var sonidos = jug.components.OfType<AudioSource>().ToArray();
		var j = Parte<jugador>(jug);
		j.audio1 = sonidos[0];
		j.audio2 = sonidos[1];
		j.rayos_sound = sonidos[2];
		j.disparo = bala;
		j.bt_mover_arriba_text = arriba;
		j.bt_mover_abajo_text = abajo;
		var o = Parte<oleadas>(jug);
		o.niveles_por_meganivel = 10;
		// Each z becomes one spawn object at (-4, 0.5, z), in the order given, so spawnspot[0] is
		// at z -1.3 and spawnspot[4] at z 1.9.
		o.spawnspot = new[] { -1.3f, -0.5f, 0.3f, 1.1f, 1.9f }.Select(z => Crea("spawn", -4, 0.5f, z).transform).ToArray();
		tanque_parte.target = jug.transform;
	}
}
