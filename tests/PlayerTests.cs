/*
 * Checks player input, the clock-tower boss shot and the poison pickup by advancing frames and
 * reading the player's velocity, facing flags and tuning fields. The poison test shows tutMessage
 * both freezing control and being restored after four seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The player, the boss lasers, the poison pickup.
/// </summary>
public class PlayerTests {

	/// <summary>
	/// One 0.1 s frame with the axis at -1 gives x velocity -2.5, the maxSpeed restored in the
	/// poison test, and -0.25 of travel. Jump gives y velocity 5. While tutMessage is set, the axis
	/// neither moves the player nor turns it to face left.
	/// </summary>
	[Fact]
	public void AxisMovesAndTurnsThePlayerJumpPushesUpAndTutMessageHoldsIt () {
		PlayerController player = World.Player ();
		Rigidbody2D body = player.GetComponent<Rigidbody2D> ();
		Input.SetAxis ("Horizontal", -1);
		Input.SetButton ("Jump", true);
		Engine.Frame (0.1f);
		Assert.Equal (-2.5f, body.velocity.x);
		Assert.Equal (5f, body.velocity.y, 3);
		Assert.True (player.left && !player.right);
		Input.SetAxis ("Horizontal", 1);
		Engine.Frame (0.1f);
		Assert.Equal (-0.25f, player.transform.position.x, 3);
		Assert.Equal (5f, body.velocity.y, 3);
		Assert.True (player.right && !player.left);

		player.tutMessage = true;
		Input.SetAxis ("Horizontal", -1);
		Engine.Frame (0.1f);
		float stood = player.transform.position.x;
		Engine.Frame (0.1f);
		Assert.Equal (0f, body.velocity.x);
		Assert.Equal (stood, player.transform.position.x);
		Assert.True (player.right);
	}

	/// <summary>
	/// The player at (3, 4) is 5 from the hour hand, so its right becomes (0.6, 0.8), and a laser
	/// with speed 5 flies at (3, 4). laserReset 1 yields one shot by 0.5 s and two by 1.5 s.
	/// </summary>
	[Fact]
	public void TheHourHandTurnsTowardThePlayerAndFiresAlongIt () {
		PlayerController player = World.Player ("Clock Tower Boss Room");
		player.transform.position = new Vector3 (3, 4, 0);
		GameObject hour = World.Make ("Hour");
		hour.AddComponent<Follow2> ();
		BossFire fire = hour.AddComponent<BossFire> ();
		fire.spawnedPos = World.Make ("Spawn", parent: hour).transform;
		fire.laser = World.Make ("Laser", "BossLaser");
		fire.laser.AddComponent<Rigidbody2D> ();
		fire.laser.AddComponent<Movement> ().speed = 5;
		fire.laser.SetActive (false);
		fire.laserReset = 1;
		fire.laserAttack = true;
		World.Run (0.5f);
		Assert.Equal (new Vector3 (0.6f, 0.8f, 0), hour.transform.right, new VectorComparer ());
		GameObject shot = Assert.Single (GameObject.FindGameObjectsWithTag ("BossLaser"));
		Assert.Equal ("Laser(Clone)", shot.name);
		Assert.Equal (3f, shot.GetComponent<Rigidbody2D> ().velocity.x, 3);
		Assert.Equal (4f, shot.GetComponent<Rigidbody2D> ().velocity.y, 3);
		Assert.True (player.ranged.isPlaying);
		World.Run (1f);
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("BossLaser").Length);
	}

	/// <summary>
	/// The pickup drops after about a second. Touching it hides it, sets tutMessage, zeroes the sum
	/// of maxSpeed, move and jumpForce, and tints the sprite. Until 4 s the platform collider stays
	/// off. Just after 4 s the values 2.5, 1 and 250, the white color and the platform parts come
	/// back. Three seconds later the pickup is gone and the poison moves.
	/// </summary>
	[Fact]
	public void ThePoisonPickupFreezesAndFlashesThePlayerForFourSecondsThenGivesItBack () {
		PlayerController player = World.Player ();
		GameObject poison = World.Make ("Poison", "Poison");
		poison.AddComponent<Rigidbody2D> ();
		Movement poisonMove = poison.AddComponent<Movement> ();
		poisonMove.enabled = false;
		GameObject plat = World.Make ("Plat", "Plats");
		plat.AddComponent<BoxCollider2D> ().enabled = false;
		plat.AddComponent<MeshRenderer> ().enabled = false;
		plat.AddComponent<PlatformEffector2D> ().enabled = false;
		GameObject pickup = World.Make ("Pickup");
		pickup.AddComponent<Rigidbody2D> ().isKinematic = true;
		pickup.AddComponent<SpriteRenderer> ();
		pickup.AddComponent<CircleCollider2D> ();
		Kinematic kinematic = pickup.AddComponent<Kinematic> ();
		World.Run (1.1f);
		Assert.False (pickup.GetComponent<Rigidbody2D> ().isKinematic);

		World.Touch (kinematic, GameObject.Find ("Player Colliders"));
		World.Run (0.05f);
		SpriteRenderer sprite = player.GetComponent<SpriteRenderer> ();
		Assert.False (pickup.GetComponent<SpriteRenderer> ().enabled);
		Assert.False (pickup.GetComponent<CircleCollider2D> ().enabled);
		Assert.True (player.tutMessage);
		Assert.Equal (0f, player.maxSpeed + player.move + player.jumpForce);
		Assert.NotEqual (1f, sprite.color.g);
		World.Run (3.9f);
		Assert.True (player.tutMessage);
		Assert.False (plat.GetComponent<BoxCollider2D> ().enabled);

		World.Run (0.1f);
		Assert.False (player.tutMessage);
		Assert.Equal ((2.5f, 1f, 250f), (player.maxSpeed, player.move, player.jumpForce));
		Assert.Equal (Color.white, sprite.color);
		Assert.True (plat.GetComponent<BoxCollider2D> ().enabled && plat.GetComponent<MeshRenderer> ().enabled && plat.GetComponent<PlatformEffector2D> ().enabled);
		Assert.False (GameObject.Find ("Player Colliders").GetComponent<PlayerHealth> ().constantFlash);
		World.Run (3f);
		Assert.True (pickup == null);
		Assert.True (poisonMove.enabled);
	}
}
