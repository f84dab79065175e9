// The rules that the game rests on: the boss by wave, the wave table's cap, the stage roll-over, shields.
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests {
	[Fact]
	public void TheBossIsChosenByWaveAndTheCarIsAnnounced() {
		Juego.Nivel1();
		var o = Juego.Parte<oleadas>("jugador");
		var jefes = new[] { "ZOMBIEFINAL", "ZOMBIEFINAL", "ZOMBIEFINAL", "Tanque50frm", "coche", "coche", "coche", "Tanque50frm", "Tanque50frm" };
		for (int ola = 1; ola <= 9; ola++) {
			o.siguiente_nivel();
			int antes = Juego.Todos(jefes[ola - 1] + "(Clone)").Length;
			o.crea_zombie(GameObject.Find("ZOMBIEHOMBRE1"), 1, 0);
			Assert.Equal(antes + 1, Juego.Todos(jefes[ola - 1] + "(Clone)").Length);
		}
		// A fresh stage moved to wave 5 spawns a car, after 91 frames danger_lb sits at x -1.27 on
		// the car's z, and 60 frames later it is back at x -10.
		Juego.Nivel1();
		o = Juego.Parte<oleadas>("jugador");
		for (int ola = 1; ola <= 5; ola++) o.siguiente_nivel();
		Juego.Frames(100);
		o.crea_zombie(GameObject.Find("ZOMBIEHOMBRE1"), 1, 0);
		var aviso = GameObject.Find("danger_lb").transform;
		Juego.Frames(91);
		Assert.Equal(-1.27f, aviso.position.x, 3);
		Assert.Equal(Juego.Todos("coche(Clone)").Single().transform.position.z, aviso.position.z, 3);
		Juego.Frames(60);
		Assert.Equal(-10, aviso.position.x, 3);
	}

	[Fact]
	public void TheWaveTableCapsAWaveAtFortyZombies() {
		// Stage 3, wave 0 has (0 * 2 + 4) * (3 * 2) = 24 zombies, which shows as 23. At wave 2 the
		// formula gives (2 * 2 + 4) * 6 = 48, capped at 40 and shown as 39.
		Juego.Nivel1(2);
		Assert.Equal("Wave 0 | Zombies Left: 23", Juego.Texto("lb_nivel"));
		Juego.Parte<oleadas>("jugador").siguiente_nivel();
		Juego.Parte<oleadas>("jugador").siguiente_nivel();
		Juego.Frames(61);
		Assert.Equal("Wave 2 | Zombies Left: 39", Juego.Texto("lb_nivel"));
	}

	[Fact]
	public void WaveNineDropsPickupsAndRollsIntoTheNextStage() {
		// Nine waves drop life boxes but no ARMA_GET, and the tenth rolls over into stage 2,
		// dropping one ARMA_GET, storing 2, raising the stage 2 flag and starting wave 0 at 15.
		Juego.Nivel1();
		var o = Juego.Parte<oleadas>("jugador");
		for (int ola = 1; ola <= 9; ola++) o.siguiente_nivel();
		Assert.NotEmpty(Juego.Todos("vida_item(Clone)"));
		Assert.Empty(Juego.Todos("ARMA_GET(Clone)"));
		o.siguiente_nivel();
		Assert.Single(Juego.Todos("ARMA_GET(Clone)"));
		Assert.Equal(2, PlayerPrefs.GetInt("nive_atual_global"));
		Assert.Equal(0, GameObject.Find("nivel2").transform.position.y);
		Juego.Frames(61);
		Assert.Equal("Wave 0 | Zombies Left: 15", Juego.Texto("lb_nivel"));
	}

	[Fact]
	public void AShieldStopsShotsAndMovesWithItsZombie() {
		Juego.Nivel1();
		// A third argument of 1 gives the zombie an escudo child. It follows its zombie 0.4 along
		// x, absorbs the shot and leaves the life unchanged.
		Juego.Parte<oleadas>("jugador").crea_zombie(GameObject.Find("ZOMBIEHOMBRE1"), 0, 1);
		var escudo = Juego.Todos("escudo(Clone)").Single().transform;
		var z = Escenas.Parte<zombie>(escudo.parent.gameObject);
		z.transform.position = new Vector3(4, 0, 0);
		Assert.Equal(4.4f, escudo.position.x, 3);
		Juego.Frames(1);
		int vida = z.vida;
		Juego.Tecla("d", 1);
		Juego.Frames(20);
		Assert.Equal(vida, z.vida);
		Assert.Empty(Juego.Todos("disparo(Clone)"));
	}
}
