/*
 * Player controller and single global instance. It reads movement, aim, weapon keys and the heal
 * button, tracks health, and drives death and respawn. When health falls from above zero to zero
 * or below, the setter subscribes Respawn to the fader and starts a two-second fade out. Respawn
 * moves the player to the spawn point, restores full health, unsubscribes itself, fades back in
 * and takes a penalty off the town's health. Actions are blocked while either the player or the
 * town has no health left.
 */
using UnityEngine;

public class Player : MonoBehaviour, IMoverController
{
    public static Player Instance { get; private set; }
    public Rigidbody2D RigidBody { get; private set; }
    public Inventory Inventory { get; private set; }
    public BreaksAudioPlayer ImpactPlayer { get; private set; }
    public PickupsAudioPlayer PickupsPlayer { get; private set; }
    public HealAudioPlayer HealPlayer { get; private set; }
    /// <summary>
    /// One flag per weapon slot saying whether that slot may be equipped; only slot 1 is unlocked
    /// on Awake.
    /// </summary>
    public bool[] WeaponStatus { get; set; }

    public GameObject[] Weapons;
    public string AkSwitchToFistEvent;
    public string AkSwitchToDriverEvent;
    public string AkSwitchToHammerEvent;

    public float StartingHealth = 100;
    public float MaxHealth = 100;
    public float HealAmount = 20;

    private float m_currentHealth = 0;

    public Transform SpawnPoint;

    public SpriteRenderer MainRenderer;
    public Sprite NormalSprite;
    public Sprite DeadSprite;

    void Awake()
    {
        Instance = this;
        RigidBody = GetComponent<Rigidbody2D>();
        Inventory = gameObject.GetOrAddComponent<Inventory>();
        ImpactPlayer = GetComponentInChildren<BreaksAudioPlayer>();
        PickupsPlayer = GetComponentInChildren<PickupsAudioPlayer>();
        HealPlayer = GetComponentInChildren<HealAudioPlayer>();
        WeaponStatus = new bool[Weapons.Length];
        WeaponStatus[1] = true;
    }

	void Start ()
    {
        EquipWeapon(1, false);
        CameraController.Instance.Track(gameObject);
        // Raising health from 0 to StartingHealth goes through the setter but triggers no death,
        // since the previous value was not above zero.
        CurrentHealth = StartingHealth;
     }

    void OnDestroy()
    {
        // Clears the static reference only if it still points here, so another instance that set
        // itself later keeps it.
        if(Instance == this)
        {
            Instance = null;
        }
    }

    public float CurrentHealth
    {
        get
        {
            return m_currentHealth;
        }
        set
        {
            // Equal values are ignored, so death is detected only on the change that crosses from
            // positive to zero or below.
            if(m_currentHealth != value)
            {
                var prevHealth = m_currentHealth;
                m_currentHealth = value;

                if (prevHealth > 0 && m_currentHealth <= 0)
                {
                    // Damage taken while already dead does not subscribe again, because prevHealth
                    // is then not above zero.
                    Fader.Instance.OnFadeFinished += Respawn;
                    Fader.Instance.FadeOut(2.0f);
                }
            }
        }
    }

    public float HealthRatio
    {
        get
        {
            // For example, 50 health out of 100 gives 0.5.
            return CurrentHealth / MaxHealth;
        }
    }

    void Update ()
    {
        if (CurrentHealth <= 0)
        {
            MainRenderer.sprite = DeadSprite;
        }
        else
        {
            MainRenderer.sprite = NormalSprite;
        }

        if (!AllowAction)
        {
            return;
        }
        
		Vector2 toMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
		// Turns the body to face the mouse; a cursor straight above gives Atan2(y, 0), which is 90
		// degrees.
		RigidBody.SetRotation(Mathf.Atan2(toMouse.y, toMouse.x) * Mathf.Rad2Deg);

        // Keys 1 to 3 map to weapon slots 1 to 3, and only one key is handled per frame.
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            EquipWeapon(1, true);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            EquipWeapon(2, true);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            EquipWeapon(3, true);
        }

        if(Input.GetButtonDown("HealSelf"))
        {
            TryHealSelf();
        }
    }

    public bool AllowAction
    {
        get
        {
            return (CurrentHealth > 0 && TownManager.Instance.CurrentHealth > 0);
        }
    }

    public void SetSurfaceType(SurfaceTypeTrigger collider)
    {
        GetComponentInChildren<FootstepTrigger>().SetSurfaceType(collider);
    }

    public void UnsetSurfaceType(SurfaceTypeTrigger collider)
    {
        GetComponentInChildren<FootstepTrigger>().UnsetSurfaceType(collider);
    }

    public void Respawn()
    {
        transform.position = SpawnPoint.position;
        CameraController.Instance.ForceSnap();
        CurrentHealth = MaxHealth;
        // Respawn removes itself, so the next death adds it exactly once again.
        Fader.Instance.OnFadeFinished -= Respawn;
        Fader.Instance.FadeIn(0.5f);
        TownManager.Instance.CurrentHealth -= TownManager.Instance.PlayerDeathHealthPenalty;
    }

    void TryHealSelf()
    {
        if(Inventory.ItemQuantities[(int)ItemType.Health] > 0)
        {
            // Spends one health item per heal; health stops at MaxHealth.
            Inventory.ItemQuantities[(int)ItemType.Health]--;
            // With 90 health and HealAmount 20, health becomes min(110, 100) = 100.
            CurrentHealth = Mathf.Min(CurrentHealth + HealAmount, MaxHealth);
            HealPlayer.PlayHealSelf();
        }
    }

    public void EquipWeapon(int index, bool playAudio)
    {
        // Locked slots are ignored, and the current weapon stays equipped.
        if(!WeaponStatus[index])
        {
            return;
        }
        for (int i = 0; i < Weapons.Length; i++)
        {
            if (Weapons[i])
            {
                // Only the chosen slot stays active; empty entries are skipped.
                Weapons[i].SetActive(i == index);
            }
        }
        if(playAudio)
        {
            switch (index)
            {
                // Slot numbers other than 1 to 3 equip without a sound.
                case 1: AkSoundEngine.PostEvent(AkSwitchToFistEvent, gameObject); break;
                case 2: AkSoundEngine.PostEvent(AkSwitchToDriverEvent, gameObject); break;
                case 3: AkSoundEngine.PostEvent(AkSwitchToHammerEvent, gameObject); break;
            }
        }
    }

    public Vector2 GetMovementDirection()
    {
        if(!AllowAction)
        {
            // Returns no movement while actions are blocked, so a dead player does not move from
            // input.
            return Vector2.zero;
        }

        return new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
    }
}
