using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// The game's scene, built in code, and the engine's part played from typed commands: input,
/// frames of 1/60 s, contacts and triggers (shared/host.md).
/// </summary>
public class Scene
{
	private const float FrameTime = 1 / 60f;

	private readonly Dictionary<string, GameObject> m_objects = new Dictionary<string, GameObject>();
	private readonly List<GameObject> m_triggers = new List<GameObject>();
	private int m_printedEvents;

	public Scene()
	{
		Engine.Clear();
		AkSoundEngine.Posted.Clear();

		var ground = Make("Ground").AddComponent<Tilemap>();
		ground.localBounds = new Bounds(new Vector3(0, 0), new Vector3(60, 40));

		var camera = Make("Camera", 0, 0, -10);
		camera.AddComponent<Camera>().orthographic = true;
		camera.AddComponent<CameraController>().m_groundTiles = ground;

		var tiler = Make("Background").AddComponent<CameraTiler>();
		tiler.TileSize = new Vector2(4, 4);
		tiler.HorizontalMode = tiler.VerticalMode = TileMode.Tile;
		Make("Tile", 0, 0, 0, tiler.transform).AddComponent<SpriteRenderer>();

		Make("Fader").AddComponent<CanvasGroup>().alpha = 0;
		Find("Fader").AddComponent<Fader>();
		Make("Town").AddComponent<TownManager>();
		Make("Ambience").AddComponent<AmbientAudioTrigger>().AkEvent = "Ambience";
		Make("Spawn", -4, 2);
		Make("SmogWarning");

		BuildPlayer();
		BuildWorld();

		foreach (var go in m_objects.Values)
		{
			go.SetActive(true);
		}
		Input.mousePosition = new Vector3(800, 500);
	}

	private void BuildPlayer()
	{
		var go = Make("Player");
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<Collider2D>();
		var player = go.AddComponent<Player>();
		player.MainRenderer = go.AddComponent<SpriteRenderer>();
		player.NormalSprite = new Sprite();
		player.DeadSprite = new Sprite();
		player.SpawnPoint = Find("Spawn").transform;
		player.AkSwitchToFistEvent = "Switch_Fists";
		player.AkSwitchToDriverEvent = "Switch_Driver";
		player.AkSwitchToHammerEvent = "Switch_Hammer";
		go.AddComponent<Mover>().MovementForce = 1000;
		go.AddComponent<PlayerSmogListener>().Warning = Find("SmogWarning");

		var audio = Make("Audio", 0, 0, 0, go.transform);
		audio.AddComponent<BreaksAudioPlayer>();
		audio.AddComponent<PickupsAudioPlayer>();
		var heal = audio.AddComponent<HealAudioPlayer>();
		heal.AkHealSelfEvent = "Heal_Self";

		var feet = Make("Feet", 0, 0, 0, go.transform).AddComponent<FootstepTrigger>();
		feet.AkDirtEvent = "Dirt_Footsteps";
		feet.AkWoodEvent = "Wood_Footsteps";
		feet.AkConcreteEvent = "Concrete_Footsteps";

		var fists = Make("Fists", 0, 0, 0, go.transform);
		var left = Weapon("LeftFist", fists.transform, 0.4f, "Fist_Swing");
		var right = Weapon("RightFist", fists.transform, -0.4f, "Fist_Swing");
		right.Enabled = false;
		left.Next = right;
		right.Next = left;
		player.Weapons = new[] { null, fists, Weapon("Driver", go.transform, 0, "Driver_Swing").gameObject, Weapon("Hammer", go.transform, 0, "Hammer_Swing").gameObject };
	}

