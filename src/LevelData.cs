/*
 * Serializable per-level zombie settings, defaulting to 20 zombies, cadencia 10, speed 2.3 and 1–3
 * lives.
 */
using UnityEngine;

[System.Serializable]
public class LevelData {
    public int zombies_totales = 20;
    public float cadencia_zombies = 10;
    public float maxima_velocidad_zombie = 2.3f;
    public int min_vidas_zombie = 1;
    public int max_vidas_zombie = 3;
    public int permite_escudos;
}
