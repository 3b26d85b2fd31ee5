using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Builds the objects that a scene holds, the way its inspector would, and runs frames.
/// </summary>
static class World {

	public static GameObject Make (string name, string tag = "Untagged", GameObject parent = null) {
		GameObject go = new GameObject (name) { tag = tag };
		go.transform.parent = parent?.transform;
		return go;
	}

	public static T Add<T> (string name, string tag = "Untagged", GameObject parent = null) where T : Component, new() {
		return Make (name, tag, parent).AddComponent<T> ();
	}

	/// <summary>
	/// Runs frames of 1/60 s (or step) for about that many seconds.
	/// </summary>
	public static void Run (float seconds, float step = 1 / 60f) {
		for (int i = (int)Math.Round (seconds / step); i > 0; i--) {
			Engine.Frame (step);
		}
	}

	/// <summary>
	/// Sends a trigger message from the other object's collider, as the physics engine does.
	/// </summary>
	public static void Touch (Component target, GameObject other, string message = "OnTriggerEnter2D") {
		target.gameObject.SendMessage (message, other.GetComponent<Collider2D> ());
	}

	public static GameObject Collider (string name, string tag = "Untagged") {
		GameObject go = Make (name, tag);
		go.AddComponent<BoxCollider2D> ();
		return go;
	}

	/// <summary>
	/// A new world in the named scene with the player ("Player", its child "Player Colliders"),
	/// "SceneFade", the cameras, the HUD, "Player Hit" and the message texts: "UI Message" under
	/// "UI" and "UI Messages Text".
	/// </summary>
	public static PlayerController Player (string scene = "level1") {
		Engine.Reset (scene);
		GameObject player = Make ("Player");
		player.AddComponent<SpriteRenderer> ();
		player.AddComponent<Animator> ();
		player.AddComponent<Rigidbody2D> ();
		PlayerController controller = player.AddComponent<PlayerController> ();
		controller.ranged = player.AddComponent<AudioSource> ();
		GameObject colliders = Make ("Player Colliders", "Player", player);
		colliders.AddComponent<BoxCollider2D> ();
		colliders.AddComponent<PlayerHealth> ();
		Add<SceneFade> ("SceneFade");
		foreach (string name in new[] { "Cams", "Player Text", "Health Slider", "Player Cam" }) {
			Make (name);
		}
		Add<AudioSource> ("Player Hit");
		Add<Text> ("UI Message", parent: Make ("UI"));
		Add<Text> ("UI Messages Text");
		Engine.Frame (1 / 60f);
		return controller;
	}

	public static Text Text (string name) {
		return GameObject.Find (name).GetComponent<Text> ();
	}
}

class VectorComparer : System.Collections.Generic.IEqualityComparer<Vector3> {
	public bool Equals (Vector3 a, Vector3 b) {
		return (a - b).magnitude < 1e-3f;
	}

	public int GetHashCode (Vector3 v) {
		return 0;
	}
}
