/*
 * Start caches the AchievementManager on Panel_Logro2 in a static field, so other scripts can
 * report achievement progress without searching.
 */
using UnityEngine;

[System.Serializable]
public class principal : MonoBehaviour {
public static AchievementManager logros_var_global;


public static bool low_level;

public virtual void Start () {

logros_var_global = GameObject.Find("Panel_Logro2").GetComponent(typeof(AchievementManager)) as AchievementManager;

}

public virtual void Update () {
}
}
