// One short test for each thing the game does, through its own scripts as the example's scenes join them.
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test loads its own scene through EngineHost or Juego. They share EngineHost and
/// PlayerPrefs, so they run one at a time, because Juego's assembly attribute turns off parallel
/// runs.
/// </summary>
public class PlayTests {
	[Fact]
	public void StageButtonStoresTheStageAndOpensLoadingScene() {
		EngineHost.LoadFirst("menu");
		EngineHost.MouseDown(GameObject.Find("boton_nivel2"));
		Juego.Frames(1);
		Assert.Equal("loading_scene", EngineHost.scene);
		// The stage 2 button stores 1, one less than the stage played, which is the value
		// Juego.Nivel1 writes on purpose.
		Assert.Equal(1, PlayerPrefs.GetInt("nive_atual_global"));
	}

	[Fact]
	public void LoadingSceneOpensNivel1After101Frames() {
		EngineHost.LoadFirst("loading_scene");
		// After 100 frames the loading scene is still showing, and frame 101 switches to nivel1,
		// so the switch is pinned to that exact frame.
		Juego.Frames(100);
		Assert.Equal("loading_scene", EngineHost.scene);
		Juego.Frames(1);
		Assert.Equal("nivel1", EngineHost.scene);
	}

	[Fact]
	public void StageStartShowsItsFlagAndBuildsTheWaveTable() {
		Juego.Nivel1(1);
		Assert.Equal(2, PlayerPrefs.GetInt("nive_atual_global"));
		// At stage start the stored 1 becomes 2, the stage 2 flag stands at y 0 and the stage 1
		// flag is moved to y 100000.
		Assert.Equal(0, GameObject.Find("nivel2").transform.position.y);
		Assert.Equal(100000, GameObject.Find("nivel1").transform.position.y);
		// Stage 2, wave 0: (0 * 2 + 4) * (2 * 2) = 16 zombies, one already out.
		Assert.Equal("Wave 0 | Zombies Left: 15", Juego.Texto("lb_nivel"));
	}

	[Fact]
	public void LaneMovementByKeysTouchesAndButtonsStaysInTheLane() {
		var jug = Juego.Nivel1().transform;
		// Holding s for 100 frames leaves the player near z 2.1, and holding w for 200 frames
		// leaves it near -1.57, so a long hold stops at the lane's bound instead of running on.
		Juego.Tecla("s", 100);
		Assert.InRange(jug.position.z, 2.08f, 2.2f);
		Juego.Tecla("w", 200);
		Assert.InRange(jug.position.z, -1.62f, -1.52f);
		// A touch at screen point (50, 100) held for 10 frames moves the player about 1 in z, from
		// near -1.57 to near -0.6, and Touches with no arguments ends it.
		EngineHost.Touches(new Touch { position = new Vector2(50, 100), phase = TouchPhase.Began });
		Juego.Frames(10);
		EngineHost.Touches();
		Assert.InRange(jug.position.z, -0.65f, -0.55f);
		var arriba = GameObject.Find("boton_arriba");
		// Four frames on boton_arriba move the player about 0.5 back, to near -1.1, and the four
		// frames after MouseUp show that it stays there once released.
		EngineHost.MouseDown(arriba);
		Juego.Frames(4);
		EngineHost.MouseUp(arriba);
		Juego.Frames(4);
		Assert.InRange(jug.position.z, -1.15f, -1.05f);
	}

	[Fact]
	public void ShootingFiresOneBulletOrTwo() {
		var j = Juego.Nivel1();
		// Ten frames of d give a single bullet, so holding the key does not fire again on each
		// frame.
		Juego.Tecla("d", 10);
		Assert.Single(Juego.Todos("disparo(Clone)"));
		// With disparos at 2, one press adds two bullets to the one already out, for three.
		j.disparos = 2;
		Juego.Tecla("d", 1);
		Assert.Equal(3, Juego.Todos("disparo(Clone)").Length);
		Assert.True(Juego.Todos("disparo(Clone)")[0].transform.position.x < 7.5f);
	}

