/*
 * Player controller built on WalkerBehaviour: each frame MakeActions reads CustomInput axes to
 * walk, look, jump, interact, shoot and drop through stairs platforms, and drives automatic
 * reloading and idle speech. A shot is a single raycast limited by ammo and a cooldown, and it
 * adds kickback. While no direction is held and ammo is below full, the player reloads one shell
 * at a time after a short pause. Objects tagged interactive are tracked as they enter and leave
 * contact, and all of them are messaged on Interact. Init creates the info panel that holds the
 * speech and death controllers, so it must run before speech or death is used.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class PlayerBehaviour : WalkerBehaviour {

    /// <summary>
    /// Shot damage, ray range, pause before reloading starts, and seconds per reloaded shell.
    /// </summary>
    private const float SHOT_HARM = 1.0f;
    private const float SHOT_DISTANCE = 20f;
    private const float MAX_WAIT_TIMER = 0.5f;
    private const float SHELL_RELOAD_TIME = 0.8f;

    private static int _shotState = Animator.StringToHash("base.shot");

    /// <summary>
    /// Objects tagged interactive that are currently in contact; the collision handlers add and
    /// remove them.
    /// </summary>
    private IList<GameObject> EnteredInteractiveObjects { get; set; }

    public PlayerBehaviour()
    {
        EnteredInteractiveObjects = new List<GameObject>();
    }

    private ShotEffect _shotEffect;
    private Vector3 _shotgunPosY;
    /// <summary>
    /// Time.time of the last shot; a new shot needs more than shotTimeout seconds since then.
    /// </summary>
    private float shotLastTime = 0;

    public float timeToIdleSpeech = 8f;

    public float shotTimeout = 10;

    private GameObject guiController;

    // info panel 
    private PlayerSpeechController speech;
    private PlayerDeathController death;
    private CharacterInfoPanel infoPanel;

    // shooting animation
    private int bulletCount;
    /// <summary>
    /// Counts down the idle pause before reloading starts; held at zero while a reload is under
    /// way.
    /// </summary>
    private float reloadWaitTimer;
    private float shellReloadTimer;

    public AudioClip shootingSound;
    public AudioClip reloadingSound;
    public string[] idleSpeeches;

    //stairs platform
    private bool stairsCollisionDisabled = false;

    /// <summary>
    /// Set by the first Kill so later kills are ignored.
    /// </summary>
    private bool dead;

    protected override Dictionary<string, string> GetAnimationTransitionMap()
    {
        Dictionary<string, string> map = base.GetAnimationTransitionMap();
        map.Add("toReloading", "base.reloading");
        return map;
    }

    /// <summary>
    /// The reload animation counts as Idle, so PlayerShot treats a reloading player as idle and may
    /// fire, which stops the reload.
    /// </summary>
    protected override Dictionary<string, ActorState> GetAnimationStateMap()
    {
        Dictionary<string, ActorState> map = base.GetAnimationStateMap();
        map.Add("base.reloading", ActorState.Idle);
        return map;
    }

    public override void Init()
    {
        base.Init();
        _shotEffect = GetComponentInChildren<ShotEffect>();
        // Muzzle offset: shots start 0.12 units below the player's pivot.
        _shotgunPosY = new Vector3(0, -0.12f, 0);
        guiController = GameSingletons.GetGUIController().gameObject;
        bulletCount = GameConstants.MAX_AMMO;
        reloadWaitTimer = MAX_WAIT_TIMER;
        ResetIdle();

        infoPanel = GameSingletons.GetPrefabController().InstantiateInfoPanel();
        speech = infoPanel.speechController;
        death = infoPanel.deathController;
    }

    public override void Kill(DeathType type)
    {
        if (!dead)
        {
            base.Kill(type);
            dead = true;
            death.OnDeath(type);
        }
    }

    public void GetPoints(int points)
    {
        // Points are only logged, and only in debug builds.
        if(Debug.isDebugBuild)
            Debug.Log(string.Format("Player got {0} points", points));
    }

    /// <summary>
    /// Plays the shot effect and casts one ray up to SHOT_DISTANCE against the shoot mask. A hit on
    /// anything under the enemy container messages the hit collider, which must have an ApplyShot
    /// receiver; any other hit messages the root object, which may have no receiver.
    /// </summary>
    private void MakeShot(Vector3 pt, Vector3 dir)
    {
        _shotEffect.PlayAnimation(0f);

        RaycastHit ray;
        int shootMask = 263424;
        if (Physics.Raycast(pt, dir, out ray, SHOT_DISTANCE, shootMask))
        {
            if(ray.collider.transform.root.name == "EnemyContainer")
            {
                ray.collider.SendMessage("ApplyShot", new ShotDTO(ray.point, ray.normal, SHOT_HARM, DeathType.RifleShot));    
            }
            else
            {
                ray.collider.transform.root.SendMessage("ApplyShot", new ShotDTO(ray.point, ray.normal, SHOT_HARM, DeathType.RifleShot), SendMessageOptions.DontRequireReceiver);
            }

        }
    }

    public void PlayerShot()
    {
        // With no ammo the shot is skipped until reloading refills it.
        if (bulletCount == 0)
        {
            return;
        }

        // Shooting is allowed while idle or moving; moving first cancels horizontal motion, and
        // every other state blocks the shot.
        if (CurrentActorState != ActorState.Idle)
        {
            if (CurrentActorState == ActorState.Move)
            {
                currentMoveVector.x = 0;
            }
            else
            {
                return;
            }
        }

        if(Time.time - shotLastTime > shotTimeout)
        {
            StopReloading();

            MakeShot(transform.position + _shotgunPosY, GetLookDirection());
            shotLastTime = Time.time;
            bulletCount--;
            guiController.SendMessage("UpdateCurrentAmmo", bulletCount);
            // Kickback pushes the player opposite to the look direction.
            externalHorizontalForce = -GetLookDirection().x * GameConstants.KICKBACK_POWER;
            audio.PlayOneShot(shootingSound);
        }
    }

    private void PlayerInteract()
    {
        foreach (GameObject obj in EnteredInteractiveObjects)
        {
            obj.SendMessage("OnInterraction", gameObject);
        }
    }

    /// <summary>
    /// Called each frame while reloading. It switches to the reload animation once, then adds one
    /// shell whenever shellReloadTimer drops below zero and restarts the timer at
    /// SHELL_RELOAD_TIME, so about one shell arrives every 0.8 s. It does not check the ammo cap
    /// itself; MakeActions stops calling it once ammo is full.
    /// </summary>
    private void Reloading()
    {
        if(CurrentIdleAnimationTransition != "toReloading")
        {
            DoAnimationAction("toReload");
            SwitchAnimationState("toReloading");
        }

        if(shellReloadTimer >= 0)
        {
            shellReloadTimer -= Time.deltaTime;
        }
        else
        {
            audio.PlayOneShot(reloadingSound);
            bulletCount++;
            guiController.SendMessage("UpdateCurrentAmmo", bulletCount);
            shellReloadTimer = SHELL_RELOAD_TIME;
        }
        
    }

    /// <summary>
    /// Resets the reload animation and both timers, so a reload broken off by any input starts
    /// again after the full 0.5 s pause.
    /// </summary>
    private void StopReloading()
    {
        CurrentIdleAnimationTransition = "toIdle";
        shellReloadTimer = SHELL_RELOAD_TIME;
        reloadWaitTimer = MAX_WAIT_TIMER;
    }

    public string ActorStateVisualizer;

    protected override void MakeActions()
    {
        ActorStateVisualizer = string.Format("Actor state: {0}", CurrentActorState.ToString());

        base.MakeActions();

        float horAxis = CustomInput.GetAxis("Horizontal");

        // Holding Fire ignores horizontal input unless the player is falling, so the player stands
        // still to shoot.
        if (CustomInput.GetAxis("Fire") > 0 && CurrentActorState != ActorState.Fall)
        {
            horAxis = 0;
        }

        if (horAxis > 0)
        {
            ResetIdle();
            MoveRight();
        }
        else if (horAxis < 0)
        {
            ResetIdle();
            MoveLeft();
        }

        float vertAxis = CustomInput.GetAxis("Vertical");

        if (vertAxis > 0)
        {
            ResetIdle();
            LookUp();
        }
        else if (vertAxis < 0)
        {
            ResetIdle();
            LookDown();
        }

        // Reloading runs only with no directional input, ammo below MAX_AMMO, and the player
        // either idle or already in the reload action; any other case resets it.
        if (vertAxis == 0 && horAxis == 0 &&
            bulletCount != GameConstants.MAX_AMMO && (CurrentActorState == ActorState.Idle ||
            (CurrentActorState == ActorState.Action && lastActionTransition == "toReload")))
        {
            reloadWaitTimer -= Time.deltaTime;
            if(reloadWaitTimer <= 0)
            {
                Reloading();
                // Holding the timer at zero keeps Reloading running every frame once the pause has
                // passed.
                reloadWaitTimer = 0;
            }
            else
            {
                SwitchAnimationState("toIdle");
            }
            
        }
        else
        {
            StopReloading();
        }

        bool isJumping = CustomInput.GetAxis("Jump") > 0;
        if (isJumping)
        {
            StopReloading();
            ResetIdle();
            Jump();
        }

        if (CustomInput.GetAxis("Interact") > 0)
        {
            ResetIdle();
            PlayerInteract();
        }

        // Fire is ignored on a frame where Jump is held.
        if (CustomInput.GetAxis("Fire") > 0 && !isJumping)
        {
            ResetIdle();
            PlayerShot();
            
        }

        // Stairs collision is disabled once when Fall is pressed and enabled again once when it is
        // released, not resent every frame.
        if (CustomInput.GetAxis("Fall") > 0)
        {
            ResetIdle();
            if (!stairsCollisionDisabled)
            {
                SendDisableStairsCollisionMessage();
                stairsCollisionDisabled = true;
            }
        }
        else
        {
            if (stairsCollisionDisabled)
            {
                SendEnableStairsCollisionMessage();
                stairsCollisionDisabled = false;
            }
        }
        // Each action above resets idleTimer; if none happens for timeToIdleSpeech seconds, an
        // idle line is shown and the countdown restarts.
        idleTimer -= Time.deltaTime;
        if (idleTimer <= 0)
        {
            OnIdle();
            ResetIdle();
        }
    }

    public override void OnCollision(Collider collider)
    {
        base.OnCollision(collider);
        if (collider.tag == InteractiveObject.INTERACTIVE_OBJECT_TAG)
        {
            EnteredInteractiveObjects.Add(collider.gameObject);
        }
    }

    public override void OnCollisionEnded(Collider collider)
    {
        base.OnCollision(collider);

        if (collider.tag == InteractiveObject.INTERACTIVE_OBJECT_TAG)
        {
            EnteredInteractiveObjects.Remove(collider.gameObject);
        }
    }

    public void Say(string phrase)
    {
        speech.ShowSpeech(phrase);
    }

    private float idleTimer;

    private void ResetIdle()
    {
        idleTimer = timeToIdleSpeech;
    }

    private void OnIdle()
    {
        // Picks a random entry of idleSpeeches as a localization key and shows its text.
        speech.ShowSpeech(Localization.instance.Get(idleSpeeches[UnityEngine.Random.Range(0, idleSpeeches.Length)]));
    }

    public override void OnPostProgress()
    {
        base.OnPostProgress();
        // Keeps the info panel at the player's position after each update.
        infoPanel.transform.position = transform.position;
    }
}