	/// <summary>
	/// A weapon beside the player whose swing pushes across its arm.
	/// </summary>
	private ThrustWeapon Weapon(string name, Transform parent, float y, string swingEvent)
	{
		var go = Make(name, 0.6f, y, 0, parent);
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<Joint2D>();
		go.AddComponent<Collider2D>();
		var helper = Make(name + "Helper", 0.5f, 0, 0, go.transform);
		helper.transform.localRotation = Quaternion.AngleAxis(-90, Vector3.right);
		var weapon = go.AddComponent<ThrustWeapon>();
		weapon.SwingForceHelper = helper.transform;
		weapon.AkSwingEvent = swingEvent;
		return weapon;
	}

	private void BuildWorld()
	{
		var jointData = ScriptableObject.CreateInstance<JointData>();
		jointData.BreakEventName = "Joint_Break";
		jointData.BreakForce = 5;
		var groundData = ScriptableObject.CreateInstance<JointData>();
		groundData.BreakEventName = "Ground_Break";
		groundData.BreakForce = 20;
		var health = ScriptableObject.CreateInstance<PickupData>();
		health.AkEventName = "Pickup";
		health.Type = ItemType.Health;

		Make("Smog", 10, 5).AddComponent<Collider2D>();
		Find("Smog").AddComponent<SmogController>();
		var pump = Body("Pump", 12, 5);
		pump.AddComponent<CriticalWorldJoint>();
		pump.AddComponent<JointMonitor>().GroundData = groundData;

		Body("Medkit", 3, 0).AddComponent<ItemPickup>().PickupData = health;
		var crate = Body("Crate", 5, -3);
		crate.AddComponent<ItemPickup>().PickupData = health;
		crate.AddComponent<WorldJoint2D>();
		crate.AddComponent<JointMonitor>().GroundData = groundData;
		var bottle = Body("Bottle", 6, -3);
		bottle.AddComponent<ItemPickup>().PickupData = health;
		bottle.AddComponent<Joint2D>().connectedBody = crate.GetComponent<Rigidbody2D>();
		var bottleMonitor = bottle.AddComponent<JointMonitor>();
		bottleMonitor.Data = jointData;
		bottleMonitor.GroundData = groundData;

		var wood = new PhysicsMaterial2D { name = "Wood" };
		var audioData = ScriptableObject.CreateInstance<PhysicsAudioData>();
		audioData.Mappings = new[]
		{
			new PhysicsAudioMapping { Material = wood, AkImpactEvent = "Wood_Impact" },
			new PhysicsAudioMapping { Material = new PhysicsMaterial2D { name = "Metal" }, AkImpactEvent = "Metal_Impact" }
		};
		Make("Impacts").AddComponent<RealImpactsAudioPlayer>().Data = audioData;
		var door = Body("Door", 0, 6);
		door.GetComponent<Collider2D>().sharedMaterial = wood;
		door.AddComponent<Door>().AkHingeEvent = "Door_Hinge";
		door.AddComponent<ImpactListener>();

		var tutorial = Make("Tutorial", -3, 3).AddComponent<AttackTutorial>();
		tutorial.Prompt = tutorial.gameObject.AddComponent<SpriteRenderer>();
		tutorial.StartTrigger = Trigger("TutorialStart", -3, 3).AddComponent<TriggerListener>();
		tutorial.EndTrigger = Trigger("TutorialEnd", -3, 8).AddComponent<TriggerListener>();
		Trigger("Boards", 0, -6).AddComponent<SurfaceTypeTrigger>().Type = SurfaceType.Wood;
	}