	[Fact]
	public void AHitDamagesFlashesRedPushesBackAndBleeds() {
		Juego.Nivel1();
		var z = Juego.Zombi(5, 0);
		// A life of 5 makes one hit show as the drop to 4, and the loop waits up to 15 frames for
		// the bullet to arrive instead of a fixed count.
		z.vida = 5;
		Juego.Tecla("d", 1);
		for (int i = 0; i < 15 && z.vida == 5; i++) Juego.Frames(1);
		Assert.Equal(4, z.vida);
		// Right after the hit the texture is named rojo, the zombie is pushed from x 5 to below
		// 4.9 and blood clones exist, and seven frames later the red and the blood are both gone.
		Assert.Equal("rojo", z.textura_cambiante.material.mainTexture.name);
		Assert.True(z.transform.position.x < 4.9f);
		Assert.NotEmpty(Juego.Todos("sangre(Clone)"));
		Juego.Frames(7);
		Assert.NotEqual("rojo", z.textura_cambiante.material.mainTexture.name);
		Assert.Empty(Juego.Todos("sangre(Clone)"));
	}

	[Fact]
	public void ADeathPaysAPointAndCoinsOnceAndTheBossStartsTheNextWave() {
		var j = Juego.Nivel1();
		var z = Juego.Zombi(0, 0);
		// A life of 0 kills the zombie, and 30 frames later exactly one point and one coin have
		// been paid, so the death does not pay on each frame.
		z.vida = 0;
		Juego.Frames(30);
		Assert.Equal(1, j.puntos_var);
		Assert.Single(Juego.Todos("moneda(Clone)"));
		var rapido = Juego.Zombi(0, 1);
		// A zombie with velocidad 4 drops three coins on death, taking the count from 1 to 4.
		rapido.velocidad = 4;
		rapido.vida = 0;
		Juego.Frames(1);
		Assert.Equal(4, Juego.Todos("moneda(Clone)").Length);
		var jefe = Juego.Zombi(0, -1, "ZOMBIEFINAL");
		// With ultimo_zombie 1 the boss counts as the wave's last. Its death brings the points to
		// 3, plays the cyclone effect and the NEXT_wave1 animation, and 90 frames later the label
		// reads wave 1.
		jefe.ultimo_zombie = 1;
		jefe.vida = 0;
		Juego.Frames(1);
		Assert.Equal(3, j.puntos_var);
		Assert.Equal("cyclone", Juego.Parte<EffectController>("EffectClient").lastEffect);
		Assert.Equal("NEXT_wave1", Juego.Parte<Animation>("next_").playing);
		Juego.Frames(90);
		Assert.StartsWith("Wave 1 |", Juego.Texto("lb_nivel"));
		// Assert.False uses the object's bool conversion, which is false once the object is
		// destroyed.
		Assert.False(z);
	}

	[Fact]
	public void AZombieThatReachesThePlayerTakesALife() {
		var j = Juego.Nivel1();
		// A zombie at x 5.99, z 1.9 is already at the player, so within 3 frames the lives drop
		// from 10 to 9 and the zombie is removed.
		var z = Juego.Zombi(5.99f, 1.9f);
		Juego.Frames(3);
		Assert.Equal(9, j.vidas_var);
		Assert.False(z);
	}

	[Fact]
	public void WavesSpawnByTheTableCountDownAndEndWithTheBoss() {
		Juego.Nivel1();
		// The stored 0 makes this stage 1, so wave 0 has (0 * 2 + 4) * (1 * 2) = 8 zombies, and
		// with one already out the label shows 7.
		Assert.Equal("Wave 0 | Zombies Left: 7", Juego.Texto("lb_nivel"));
		// Sixty-one frames bring out the next zombie.
		Juego.Frames(61);
		Assert.Equal("Wave 0 | Zombies Left: 6", Juego.Texto("lb_nivel"));
		// The loop waits up to 600 frames for the boss clone, which appears when the label reads 2
		// left and carries ultimo_zombie 1.
		for (int i = 0; i < 600 && Juego.Todos("ZOMBIEFINAL(Clone)").Length == 0; i++) Juego.Frames(1);
		Assert.Equal("Wave 0 | Zombies Left: 2", Juego.Texto("lb_nivel"));
		Assert.Equal(1, Escenas.Parte<zombie>(Juego.Todos("ZOMBIEFINAL(Clone)")[0]).ultimo_zombie);
	}

