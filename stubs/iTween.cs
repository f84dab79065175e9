// Stand-in for iTween, the tween library: a small working replacement written from the game's calls
// (MoveTo in both forms, Hash, ShakePosition). Each tween is a component on the object it moves, so it
// runs on game time, stops while the game is paused and dies with its object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Hashtable args;
	bool shake;
	bool begun;
	float elapsed;
	Vector3 from;
	Vector3 offset;

	public static void MoveTo(GameObject target, Vector3 position, float time) {
		MoveTo(target, Hash("x", position.x, "y", position.y, "z", position.z, "time", time));
	}
	// Keys: x, y, z (only the axes given move), time, delay, oncomplete (sent to the object at the end)
	// and transition ("easeInOutSine", else linear).
	public static void MoveTo(GameObject target, Hashtable args) {
		((iTween)target.AddComponent(typeof(iTween))).args = args;
	}
	// Random offsets within amount each frame for time seconds, then back where it was.
	public static void ShakePosition(GameObject target, Vector3 amount, float time) {
		iTween tween = (iTween)target.AddComponent(typeof(iTween));
		tween.args = Hash("amount", amount, "time", time);
		tween.shake = true;
	}
	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	float Number(string key, float otherwise) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	public void Update() {
		elapsed += Time.deltaTime;
		float time = Number("time", 1);
		float t = elapsed - Number("delay", 0);
		if (t < 0)
			return;
		if (!begun) {
			begun = true;
			from = transform.position;
		}
		t = time <= 0 ? 1 : Math.Min(1, t / time);
		if (shake) {
			Vector3 amount = (Vector3)args["amount"];
			transform.position = transform.position - offset;
			offset = t < 1 ? new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y), UnityEngine.Random.Range(-amount.z, amount.z)) : Vector3.zero;
			transform.position = transform.position + offset;
		} else {
			float eased = (args["transition"] as string) == "easeInOutSine" ? (float)(1 - Math.Cos(t * Math.PI)) / 2 : t;
			Vector3 position = transform.position;
			if (args.ContainsKey("x")) position.x = from.x + (Number("x", 0) - from.x) * eased;
			if (args.ContainsKey("y")) position.y = from.y + (Number("y", 0) - from.y) * eased;
			if (args.ContainsKey("z")) position.z = from.z + (Number("z", 0) - from.z) * eased;
			transform.position = position;
		}
		if (t >= 1) {
			Destroy(this);
			if (args["oncomplete"] is string)
				gameObject.SendMessage((string)args["oncomplete"]);
		}
	}
}