	/// <summary>
	/// An inactive object, named for the commands, activated once the scene is wired.
	/// </summary>
	private GameObject Make(string name, float x = 0, float y = 0, float z = 0, Transform parent = null)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y, z);
		m_objects[name] = go;
		return go;
	}

	private GameObject Body(string name, float x, float y)
	{
		var go = Trigger(name, x, y);
		go.AddComponent<Rigidbody2D>();
		return go;
	}

	private GameObject Trigger(string name, float x, float y)
	{
		var go = Make(name, x, y);
		go.AddComponent<Collider2D>();
		return go;
	}

	/// <summary>
	/// The live object of that name, or null.
	/// </summary>
	public GameObject Find(string name)
	{
		GameObject go;
		return m_objects.TryGetValue(name, out go) && go ? go : null;
	}

	/// <summary>
	/// Runs one line of commands and returns the state after it, or one line naming what is unknown.
	/// </summary>
	public string Run(string line)
	{
		var actions = new List<Action>();
		int frames = 1;
		var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < words.Length; i++)
		{
			string word = words[i], argument = i + 1 < words.Length ? words[i + 1] : null;
			float x, y;
			GameObject target = argument == null ? null : Find(argument);
			var collider = target ? target.GetComponent<Collider2D>() : null;
			switch (word)
			{
				case "up": actions.Add(() => Input.SetAxis("Vertical", 1)); break;
				case "down": actions.Add(() => Input.SetAxis("Vertical", -1)); break;
				case "left": actions.Add(() => Input.SetAxis("Horizontal", -1)); break;
				case "right": actions.Add(() => Input.SetAxis("Horizontal", 1)); break;
				case "fire": actions.Add(() => Input.PressButton("Fire1")); break;
				case "heal": actions.Add(() => Input.PressButton("HealSelf")); break;
				case "1": actions.Add(() => Input.PressKey(KeyCode.Alpha1)); break;
				case "2": actions.Add(() => Input.PressKey(KeyCode.Alpha2)); break;
				case "3": actions.Add(() => Input.PressKey(KeyCode.Alpha3)); break;
				case "aim":
					if (i + 2 >= words.Length || !Number(words[i + 1], out x) || !Number(words[i + 2], out y))
					{
						return "unknown: aim needs X Y";
					}
					actions.Add(() => Input.mousePosition = new Vector3(x, y));
					i += 2;
					break;
				case "wait":
					if (argument == null || !int.TryParse(argument, out frames) || frames <= 0)
					{
						return "unknown: wait needs N > 0";
					}
					i++;
					break;
				case "touch":
				case "hit":
				case "enter":
				case "exit":
					if (!collider || !collider.isActiveAndEnabled)
					{
						return "no active collider named " + argument;
					}
					actions.Add(() => Contact(word, target, collider));
					i++;
					break;
				case "break":
					var joint = target ? target.GetComponent<Joint2D>() : null;
					if (!joint)
					{
						return "no joint named " + argument;
					}
					actions.Add(() =>
					{
						target.SendMessage("OnJointBreak2D", joint);
						UnityEngine.Object.Destroy(joint);
					});
					i++;
					break;
				default:
					return "unknown command: " + word;
			}
		}

		for (int frame = 0; frame < frames; frame++)
		{
			Engine.Frame(FrameTime, () =>
			{
				StayInTriggers();
				actions.ForEach(action => action());
				actions.Clear();
			});
		}
		return State();
	}

	private static bool Number(string text, out float value)
	{
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	private Collider2D PlayerCollider
	{
		get { return Player.Instance.GetComponent<Collider2D>(); }
	}

	/// <summary>
	/// Triggers stay entered each frame; one whose object is inactive or destroyed counts as left.
	/// </summary>
	private void StayInTriggers()
	{
		foreach (var target in m_triggers.ToArray())
		{
			var collider = target.GetComponent<Collider2D>();
			if (target.activeInHierarchy)
			{
				Send(target, collider, "OnTriggerStay2D");
			}
			else
			{
				Contact("exit", target, collider);
			}
		}
	}

	private void Send(GameObject target, Collider2D collider, string message)
	{
		PlayerCollider.SendMessage(message, collider);
		target.SendMessage(message, PlayerCollider);
	}

	private void Contact(string kind, GameObject target, Collider2D collider)
	{
		if (kind == "enter")
		{
			m_triggers.Add(target);
			Send(target, collider, "OnTriggerEnter2D");
		}
		else if (kind == "exit")
		{
			m_triggers.Remove(target);
			Send(target, collider, "OnTriggerExit2D");
		}
		else
		{
			Collide(kind == "hit" ? ActiveWeapon().GetComponent<Collider2D>() : PlayerCollider, collider);
		}
	}

	/// <summary>
	/// The equipped weapon that is swinging, else the one whose turn it is.
	/// </summary>
	private ThrustWeapon ActiveWeapon()
	{
		var slot = Player.Instance.Weapons.First(w => w && w.activeSelf);
		var weapons = slot.GetComponentsInChildren<ThrustWeapon>();
		return weapons.FirstOrDefault(w => w.CurrentMode == BaseWeapon.SwingMode.Swing) ?? weapons.FirstOrDefault(w => w.Enabled) ?? weapons[0];
	}

	/// <summary>
	/// Both sides get OnCollisionEnter2D with one contact between them, normalImpulse = relative
	/// speed x the target's mass, and that impulse is applied to the target's body.
	/// </summary>
	private void Collide(Collider2D hitter, Collider2D target)
	{
		var hitterBody = hitter.GetComponent<Rigidbody2D>();
		var targetBody = target.GetComponent<Rigidbody2D>();
		Vector2 hitterVelocity = hitterBody ? hitterBody.velocity : Vector2.zero;
		Vector2 targetVelocity = targetBody ? targetBody.velocity : Vector2.zero;
		Vector2 hitterPosition = hitter.transform.position, targetPosition = target.transform.position;
		var normal = (targetPosition - hitterPosition).normalized;
		var point = (hitterPosition + targetPosition) / 2;
		float impulse = (hitterVelocity - targetVelocity).magnitude * (targetBody ? targetBody.mass : 1);

		hitter.SendMessage("OnCollisionEnter2D", Collision(target, targetBody, hitter, hitterBody, point, normal, impulse, targetVelocity - hitterVelocity));
		target.SendMessage("OnCollisionEnter2D", Collision(hitter, hitterBody, target, targetBody, point, -normal, impulse, hitterVelocity - targetVelocity));
		if (targetBody)
		{
			targetBody.AddForceAtPosition(normal * impulse, point, ForceMode2D.Impulse);
		}
	}

	private static Collision2D Collision(Collider2D other, Rigidbody2D otherBody, Collider2D own, Rigidbody2D ownBody, Vector2 point, Vector2 normal, float impulse, Vector2 relativeVelocity)
	{
		return new Collision2D
		{
			collider = other,
			rigidbody = otherBody,
			otherCollider = own,
			otherRigidbody = ownBody,
			contacts = new[] { new ContactPoint2D { point = point, normal = normal, normalImpulse = impulse } },
			relativeVelocity = relativeVelocity
		};
	}

	private string State()
	{
		var player = Player.Instance;
		var posted = AkSoundEngine.Posted.Skip(m_printedEvents).Select(e => e.Key + " (" + e.Value.name + ")").ToArray();
		m_printedEvents = AkSoundEngine.Posted.Count;
		var inventory = Enum.GetValues(typeof(ItemType)).Cast<ItemType>().Select(t => t + " " + player.Inventory.ItemQuantities[(int)t]);
		return string.Format(CultureInfo.InvariantCulture,
			"frame {0} | player {1} rotation {2:F1} health {3:F1} | town {4:F1} | inventory {5} | slot {6} | warning {7} | prompt {8} | camera {9} | fade {10:F2} | events: {11}",
			Time.frameCount, (Vector2)player.transform.position, player.RigidBody.rotation, player.CurrentHealth,
			TownManager.Instance.CurrentHealth, string.Join(", ", inventory),
			Array.FindIndex(player.Weapons, w => w && w.activeSelf), Find("SmogWarning").activeSelf ? "shows" : "hidden",
			Find("Tutorial").GetComponent<SpriteRenderer>().enabled ? "shows" : "hidden",
			(Vector2)Find("Camera").transform.position, Find("Fader").GetComponent<CanvasGroup>().alpha,
			posted.Length == 0 ? "none" : string.Join(", ", posted));
	}
}