	[Fact]
	public void CoinsFallExpireAfterFourSecondsAndAClickAddsOne() {
		var j = Juego.Nivel1();
		Juego.Zombi(0, 0).vida = 0;
		Juego.Frames(1);
		var moneda = Juego.Todos("moneda(Clone)")[0];
		float y = moneda.transform.position.y;
		// In 30 frames the coin falls by about 0.5.
		Juego.Frames(30);
		Assert.InRange(y - moneda.transform.position.y, 0.45f, 0.55f);
		// Two clicks on the same coin add only one to monedas_var and to its label.
		EngineHost.MouseDown(moneda);
		EngineHost.MouseDown(moneda);
		Assert.Equal(1, j.monedas_var);
		Assert.Equal("1", Juego.Texto("monedas_txt"));
		// The coin is gone 126 frames after it dropped.
		Juego.Frames(95);
		Assert.False(moneda);
	}

	[Fact]
	public void ALifePickupClickAddsALifeUpToTen() {
		var j = Juego.Nivel1();
		// From 9 lives the first box raises the count to 10 and the second keeps it at 10, the
		// cap, and the life bar's x scale reads 1 at full.
		j.vidas_var = 9;
		Juego.Parte<oleadas>("jugador").pon_caja(GameObject.Find("vida_item"));
		Juego.Parte<oleadas>("jugador").pon_caja(GameObject.Find("vida_item"));
		Juego.Frames(1);
		var cajas = Juego.Todos("vida_item(Clone)");
		EngineHost.MouseDown(cajas[0]);
		Assert.Equal(10, j.vidas_var);
		EngineHost.MouseDown(cajas[1]);
		Assert.Equal(10, j.vidas_var);
		Assert.Equal(1, GameObject.Find("barra_vida").transform.localScale.x);
		// Clicking the already used first box again at 5 lives changes nothing, so each box pays
		// only once.
		j.vidas_var = 5;
		EngineHost.MouseDown(cajas[0]);
		Assert.Equal(5, j.vidas_var);
	}

	[Fact]
	public void AGrenadeCostsTenCoinsAndSpinsWhenThrown() {
		var j = Juego.Nivel1();
		// With 9 coins the 1 key throws nothing, and at 10 it throws one grenade and spends all
		// 10.
		j.monedas_var = 9;
		Juego.Tecla("1", 1);
		Assert.Empty(Juego.Todos("granada_obg(Clone)"));
		j.monedas_var = 10;
		Juego.Tecla("1", 1);
		Assert.Equal(0, j.monedas_var);
		var granada = Juego.Todos("granada_obg(Clone)").Single().transform;
		var giro = granada.rotation;
		float y = granada.position.y;
		// Over five frames the grenade turns about z and rises above its starting height.
		Juego.Frames(5);
		Assert.NotEqual(giro.z, granada.rotation.z);
		Assert.True(granada.position.y > y);
	}

	[Fact]
	public void LightningCostsFifteenCoinsAndHitsTheNearZombies() {
		var j = Juego.Nivel1();
		// cerca at z 1.9 and lejos at z 2.1 lie either side of the lightning's reach, so only
		// cerca drops from 20 to 10.
		var cerca = Juego.Zombi(0, 1.9f);
		var lejos = Juego.Zombi(0, 2.1f);
		cerca.vida = lejos.vida = 20;
		// At 14 coins the 2 key does nothing, and at 15 it fires and spends all 15.
		j.monedas_var = 14;
		Juego.Tecla("2", 1);
		Assert.Equal(20, cerca.vida);
		j.monedas_var = 15;
		Juego.Tecla("2", 2);
		Assert.Equal(0, j.monedas_var);
		Assert.Equal(10, cerca.vida);
		Assert.Equal(20, lejos.vida);
		Assert.Equal("lightning", Juego.Parte<EffectController>("EffectClient").lastEffect);
		// The camera is shaken off (0, 1, 0) and is back exactly there within 95 frames.
		var camara = GameObject.Find("camara").transform;
		Assert.True(camara.position != new Vector3(0, 1, 0));
		Juego.Frames(95);
		Assert.True(camara.position == new Vector3(0, 1, 0));
	}

