// The start: the host's part. It registers the scenes, loads the menu and plays typed commands from
// standard input, one a line: frames N, key K N, click NAME [N], touch X Y N, state, list NAME.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main() {
		// The invariant culture makes int.TryParse and the printed numbers use one format whatever
		// the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Escenas.Registra();
		EngineHost.LoadFirst("menu");
		string line;
		while ((line = Console.ReadLine()) != null) {
			// A failing command, including an exception thrown by a game script inside a frame,
			// prints one error line and the loop goes on with the next line; the rest of that
			// frame is not run.
			try {
				Ejecuta(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	static void Ejecuta(string[] w) {
		if (w.Length == 0) return;
		switch (w[0]) {
			case "frames":
				Frames(Numero(w, 1));
				break;
			case "key":
				// Key down adds to pressed only if the key is not already held, and Frame clears
				// pressed after Update, so for "key K 3" GetKeyDown is true in the first of the
				// three frames only.
				EngineHost.Key(Palabra(w, 1), true);
				Frames(Numero(w, 2));
				EngineHost.Key(w[1], false);
				break;
			case "click":
				var objeto = GameObject.Find(Palabra(w, 1));
				if (!objeto) throw new ArgumentException("no object named " + w[1]);
				// Without a count, click holds the press for one frame before OnMouseUp.
				int veces = w.Length > 2 ? Numero(w, 2) : 1;
				EngineHost.MouseDown(objeto);
				Frames(veces);
				EngineHost.MouseUp(objeto);
				break;
			case "touch":
				var punto = new Vector2(Numero(w, 1), Numero(w, 2));
				int n = Numero(w, 3);
				for (int i = 0; i < n; i++) {
					// For n = 3 the phases are Began, Stationary, Ended; for n = 1 the single
					// frame gets Ended, since that test comes first; for n = 0 no frame runs.
					EngineHost.Touches(new Touch { position = punto, phase = i == n - 1 ? TouchPhase.Ended : i == 0 ? TouchPhase.Began : TouchPhase.Stationary });
					EngineHost.Frame();
				}
				// Clears the touches, so touchCount is 0 in the frames that follow.
				EngineHost.Touches();
				break;
			case "state":
				Estado();
				break;
			case "list":
				foreach (var o in EngineHost.Objects.Where(o => o.name == Palabra(w, 1)))
					Console.WriteLine(o.name + " " + o.transform.position);
				break;
			default:
				throw new ArgumentException("unknown command " + w[0]);
		}
	}

	static string Palabra(string[] w, int i) {
		if (w.Length <= i) throw new ArgumentException(w[0] + ": missing argument " + i);
		return w[i];
	}

	static int Numero(string[] w, int i) {
		int n;
		// Palabra runs first, so a missing argument is reported as missing rather than as not a
		// number.
		if (!int.TryParse(Palabra(w, i), out n)) throw new ArgumentException(w[0] + ": not a number: " + w[i]);
		return n;
	}

	static void Frames(int n) {
		for (int i = 0; i < n; i++) EngineHost.Frame();
	}

	static void Estado() {
		Console.WriteLine("scene " + EngineHost.scene);
		var jug = GameObject.Find("jugador");
		if (jug) {
			var j = Escenas.Parte<jugador>(jug);
			Console.WriteLine("player z=" + jug.transform.position.z.ToString("F2") + " lives=" + j.vidas_var + " points=" + j.puntos_var
				+ " coins=" + j.monedas_var + " shots=" + j.disparos + " paused=" + j.juego_pausado);
		}
		foreach (var o in EngineHost.Objects) {
			var label = Escenas.Parte<UILabel>(o);
			if (label) Console.WriteLine("label " + o.name + ": " + label.text);
			var texto = Escenas.Parte<GUIText>(o);
			if (texto) Console.WriteLine("text " + o.name + ": " + texto.text);
		}
		Console.WriteLine("zombies " + GameObject.FindGameObjectsWithTag("zombie").Length);
		Console.WriteLine("prefs " + string.Join(" ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
		var efectos = GameObject.Find("EffectClient");
		if (efectos) Console.WriteLine("effect " + Escenas.Parte<EffectController>(efectos).lastEffect);
	}
}