	[Fact]
	public void TheTankShootsALifeAwayAndAdvancesWhileFarOff() {
		var j = Juego.Nivel1();
		// The template's position is saved so the end can show that copying and moving a tank
		// leaves the scene's template where it was.
		var plantilla = GameObject.Find("Tanque50frm").transform.position;
		var tanque = Juego.Zombi(-4, 0, "Tanque50frm").transform;
		// One frame after the tank is placed at y 0.5 it has moved past x -4.
		tanque.position = new Vector3(-4, 0.5f, 0);
		Juego.Frames(1);
		Assert.True(tanque.position.x > -4);
		GameObject bala = null;
		// The loop waits up to 300 frames for a tank bullet beyond x 5.5, near the player, which
		// within 8 more frames costs one life and is destroyed.
		for (int i = 0; i < 300 && bala == null; i++) {
			Juego.Frames(1);
			bala = Juego.Todos("disparotanque(Clone)").FirstOrDefault(d => d.transform.position.x > 5.5f);
		}
		int vidas = j.vidas_var;
		Juego.Frames(8);
		Assert.Equal(vidas - 1, j.vidas_var);
		Assert.False(bala);
		// The tank has advanced but stays at or before x -1, so it stops advancing once near.
		Assert.InRange(tanque.position.x, -3.999f, -1);
		Assert.Equal(plantilla, GameObject.Find("Tanque50frm").transform.position);
	}

	[Fact]
	public void PauseStopsTheGameUntilPressedAgain() {
		var j = Juego.Nivel1();
		var z = Juego.Zombi(0, 0).transform;
		// Two frames of p pause the game, and ten paused frames leave the zombie's x unchanged,
		// while a second press and two frames let it move on.
		Juego.Tecla("p", 2);
		float x = z.position.x;
		Juego.Frames(10);
		Assert.True(j.juego_pausado);
		Assert.Equal(x, z.position.x);
		Juego.Tecla("p", 1);
		Juego.Frames(2);
		Assert.True(z.position.x > x);
	}

	[Fact]
	public void GameOverAtNoLivesKeepsTheScore() {
		var j = Juego.Nivel1();
		// With one life left, the zombie at the player ends the game within 4 frames, and the
		// gameover scene shows the 7 points as Score: 7.
		j.vidas_var = 1;
		j.puntos_var = 7;
		Juego.Zombi(5.99f, 1.9f);
		Juego.Frames(4);
		Assert.Equal("gameover", EngineHost.scene);
		Assert.Equal("Score: 7", Juego.Parte<GUIText>("puntos_gameover").text);
	}

	[Fact]
	public void HudShowsPointsCoinsLifeAndSlidesInTheAffordableButtons() {
		var j = Juego.Nivel1();
		// While coins are short, 61 frames leave ButtonMinas at y -2. At 10 coins it slides to 0,
		// Buttonrayos stays at -2 because lightning costs 15, and after one life is lost the bar
		// scales to 9 / 10 = 0.9.
		Juego.Frames(61);
		Assert.Equal(-2, GameObject.Find("ButtonMinas").transform.position.y);
		j.monedas_var = 10;
		j.quita_vida();
		Juego.Frames(61);
		Assert.Equal("10", Juego.Texto("monedas_txt"));
		Assert.Equal(0.9f, GameObject.Find("barra_vida").transform.localScale.x, 3);
		Assert.Equal(0, GameObject.Find("ButtonMinas").transform.position.y);
		Assert.Equal(-2, GameObject.Find("Buttonrayos").transform.position.y);
	}

	[Fact]
	public void WaveEightOfStageOneUnlocksStageTwoOnThePanel() {
		Juego.Nivel1();
		var panel = GameObject.Find("Panel_Logro").transform;
		Assert.Equal(-75, panel.position.y);
		// Eight calls of siguiente_nivel reach wave 8 of stage 1, which stores 2 in
		// nivel_conseguido, slides Panel_Logro from y -75 to 0 within 32 frames and back to -75
		// 120 frames later.
		for (int i = 0; i < 8; i++) Juego.Parte<oleadas>("jugador").siguiente_nivel();
		Juego.Frames(32);
		Assert.Equal(2, PlayerPrefs.GetInt("nivel_conseguido"));
		Assert.Equal(0, panel.position.y, 3);
		Assert.Equal("Level 2 Unlooked", Juego.Texto("nombre_logro"));
		Assert.Equal("True", Juego.Texto("realizado_logro"));
		Juego.Frames(120);
		Assert.Equal(-75, panel.position.y, 3);
	}

	[Fact]
	public void PhpTextShowsTheServersTextOrABlank() {
		// Port 0 lets the system pick a free port, and the listener answers one request with the
		// 4-byte body Hola and then closes.
		var servidor = new TcpListener(IPAddress.Loopback, 0);
		servidor.Start();
		var responde = Task.Run(() => {
			using (var cliente = servidor.AcceptTcpClient()) {
				var flujo = cliente.GetStream();
				// The request is read before the reply is sent, so the reply follows it, and its
				// contents are not checked.
				flujo.Read(new byte[4096], 0, 4096);
				var respuesta = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 4\r\nConnection: close\r\n\r\nHola");
				flujo.Write(respuesta, 0, respuesta.Length);
			}
		});
		// Pointing HttpClient's default proxy at the listener sends the menu's request there,
		// whatever host it names.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)servidor.LocalEndpoint).Port);
		EngineHost.LoadFirst("menu");
		Juego.Frames(2);
		// With the listener stopped, the second menu load gets no answer, and the text viejo is
		// replaced by a blank, which shows the text is rewritten on failure too.
		servidor.Stop();
		Assert.Equal("Hola", Juego.Parte<GUIText>("texto_php").text);
		EngineHost.LoadFirst("menu");
		Juego.Parte<GUIText>("texto_php").text = "viejo";
		Juego.Frames(2);
		Assert.Equal("", Juego.Parte<GUIText>("texto_php").text);
	}

	[Fact]
	public void SceneryPulsesTheWeaponLightSpinsAndMovesTheCameras() {
		Juego.Nivel1();
		var luz = Juego.Parte<Light>("ARMA_GET");
		var giro = GameObject.Find("ARMA_GET").transform.rotation;
		var camara = Juego.Parte<Camera>("camara");
		int encendidas = 0;
		bool oscura = false, zoom = false;
		// Over 400 frames the loop counts each fall of the light's range below 0.15 followed by a
		// rise past 0.9, and it needs at least three, while also noting any field of view other
		// than 60.
		for (int i = 0; i < 400; i++) {
			Juego.Frames(1);
			if (luz.range < 0.15f) oscura = true;
			if (oscura && luz.range > 0.9f) { encendidas++; oscura = false; }
			zoom |= camara.fieldOfView != 60;
		}
		Assert.True(encendidas >= 3);
		Assert.True(zoom);
		Assert.NotEqual(giro.y, GameObject.Find("ARMA_GET").transform.rotation.y);
		// In the menu the camera's sweep is checked at 305 and at 605 frames after loading, within
		// 0.01.
		EngineHost.LoadFirst("menu");
		var barrido = GameObject.Find("camara").transform;
		Juego.Frames(305);
		Assert.True(Distancia(barrido.position, new Vector3(0.336065f, 0.9403422f, 1.138292f)) < 0.01f);
		Juego.Frames(300);
		Assert.True(Distancia(barrido.position, new Vector3(-0.2813666f, 1.246943f, 2.231822f)) < 0.01f);
	}

	/// <summary>
	/// Euclidean distance between two points, written out by hand.
	/// </summary>
	static float Distancia(Vector3 a, Vector3 b) {
		var d = a - b;
		return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
	}
}
