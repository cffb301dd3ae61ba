/*
 * Drives the player character: it loads each weapon's saved ammo count at start. Then, on every
 * frame that is not paused and comes after the round countdown, it polls the Fire2 button and
 * sends the input to an attack method chosen by the active gun name in WeaponGuns. Those methods
 * spawn projectile prefabs, push them toward the side the player faces, schedule their
 * destruction, and decrement that weapon's count. facingRight, set by FlipPlayer, picks the
 * direction of every shot, and trans/transShell, chosen at the top of Update, give the spawn
 * points used by Fire, IronsuitAttack and the shell coroutine. While robotActive is set, every
 * weapon branch fires IronsuitAttack instead, and enemy hits drain the suit. Trigger contacts
 * apply enemy damage and collect tokens and chips, and MovePlayer moves the body with the joystick
 * inside fixed bounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

[System.Serializable]
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Hides the inherited transform member. Reads return gameObject.transform, so the clamping in
    /// MovePlayer and the scale flip in FlipPlayer act on this object's own Transform.
    /// </summary>
    public new Transform transform
    {
        get { return this.gameObject.transform; }
        set { Debug.LogWarning("Transform is setting"); transform = value; }
    }
    public float moveSpeed = 2f;
    /// <summary>
    /// Backing field for MeleSelected. It starts true, so the Attack() call at the end of Start
    /// takes the melee path. Only the property setter toggles meleSelect/gunSelect, so those
    /// objects are not switched at startup.
    /// </summary>
    private bool _meleSelected = true;
    
    /// <summary>
    /// Fire rates are seconds between shots. Each attack method stores Time.time plus its rate in
    /// the matching fire-time field, and Update refuses to fire until Time.time passes it. For
    /// example, the SMG's 0.2 allows at most five shots per second while Fire2 is held.
    /// </summary>
    public float smgFireRate = 0.2f;
    public float galilFireRate = 0.3f;
    public float minigunFireRate = 0.3f;
    /// <summary>
    /// At 0.01 s this is shorter than a typical frame, so with Fire2 held each frame passes the
    /// chainsaw cooldown and costs one unit: about 60 units a second at 60 fps.
    /// </summary>
    public float chainsawFireRate = 0.01f;
    public float lasergunFireRate = 0.3f;
    /// <summary>
    /// Added to moveSpeed in MovePlayer. With both at their defaults the step is 2 units per second
    /// at full joystick deflection.
    /// </summary>
    public float boostSpeed = 0f;

    /// <summary>
    /// Units per second for the chopper's vertical travel. ChopperDown sets it to 0 on landing and
    /// ChopperUp sets it back to 5 on each call.
    /// </summary>
    public float chopperSpeed = 5f;
   
    public bool magnetBooster;

    public CameraFollow cameraFollow;
    public VirtualJoystick joystick;
    public Transform bloodSplatSpawnPoint;


    //Bullets
    public int bulletAmount;
    /// <summary>
    /// Like bulletAmount above, each count is loaded in Start from saved preferences. The matching
    /// attack method lowers it, and Update checks it is above zero before calling that method
    /// outside the iron suit.
    /// </summary>
    public int smgBulletAmount;
    public int awpBulletAmount;
    public int grenadeAmount;
    public int flashbombAmount;
    public int m3BulletAmount;
    public int galilBulletAmount;
    public int dualGunBulletAmount;
    public int chainsawBulletAmount;
    public int m3goldBulletAmount;
    public int minigunBulletAmount;
    public int lasergunBulletAmount;
    public int m3superBulletAmount;
    public int bazookaBulletAmount;
    public int ak47BulletAmount;
    public int m16BulletAmount;
    public int littleFriendBulletAmount;
    public int m41aBulletAmount;
    public int flamethrowerBulletAmount;

    

    // Shooting Time
    public float smgFireTime = 0f;
    /// <summary>
    /// Fire times are absolute Time.time stamps, not durations. A starting value of 0 lets the
    /// first shot go off immediately.
    /// </summary>
    public float galilFireTime = 0f;
    public float minigunFireTime = 0f;
    public Transform minigunBulletSpawn;
    public float chainsawFireTime = 0f;
    /// <summary>
    /// Enabled while Fire2 is held with the chainsaw and ammo remains, and disabled on release.
    /// This collider, not ChainsawAttack, is what touches enemies.
    /// </summary>
    public Collider2D chainsawCollider;
    public float lasergunFireTime = 0f;
    /// <summary>
    /// Shared with FlamethrowerAttack, which spawns this same prefab at lasergunBulletSpawn with a
    /// shorter lifetime.
    /// </summary>
    public GameObject lasergunBullet;
    public Transform lasergunBulletSpawn;
    /// <summary>
    /// Overwritten in Start with GameManager's stored HP. A value at or below zero triggers the
    /// death sequence in Update and stops movement and firing.
    /// </summary>
    public float playerHealth = 100f;
    /// <summary>
    /// Acts both as a damage multiplier and as a gate. OnTriggerEnter2D applies enemy hits only
    /// when this equals exactly 1f, so any other value makes the player ignore those triggers.
    /// Start resets it to 1.
    /// </summary>
    public float playerDamageTake = 1f;
    public int playerCoins;
    public float extraAttackDamage = 0f;
    public GameObject playerBloodSplat;
    

    //Bullet Shell
    public GameObject bulletShellPrefab;
    /// <summary>
    /// BulletShellSPawn uses this prefab when the player faces right and bulletShellPrefab when
    /// facing left.
    /// </summary>
    public GameObject bulletShellLeftPrefab;
    public Transform bulletShellSpawnPoint;
    /// <summary>
    /// Used as the shell spawn point for every gun except Glock18 while the suit is off.
    /// </summary>
    public Transform bulletShellSpawnPoint2;

    //Mele Weapons
   
    public GameObject sword;

    //Gun Wepons
    public GameObject gun;
    public GameObject gun2;
    /// <summary>
    /// Projectile shared by most firearms and by the iron suit. Each caller sets its own impulse
    /// and lifetime.
    /// </summary>
    public GameObject bulletPrefab;

    // Chopper
    public GameObject chopper;
    /// <summary>
    /// Activated by ChopperDown once the chopper reaches its landing height.
    /// </summary>
    public GameObject chopperPortal;
    public GameObject chopperGfx;

    // Bullet Spawn
    public Transform bulletSpawn;


    // Animator
    public Animator playerAnimator;
    public Animator bgAnimator;

    /// <summary>
    /// Recomputed on every MovePlayer call from the joystick axes and passed to whichever animator
    /// is in use.
    /// </summary>
    public bool isWalking;
    /// <summary>
    /// Decides the impulse sign and the left/right prefab for every projectile. Only FlipPlayer
    /// changes it, flipping the x scale at the same time.
    /// </summary>
    public bool facingRight = true;
    public bool chopperDown;
    public CameraShaker cameraShake;

    
    /// <summary>
    /// When true, each weapon branch in Update calls IronsuitAttack, which spends no ammo. Enemy
    /// damage then goes to ironsuit.health instead of playerHealth.
    /// </summary>
    public bool robotActive;
    public Animator ironsuitAnim;
    public Transform ironsuitBulletSpawn;
    public Transform ironsuitBulletShellSpawn;
    /// <summary>
    /// Spawn points read by Fire and IronsuitAttack (trans) and by BulletShellSPawn (transShell).
    /// Update reassigns them at the start of each active frame.
    /// </summary>
    public Transform trans;
    public Transform transShell;
    public IronSuit ironsuit;
    /// <summary>
    /// Cooldown stamp for IronsuitAttack, checked only in the held-button weapon branches.
    /// </summary>
    public float ironsuitFireTime;
    public float ironSuitFireRate = 0.1f;
    public float ironsuitHealth;
    public float ironsuitDamage;

    


    //AWP
    public Transform awpBulletSpawn;
    /// <summary>
    /// Seconds Fire2 has been held with the AWP. On release, a shot fires only if it reached 0.5,
    /// and it then resets to 0.
    /// </summary>
    public float aimTime;

    // Grenade
    public GameObject leftGrenadePrefab;
    public GameObject rightGrenadePrefab;
    public Transform grenadeThrownPosition;
    public float grenadeThrowRate = 1f;
    /// <summary>
    /// Set by GrenadeAttack to Time.time + grenadeThrowRate. Update will not start another throw
    /// animation before that time.
    /// </summary>
    public float grenadeThrowTime;

    // Flashbomb
    public GameObject leftFlashbombPrefab;
    public GameObject rightFlashbombPrefab;
    /// <summary>
    /// True only during the timed window in ActiveFlash, from 1.6 s after the throw until the
    /// configured duration ends.
    /// </summary>
    public bool flashbombActive;
    /// <summary>
    /// Seconds before the next flashbomb may be started, applied through flashbombThrowTime.
    /// </summary>
    public float flashbombThroRate = 2f;
    public float flashbombThrowTime;

    //DualGun

    public Transform dualGun1;
    public Transform dualGun2;
    /// <summary>
    /// Picks which of the two gun barrels fires next. DualGunAttack flips it after every shot so
    /// the barrels alternate.
    /// </summary>
    public bool dualGunShootFirst = true;
    public float dualFireRate = 0.5f;
    public float dualFireTime;

    //Bazooka
    public float bazookaFireTime;
    public float bazookaFireRate = 1.5f;
    public GameObject bazookaPrefabLeft;
    public GameObject bazookaPrefabRight;
    public Transform bazookaSpawnPoint;

    //Little Fremd
    public float littleFriendFireTime;
    /// <summary>
    /// Has no initializer, so unless set in the Inspector it is 0. The cooldown then only requires
    /// a new Time.time, and the button-down check limits firing to one shot per press.
    /// </summary>
    public float littleFriendFireRate;
    public GameObject littlefriendAmmoPrefab;

    //AK47
    public float ak47FireTime;
    public float ak47FireRate = 0.1f;
    public float m16FireTime;
    /// <summary>
    /// m16FireRate and m41aFireRate also have no initializer. At 0, the held-button branches may
    /// fire on every frame whose Time.time exceeds the last stamp.
    /// </summary>
    public float m16FireRate;
    public float m41aFireTime;
    public float m41aFireRate;

    //Flamethrower
    public float flamethrowerFireTime;
    public float flamethrowerFireRate = 0.3f;

    //Casinochips
    public int casinoChips;





   




    // Start is called before the first frame update
    void Start()
    {
        // Uses the same preference key that the CasinoChips pickup in OnTriggerEnter2D writes, so
        // collected chips carry over between sessions.
        casinoChips = PlayerPrefs.GetInt("FreeSpins");
        // Each count reads the key "GUN_<name>_CLIP", where name comes from the gun's
        // Configurations entry. If no value was saved, that entry's clip size is the default. The
        // same pattern repeats for every weapon below.
        bulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[(int)GUN_TYPE.Glock18].name), Configurations.Instance.gunData[(int)GUN_TYPE.Glock18].clip);
        smgBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[(int)GUN_TYPE.SMG].name), Configurations.Instance.gunData[(int)GUN_TYPE.SMG].clip);
        awpBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[(int)GUN_TYPE.AWP].name), Configurations.Instance.gunData[(int)GUN_TYPE.AWP].clip);
        grenadeAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[(int)GUN_TYPE.Grenade].name), Configurations.Instance.gunData[(int)GUN_TYPE.Grenade].clip);
        flashbombAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[(int)GUN_TYPE.Flashbomb].name), Configurations.Instance.gunData[(int)GUN_TYPE.Flashbomb].clip);
        m3BulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[(int)GUN_TYPE.M3].name), Configurations.Instance.gunData[(int)GUN_TYPE.M3].clip);
        galilBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[(int)GUN_TYPE.Galil].name), Configurations.Instance.gunData[(int)GUN_TYPE.Galil].clip);
        dualGunBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[(int)GUN_TYPE.DualGun].name), Configurations.Instance.gunData[(int)GUN_TYPE.DualGun].clip);
        chainsawBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[(int)GUN_TYPE.Chainsaw].name), Configurations.Instance.gunData[(int)GUN_TYPE.Chainsaw].clip);
        m3goldBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[(int)GUN_TYPE.M3Gold].name), Configurations.Instance.gunData[(int)GUN_TYPE.M3Gold].clip);
        minigunBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[(int)GUN_TYPE.Minigun].name), Configurations.Instance.gunData[(int)GUN_TYPE.Minigun].clip);
        lasergunBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[(int)GUN_TYPE.Lasergun].name), Configurations.Instance.gunData[(int)GUN_TYPE.Lasergun].clip);
        m3superBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[(int)GUN_TYPE.M3Super].name), Configurations.Instance.gunData[(int)GUN_TYPE.M3Super].clip);
        bazookaBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[(int)GUN_TYPE.Bazooka].name), Configurations.Instance.gunData[(int)GUN_TYPE.Bazooka].clip);
        ak47BulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[(int)GUN_TYPE.AK47].name), Configurations.Instance.gunData[(int)GUN_TYPE.AK47].clip);
        m16BulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[(int)GUN_TYPE.M16].name), Configurations.Instance.gunData[(int)GUN_TYPE.M16].clip);
        littleFriendBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[(int)GUN_TYPE.LittleFriend].name), Configurations.Instance.gunData[(int)GUN_TYPE.LittleFriend].clip);
        m41aBulletAmount = PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[(int)GUN_TYPE.M41A].name), Configurations.Instance.gunData[(int)GUN_TYPE.M41A].clip);
        flamethrowerBulletAmount= PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[(int)GUN_TYPE.Flamethrower].name), Configurations.Instance.gunData[(int)GUN_TYPE.Flamethrower].clip);
        // Re-arms enemy damage. OnTriggerEnter2D only applies hits while this is exactly 1f.
        playerDamageTake = 1f;
        // Cached reference to a scene CameraShaker found by type. It is null if none exists.
        cameraShake = FindObjectOfType<CameraShaker>();
        // Health and coins are copied from GameManager, so values it holds carry into this player
        // at spawn.
        playerHealth = GameManager._instance.playerHP;
        playerCoins = GameManager._instance.playerCoins;

        // The Animator must be fetched before Attack() runs, because both Attack1 and Attack2 set
        // animator parameters.
        playerAnimator = GetComponent<Animator>();
        // _meleSelected starts true, so this call runs Attack1: the sword is shown, both guns are
        // hidden, and the melee sound and animation play once.
        Attack();
    }
    void Update()
    {
        // All input, firing, movement and the death check are skipped while paused or while
        // GameManager's round countdown is still above zero.
        if(!GameManager._instance.paused)
        {
            if(GameManager._instance.roundStartTime <=0)
            {
                if(robotActive)
                {
                    // Inside the suit, shots and shells come from the suit's own points, whatever
                    // gun is active.
                    trans = ironsuitBulletSpawn;
                    transShell = ironsuitBulletShellSpawn;                  
                }
                else if(!robotActive && WeaponGuns.activeGun == "Glock18")
                {
                    // Only the Glock18 outside the suit reassigns trans. For other guns trans
                    // keeps its previous value, except the AWP override just below.
                    trans = bulletSpawn;
                    transShell = bulletShellSpawnPoint;

                }
                else
                {
                    // Every other gun outside the suit ejects shells from the second spawn point.
                    // trans is left untouched here.
                    transShell = bulletShellSpawnPoint2;
                }

                if (WeaponGuns.activeGun == "AWP")
                {
                    // Runs after the branch above, so the AWP muzzle overrides trans even when the
                    // suit is on.
                    trans = awpBulletSpawn;
                }
                
                // Any Fire2 press calls Attack2, whatever weapon or melee state is selected. This
                // shows the gun models, sets the hold animation, and fires a single Glock18 round
                // per press.
                if(CrossPlatformInputManager.GetButtonDown("Fire2") && playerHealth > 0)
                {
                    Attack2();
                }

                //Weapon SMG
                if(CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "SMG" && Time.time > smgFireTime && !MeleSelected && playerHealth > 0)
                {
                    
                    // Held-button weapons re-enter this block every frame once their cooldown has
                    // passed. The suit path also needs its own cooldown and spends no SMG ammo.
                    if(robotActive && Time.time > ironsuitFireTime)
                    {
                        IronsuitAttack();
                    }
                    else if(!robotActive && smgBulletAmount > 0)
                    {
                        
                        // The trigger fires together with SMGFire, which sets the next smgFireTime
                        // and spends one round.
                        playerAnimator.SetTrigger("M4GunAttack");
                        SMGFire();
                    }
                    
                }

                //Weapon AWP
                if(CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "AWP" && !MeleSelected && playerHealth > 0)
                {
                    
                    // While Fire2 is held, the AWP aims rather than fires. The suit may still
                    // shoot on its cooldown alongside the aim.
                    if(robotActive && Time.time > ironsuitFireTime)
                    {
                        IronsuitAttack();
                    }
                    // Aiming slows movement to 1 and halves the animator Speed. Both are restored
                    // to 2 and 1 on release.
                    playerAnimator.SetBool("Aim", true);
                    aimTime += Time.deltaTime;
                    moveSpeed = 1f;
                    playerAnimator.SetFloat("Speed", 0.5f);
                }
                else if(CrossPlatformInputManager.GetButtonUp("Fire2") && WeaponGuns.activeGun == "AWP")
                {
                    // Example: holding for 30 frames at 60 fps gives aimTime 0.5, so release
                    // shoots. Releasing after 20 frames (about 0.33 s) only cancels the aim.
                    if(CrossPlatformInputManager.GetButtonUp("Fire2") && WeaponGuns.activeGun == "AWP" && aimTime >=0.5f && awpBulletAmount > 0)
                    {
                        AWPAttack();
                    }
                    // This cleanup runs on every AWP release, whether or not a shot fired, so the
                    // next aim starts from zero.
                    playerAnimator.SetBool("Aim", false);
                    aimTime = 0;
                    moveSpeed = 2f;
                    playerAnimator.SetFloat("Speed", 1f);
                }

                //Weapon Grenade
                if(CrossPlatformInputManager.GetButtonDown("Fire2") && WeaponGuns.activeGun == "Grenade" && Time.time > grenadeThrowTime && !MeleSelected && playerHealth > 0 )
                {
                    
                    // Button-down weapons give one suit shot per press, without checking
                    // ironsuitFireTime.
                    if(robotActive)
                    {
                        IronsuitAttack();
                    }
                    else if(!robotActive && grenadeAmount > 0)
                    {
                        // Only the animation trigger is set here. Spawning, the count decrement
                        // and the grenadeThrowTime cooldown happen in GrenadeAttack.
                        playerAnimator.SetTrigger("GrenadeThrow");
                    }

                }

                //Weapon Flashbomb
                if(CrossPlatformInputManager.GetButtonDown("Fire2") && WeaponGuns.activeGun == "Flashbomb" && Time.time > flashbombThrowTime && !MeleSelected && playerHealth > 0)
                {
                    
                    if(robotActive)
                    {
                        IronsuitAttack();
                    }
                    else if(!robotActive && flashbombAmount > 0)
                    {
                        
                        // As with the grenade, only the animation trigger is set here.
                        // FlashBombAttack does the spawn and the cooldown.
                        playerAnimator.SetTrigger("FlashbombThrow");
                    }

                }

                //Weapon M3
                if(CrossPlatformInputManager.GetButtonDown("Fire2") && WeaponGuns.activeGun =="M3" && !MeleSelected && playerHealth > 0)
                {
                    
                    // The M3 family has no cooldown stamp. GetButtonDown limits them to one
                    // three-pellet volley per press.
                    if(robotActive)
                    {
                        IronsuitAttack();
                    }

                    else if(!robotActive && m3BulletAmount>0)
                    {
                        
                        playerAnimator.SetTrigger("M3GunShoot");
                        M3Attack();
                    }

                }

                //Weapon M3 Super 90
                if (CrossPlatformInputManager.GetButtonDown("Fire2") && WeaponGuns.activeGun == "M3 Super 90" && !MeleSelected && playerHealth > 0)
                {
                    
                    // The Super 90 branch repeats the M3 pattern with its own counter and trigger
                    // name.
                    if (robotActive)
                    {
                        IronsuitAttack();
                    }
                    else if(!robotActive && m3superBulletAmount > 0) 
                    {
                        
                        playerAnimator.SetTrigger("M3Super90GunShoot");
                        M3SuperAttack();
                    }
                    
                }

                //Weapon M3 Gold
                if(CrossPlatformInputManager.GetButtonDown("Fire2") && WeaponGuns.activeGun =="M3 Gold" && !MeleSelected && playerHealth > 0)
                {
                    
                    // The Gold variant follows the same pattern, using m3goldBulletAmount.
                    if(robotActive)
                    {
                        IronsuitAttack();
                    }
                    else if(!robotActive && m3goldBulletAmount > 0)
                    { 
                        
                        playerAnimator.SetTrigger("M3GoldAttack");
                        M3GoldAttack();
                    }
                }

                //Weapon GALIL
                if(CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "Galil" && Time.time > galilFireTime && !MeleSelected && playerHealth > 0)
                {
                    
                    // Galil fires continuously while held, limited to one shot per galilFireRate
                    // (0.3 s by default).
                    if(robotActive && Time.time > ironsuitFireTime)
                    {
                        IronsuitAttack();
                    }
                    else if(!robotActive && galilBulletAmount > 0)
                    {
                        
                        playerAnimator.SetTrigger("GalilGunShoot");
                        GalilAttack();
                    }
                    
                }

                //Weapon Lasergun
                if(CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "Lasergun" && Time.time > lasergunFireTime && !MeleSelected  && playerHealth > 0)
                {
                    
                    
                    
                    // Each laser shot costs five units; see LasergunAttack.
                    if(robotActive && Time.time > ironsuitFireTime)
                    {
                        IronsuitAttack();
                    }
                    else if(!robotActive && lasergunBulletAmount>0)
                    {
                        playerAnimator.SetTrigger("LaserAttack");
                        LasergunAttack();
                    }
                }

                else if(CrossPlatformInputManager.GetButtonUp("Fire2") || MeleSelected)
                {
                    // Runs when Fire2 is released or melee is selected while the laser firing
                    // condition is false, and clears the laser animation flag only if the Lasergun
                    // is the active gun.
                    if(WeaponGuns.activeGun == "Lasergun")
                        playerAnimator.SetBool("LaserAttack", false);
                }

                //Weapon DualGun
                if(CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "Dual 96G" && Time.time > dualFireTime && !MeleSelected && playerHealth > 0)
                {
                    
                    if(robotActive && Time.time > ironsuitFireTime)
                    {
                        IronsuitAttack();
                    }
                    else if(!robotActive && dualGunBulletAmount > 0)
                    {
                        
                        DualGunAttack();
                    }
                    
                }

                

                //Weapon Chainsaw
                if(CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "Chainsaw" && !MeleSelected && playerHealth > 0)
                {
                    
                    // Outside the suit, the collider stays enabled every held frame that has ammo,
                    // even between cooldown ticks. The cooldown only limits the ammo cost and the
                    // sound.
                    if(robotActive && Time.time > ironsuitFireTime)
                    {
                        IronsuitAttack();
                    }
                    else if(!robotActive && chainsawBulletAmount > 0)
                    {
                        playerAnimator.SetTrigger("ChainsawAttack");
                        chainsawCollider.enabled = true;
                        if(Time.time > chainsawFireTime)
                        {
                            ChainsawAttack();                           
                        }
                    }
                }   
                else if(CrossPlatformInputManager.GetButtonUp("Fire2") && WeaponGuns.activeGun == "Chainsaw")
                {
                    // Releasing the button turns the damage collider off. Switching weapons while
                    // holding does not pass through here.
                    chainsawCollider.enabled = false;
                }
                //Weapon Minigun
                if (CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "Minigun" && Time.time > minigunFireTime && !MeleSelected && playerHealth > 0)
                {
                    
                    // Minigun shots are spaced by minigunFireRate, 0.3 s by default.
                    if(robotActive && Time.time > ironsuitFireTime)
                    {
                        
                        IronsuitAttack();
                               
                    }
                    else if(!robotActive && minigunBulletAmount > 0)
                    {
                        playerAnimator.SetTrigger("MinigunAttack");
                        MinigunFire();
                    }

                }
                //Bazooka
                if(CrossPlatformInputManager.GetButtonDown("Fire2") && WeaponGuns.activeGun == "Bazooka" && Time.time > bazookaFireTime && !MeleSelected && playerHealth > 0)
                {
                    
                    // One rocket per press, also limited by bazookaFireTime (1.5 s by default).
                    if(robotActive)
                    {
                        IronsuitAttack();
                    }
                    else if(!robotActive && bazookaBulletAmount > 0)
                    {
                        playerAnimator.SetTrigger("BazookaAttack");
                        BazookaAttack();
                    }
                }

                //Weapon AK47
                if (CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "AK47" && Time.time > ak47FireTime && !MeleSelected && playerHealth > 0)
                {
                    
                    // The AK47 fires one shot per ak47FireRate (0.1 s by default) while held.
                    if(robotActive && Time.time > ironsuitFireTime)
                    {
                        IronsuitAttack();
                    }
                    else if (!robotActive && ak47BulletAmount > 0)
                    {
                        
                        playerAnimator.SetTrigger("Ak47Shoot");
                        AK47Attack();
                    }
                   
                }
                //Weapon M16
                if (CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "M16" && Time.time > m16FireTime && !MeleSelected && playerHealth > 0)
                {
                    
                    // The M16 branch is like the AK47 branch but uses m16FireRate, which has no
                    // default value.
                    if(robotActive && Time.time > ironsuitFireTime)
                    {
                        IronsuitAttack();
                    }
                    else if (!robotActive && m16BulletAmount > 0)
                    {
                        
                        playerAnimator.SetTrigger("M16Shoot");
                        M16Attack();
                    }
                    
                }

                //Little Fremd
                if (CrossPlatformInputManager.GetButtonDown("Fire2") && WeaponGuns.activeGun == "Little Friend" && Time.time > littleFriendFireTime && !MeleSelected && playerHealth > 0)
                {
                    
                    // Little Friend needs a fresh press per shot and, if littleFriendFireRate is
                    // set, also waits for the cooldown.
                    if(robotActive)
                    {
                        IronsuitAttack();
                    }
                    else if(!robotActive && littleFriendBulletAmount > 0)
                    {
                        
                        playerAnimator.SetTrigger("LittleFriendShoot");
                        LittlefriendAttack();
                    }
                }

                //Weapon M41A
                if(CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "M41A" && Time.time > m41aFireTime && !MeleSelected && playerHealth > 0)
                {
                    
                    // The M41A branch is like the AK47 branch but uses m41aFireRate, which has no
                    // default value.
                    if(robotActive && Time.time > ironsuitFireTime)
                    {
                        IronsuitAttack();
                    }
                    else if(!robotActive && m41aBulletAmount > 0)
                    {
                        
                        playerAnimator.SetTrigger("M41AShoot");
                        M41AAtack();
                    }
                }

                //Weapon Flamethrower
                if(CrossPlatformInputManager.GetButton("Fire2") && WeaponGuns.activeGun == "Flamethrower" && Time.time > flamethrowerFireTime && !MeleSelected && playerHealth > 0)
                {
                    
                    // The flamethrower fires on every flamethrowerFireRate tick while held. Each
                    // tick spends one unit.
                    if(robotActive && Time.time > ironsuitFireTime)
                    {
                        IronsuitAttack();
                    }
                    else if(!robotActive && flamethrowerBulletAmount > 0)
                    {
                       
                        playerAnimator.SetTrigger("FlamethrowerShoot");
                        FlamethrowerAttack();
                    }
                    
                }

                else if(CrossPlatformInputManager.GetButtonUp("Fire2") || MeleSelected)
                {
                    // Clears the flamethrower animation flag on release or when melee is selected,
                    // but only while the Flamethrower is active.
                    if(WeaponGuns.activeGun == "Flamethrower")
                        playerAnimator.SetBool("FlamethrowerShoot", false);
                }

                // Movement runs only while alive. Weapon branches above have already run this
                // frame.
                if(this.playerHealth > 0 && GameManager._instance.roundStartTime <= 0) MovePlayer();
                // This block repeats every frame while health stays at or below zero. Each time it
                // sets the death triggers, calls SaveCoins and sets moveSpeed to 0. MovePlayer is
                // already skipped by the check above.
                if(this.playerHealth <= 0)
                {
                    playerAnimator.SetTrigger("PlayerDeath");
                    GameManager._instance.SaveCoins();
                    bgAnimator.SetTrigger("EndDeath");
                    moveSpeed = 0f;
                }
            }
        }
        
    }

    /// <summary>
    /// Snaps the player back inside the play area before applying this frame's step. A step can
    /// therefore land slightly outside a bound for one frame and is corrected on the next call.
    /// </summary>
    void MovePlayer()
    {
        // -11.8 is the top limit: any y at or above it is set to exactly -11.8. -18.2 is the
        // bottom limit and -11 the left limit. The right side has no limit.
        if(transform.position.y >= -11.8f)
        {
            transform.position = new Vector3(transform.position.x, -11.8f, transform.position.z);
        }
        if(transform.position.y <= -18.2f)
        {
            transform.position = new Vector3(transform.position.x, -18.2f, transform.position.z);
        }
        if(transform.position.x <= -11.0f)
        {
            transform.position = new Vector3(-11.0f, transform.position.y, transform.position.z);
        }

        // Joystick axes become a world-space direction on the XY plane. z stays 0, so depth never
        // changes.
        Vector3 joystickPos = new Vector3(joystick.Horizontal(), joystick.Vertical(), 0);
        
        // Example: Horizontal 1, Vertical 0, moveSpeed 2, boostSpeed 0 and deltaTime 0.02 move the
        // player 0.04 units right this frame.
        transform.position += joystickPos * Time.deltaTime * (moveSpeed + boostSpeed);
        FlipPlayer();

        // True when either axis is non-zero, so a purely vertical push also counts as walking.
        isWalking = joystick.Horizontal() != 0 || (joystick.Vertical() != 0) ? true : false;
        
        // The suit and the plain character use different parameter names ("Playerwalking" vs
        // "PlayerWalking"). Each animator gets only its own name.
        if(robotActive)
        {
            ironsuitAnim.SetBool("Playerwalking", isWalking);
        }
        else
        {
            playerAnimator.SetBool("PlayerWalking", isWalking);
        }


    }

    /// <summary>
    /// Meant to be called once per frame. It moves the chopper down by chopperSpeed × deltaTime,
    /// shows its graphics below y -9, and lands at or below -13.5.
    /// </summary>
    public void ChopperDown()
    {
        chopper.transform.Translate(Vector3.up * -chopperSpeed * Time.deltaTime);
        if(chopper.transform.position.y < -9)
        {
            chopperGfx.SetActive(true);
        }
        // Landing sets speed to 0, so further calls stop moving it. Detaching from its parent
        // keeps later parent movement from carrying it, and the portal is switched on.
        if(chopper.transform.position.y <= -13.5f)
        {
            chopperDown = true;
            chopperSpeed = 0f;
            chopper.transform.parent = null;
            chopperPortal.SetActive(true);
        }

    }
    /// <summary>
    /// Each call restores speed 5 and climbs until y passes 11, then holds. This also undoes the
    /// zero speed left by ChopperDown.
    /// </summary>
    public void ChopperUp()
    {
        chopperSpeed = 5f;
        if(chopper.transform.position.y > 11)
        {
            chopperSpeed = 0f;
        }
        chopper.transform.Translate(Vector3.up * chopperSpeed * Time.deltaTime);
    }
    /// <summary>
    /// Flips only on a sign change against the current facing. Example: facing right with
    /// Horizontal -0.5 flips the x scale from 1 to -1 and sets facingRight false. Horizontal 0
    /// leaves the facing as it was.
    /// </summary>
    private void FlipPlayer()
    {
        if((joystick.Horizontal() > 0 && !facingRight) || joystick.Horizontal() < 0 && facingRight)
        {
            facingRight = !facingRight;
            Vector2 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;
         }
    }

    /// <summary>
    /// Setting this shows meleSelect and hides gunSelect, or the reverse. Both objects must be
    /// assigned before the setter is used.
    /// </summary>
    public bool MeleSelected
    {
        get { return _meleSelected; }
        set{
            _meleSelected = value;
            meleSelect.SetActive(_meleSelected);
            gunSelect.SetActive(!_meleSelected);
            }
    }
    public GameObject meleSelect, gunSelect;
    /// <summary>
    /// Clears GunHold first so the gun-holding pose does not linger. When melee is chosen and
    /// meleSelect is assigned, it swings immediately.
    /// </summary>
    public void SetAttack(bool mele)
    {
        playerAnimator.SetBool("GunHold",false);
        
        MeleSelected = mele; 
        if(meleSelect != null && mele){
            Attack1();
        }
    }
    /// <summary>
    /// Routes a general attack to melee (Attack1) or gun handling (Attack2) according to
    /// MeleSelected.
    /// </summary>
    public void Attack(){
        if(MeleSelected){
            Attack1();
        }
        else{

            Attack2();
        }
    }
    /// <summary>
    /// Shows the sword and hides both guns before the swing.
    /// </summary>
    public void Attack1()
    {
        sword.SetActive(true);
        gun.SetActive(false);
        gun2.SetActive(false);
        // Uses >= 0, so a player at exactly 0 health still plays the melee sound and animation.
        if(playerHealth >= 0)
        {
            AudioManager._instance.PlaySound("MeleeAttack");
            // The suit has a single melee animation. Outside it, the melee weapon name picks the
            // trigger, and names other than Bat, Hammer and Knife play only the sound.
            if(robotActive)
            {
                ironsuitAnim.SetTrigger("RoboMeleeAttack");
            }
            else
            {
                switch(WeaponMelee.meleeweaponName)
                {
                    case "Bat":
                        playerAnimator.SetTrigger("BatAttack");
                        break;
                    case "Hammer":
                        playerAnimator.SetTrigger("HammerAttack");
                        break;
                    case "Knife":
                        playerAnimator.SetTrigger("KnifeAttack");
                        break;
                }
            }
            
            
        }
            
    }
    /// <summary>
    /// Shows the guns and sets the hold pose. Only Glock18 actually fires from here; other guns
    /// fire from their own branches in Update.
    /// </summary>
    public void Attack2()
    {
        gun.SetActive(true);
        gun2.SetActive(true);
        sword.SetActive(false);

        // When sameHands is set, both hold flags are cleared. Otherwise the chainsaw gets its
        // running pose and every other gun gets GunHold.
        if (!WeaponGuns.sameHands)
        {
            if (WeaponGuns.activeGun == "Chainsaw")
            {
                playerAnimator.SetBool("ChainsawRunning", true);
            }
            else
            {
                playerAnimator.SetBool("GunHold", true);
            }
            
        }
        else if (WeaponGuns.sameHands)
        {
            playerAnimator.SetBool("GunHold", false);
            playerAnimator.SetBool("ChainsawRunning", false);
        }

        switch(WeaponGuns.activeGun)
        {
            case "Glock18":
                if(bulletAmount > 0)
                {
                    Fire();
                }
                else
                {
                    AudioManager._instance.PlaySound("OutAmmo");
                }
                break;

        }
    }
    /// <summary>
    /// Fires one sniper round from awpBulletSpawn with a 50-unit impulse toward the facing side.
    /// The round lives 5.1 s, much longer than other bullets.
    /// </summary>
    public void AWPAttack()
    {
        if( awpBulletAmount > 0)
        {
            playerAnimator.SetTrigger("AWPShoot");
            AudioManager._instance.PlaySound("Sniper");
            GameObject bulletObj =  Instantiate(bulletPrefab, awpBulletSpawn.position, Quaternion.identity );
            StartCoroutine(BulletShellSPawn());
            if (facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
            }
            else if (!facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
            }
            Destroy(bulletObj,5.1f);
            awpBulletAmount--;
            // Records in GameManager that the AWP has been fired this session.
            GameManager._instance.useAWP =true;
        }
        else
        {
            AudioManager._instance.PlaySound("OutAmmo");
        }

    }
    /// <summary>
    /// A three-pellet volley: pellets spawn 1.5 units below, at, and above the AWP muzzle, all
    /// pushed the same way. They last only 0.1 s, which limits their range.
    /// </summary>
    public void M3Attack()
    {
        if(m3BulletAmount > 0)
        {
            AudioManager._instance.PlaySound("M3");
            Vector3 topPos = new Vector3(0f, 1.5f, 0f);
            GameObject bulletObj = Instantiate(bulletPrefab, awpBulletSpawn.position - topPos, Quaternion.identity);
            GameObject bulletObj2 = Instantiate(bulletPrefab, awpBulletSpawn.position , Quaternion.identity);
            GameObject bulletObj3 = Instantiate(bulletPrefab, awpBulletSpawn.position + topPos, Quaternion.identity);
            if(facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
                bulletObj2.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
                bulletObj3.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
            }
            else if(!facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
                bulletObj2.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
                bulletObj3.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
            }
            Destroy(bulletObj, 0.1f);
            Destroy(bulletObj2, 0.1f);
            Destroy(bulletObj3, 0.1f);
            // One volley costs one round, however many pellets it spawns.
            m3BulletAmount--;
            GameManager._instance.useM3 =true;
        }
        else
        {
            AudioManager._instance.PlaySound("OutAmmo");
        }
    }
    /// <summary>
    /// Same volley as M3Attack, drawn from m3superBulletAmount. It does not set a GameManager usage
    /// flag.
    /// </summary>
    public void M3SuperAttack()
    {
        if(m3superBulletAmount > 0)
        {
            AudioManager._instance.PlaySound("M3");
            Vector3 topPos = new Vector3(0f, 1.5f, 0f);
            GameObject bulletObj = Instantiate(bulletPrefab, awpBulletSpawn.position - topPos, Quaternion.identity);
            GameObject bulletObj2 = Instantiate(bulletPrefab, awpBulletSpawn.position, Quaternion.identity);
            GameObject bulletObj3 = Instantiate(bulletPrefab, awpBulletSpawn.position + topPos, Quaternion.identity);
            if(facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
                bulletObj2.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
                bulletObj3.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
            }
            else if (!facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
                bulletObj2.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
                bulletObj3.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
            }

            Destroy(bulletObj, 0.1f);
            Destroy(bulletObj2, 0.1f);
            Destroy(bulletObj3, 0.1f);
            m3superBulletAmount--;
        }
        else
        {
            AudioManager._instance.PlaySound("OutAmmo");
        }
        
    }
    /// <summary>
    /// Same volley as M3Attack, drawn from m3goldBulletAmount.
    /// </summary>
    public void M3GoldAttack()
    {
        if(m3goldBulletAmount  > 0)
        {
            AudioManager._instance.PlaySound("M3");
            Vector3 topPos = new Vector3(0f, 1.5f, 0f);
            GameObject bulletObj = Instantiate(bulletPrefab, awpBulletSpawn.position - topPos, Quaternion.identity);
            GameObject bulletObj2 = Instantiate(bulletPrefab, awpBulletSpawn.position , Quaternion.identity);
            GameObject bulletObj3 = Instantiate(bulletPrefab, awpBulletSpawn.position + topPos, Quaternion.identity);
            if(facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
                bulletObj2.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
                bulletObj3.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
            }
            else if(!facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
                bulletObj2.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
                bulletObj3.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
            }
            Destroy(bulletObj, 0.1f);
            Destroy(bulletObj2, 0.1f);
            Destroy(bulletObj3, 0.1f);
            m3goldBulletAmount--;
            // Plays the out-of-ammo cue right after the volley that empties the weapon, as well as
            // on presses made when it is already empty.
            if(m3goldBulletAmount <= 0)
            {
                AudioManager._instance.PlaySound("OutAmmo");
            }

        }
        else
        {
            AudioManager._instance.PlaySound("OutAmmo");
        }
    }

    /// <summary>
    /// Throws one grenade from grenadeThrownPosition, using the prefab that matches the facing
    /// side, and starts the grenade cooldown.
    /// </summary>
    public void GrenadeAttack()
    {
        if(grenadeAmount > 0)
        { 
            // The cooldown is set before spawning, so the Update check blocks another throw for
            // grenadeThrowRate seconds (1 s by default).
            grenadeThrowTime = Time.time + grenadeThrowRate;
            if(facingRight)
            {
                Instantiate(rightGrenadePrefab, grenadeThrownPosition.position, Quaternion.identity);
            }
            else if(!facingRight)
            {
                Instantiate(leftGrenadePrefab, grenadeThrownPosition.position, Quaternion.identity);
            }
            grenadeAmount--;
            if (grenadeAmount <= 0)
            {
                AudioManager._instance.PlaySound("OutAmmo");
            }
        }
        else
        {
            AudioManager._instance.PlaySound("OutAmmo");
        }

    }

    /// <summary>
    /// Throws one flashbomb with the facing-side prefab, starts the cooldown, and launches
    /// ActiveFlash to time the effect. With no flashbombs left it does nothing.
    /// </summary>
    public void FlashBombAttack()
    {
        if(flashbombAmount > 0)
        {
            flashbombThrowTime = Time.time + flashbombThroRate;
            if(facingRight)
            {
                Instantiate(rightFlashbombPrefab, grenadeThrownPosition.position, Quaternion.identity);
            }
            else if(!facingRight)
            {
                Instantiate(leftFlashbombPrefab, grenadeThrownPosition.position, Quaternion.identity);
            }
            flashbombAmount--;
            if (flashbombAmount <= 0)
            {
                AudioManager._instance.PlaySound("OutAmmo");
            }
            StartCoroutine(ActiveFlash());
            
        }
    }
   /// <summary>
   /// Marks the flash as active after a 1.6 s delay and plays its sound.
   /// </summary>
   IEnumerator ActiveFlash()
    {
        yield return new WaitForSeconds(1.6f);
        AudioManager._instance.PlaySound("Flashbomb");
        flashbombActive = true;
        // The active window lasts a number of seconds taken from the flashbomb's saved
        // "GUN_<name>_DAMAGE" value, or the configured damage when none is saved. The int is used
        // directly as seconds.
        yield return new WaitForSeconds(PlayerPrefs.GetInt(string.Format("GUN_{0}_DAMAGE", Configurations.Instance.gunData[(int)GUN_TYPE.Flashbomb].name), Configurations.Instance.gunData[(int)GUN_TYPE.Flashbomb].damage));
        
        flashbombActive = false;
    }
    /// <summary>
    /// One SMG round from bulletSpawn, not from trans. Its 0.1 s lifetime keeps the bullet
    /// short-ranged.
    /// </summary>
    public void SMGFire()
    {
        if(smgBulletAmount > 0)
        {
            smgFireTime = Time.time + smgFireRate;
            AudioManager._instance.PlaySound("SMG");

            GameObject bulletObj = Instantiate(bulletPrefab, bulletSpawn.transform.position, Quaternion.identity);
            if(facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
            }
            else if (!facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
            }
            Destroy(bulletObj, 0.1f);

            smgBulletAmount--;
            if (smgBulletAmount <= 0)
            {
                AudioManager._instance.PlaySound("OutAmmo");
            }
        }
        else
        {
            AudioManager._instance.PlaySound("OutAmmo");
        }
        
    }
    /// <summary>
    /// One laser bolt every lasergunFireRate seconds, living 0.5 s.
    /// </summary>
    public void LasergunAttack()
    {
        if(lasergunBulletAmount > 0)
        {
            AudioManager._instance.PlaySound("Laser");
            lasergunFireTime = Time.time + lasergunFireRate;
            GameObject gunLaserObj = Instantiate(lasergunBullet, lasergunBulletSpawn.position, Quaternion.identity);
            if(facingRight)
            {
                gunLaserObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
            }
            else if(!facingRight)
            {
                gunLaserObj.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
            }
            Destroy(gunLaserObj, 0.5f);
            // Each shot costs five units. Example: with 3 left one more shot fires and leaves -2,
            // after which every > 0 check blocks firing.
            lasergunBulletAmount -= 5;
        }
        else
        {
            AudioManager._instance.PlaySound("OutAmmo");
        }

    }
    /// <summary>
    /// Spawns the laser prefab at the laser muzzle as a flame puff, one per flamethrowerFireRate
    /// tick.
    /// </summary>
    public void FlamethrowerAttack()
    {
        if(flamethrowerBulletAmount > 0)
        {
            AudioManager._instance.PlaySound("Flamethrower");
            flamethrowerFireTime = Time.time + flamethrowerFireRate;
            GameObject gunLaserObj = Instantiate(lasergunBullet, lasergunBulletSpawn.position, Quaternion.identity);
            if(facingRight)
            {
                gunLaserObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
            }
            else if(!facingRight)
            {
                gunLaserObj.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
            }
            // The 0.07 s lifetime keeps each puff very short-ranged.
            Destroy(gunLaserObj, 0.07f);
            flamethrowerBulletAmount --;
        }
        else
        {
            AudioManager._instance.PlaySound("OutAmmo");
        }

    }
    /// <summary>
    /// Launches a rocket using the left or right prefab with a 10-unit impulse, weaker than the 50
    /// used for bullets. No destroy timer is set here.
    /// </summary>
    public void BazookaAttack()
    {
        if(bazookaBulletAmount > 0 )
        {
            bazookaFireTime = Time.time + bazookaFireRate;          
            if(facingRight)
            {
                GameObject bullet = Instantiate(bazookaPrefabRight, bazookaSpawnPoint.position, Quaternion.identity);
                bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 10.0f,ForceMode2D.Impulse);
            } 
            else if(!facingRight)
            {
                GameObject bullet = Instantiate(bazookaPrefabLeft, bazookaSpawnPoint.position, Quaternion.identity);
                bullet.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 10.0f, ForceMode2D.Impulse);
            }
                 
            bazookaBulletAmount--;
        }
        else
        {
            Debug.Log("Out Ammo");
            AudioManager._instance.PlaySound("OutAmmo");
        }
        
    }
    /// <summary>
    /// One minigun round from its own spawn point, living 0.15 s. The last round also plays the
    /// out-of-ammo cue.
    /// </summary>
    public void MinigunFire()
    {
        if(minigunBulletAmount > 0)
        {
            AudioManager._instance.PlaySound("Minigun");
            minigunFireTime = Time.time + minigunFireRate;
            GameObject bulletObj = Instantiate(bulletPrefab, minigunBulletSpawn.position, Quaternion.identity);
            if(facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50 , ForceMode2D.Impulse);
            }
            else if(!facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50 , ForceMode2D.Impulse);
            }
            Destroy(bulletObj, 0.15f);
            minigunBulletAmount -- ;
            if (minigunBulletAmount <= 0)
            {
                AudioManager._instance.PlaySound("OutAmmo");
            }
        }
        else
        {
            AudioManager._instance.PlaySound("OutAmmo");
        }

    }
    /// <summary>
    /// One Galil round from the AWP muzzle, living 0.3 s. No shell is ejected.
    /// </summary>
    public void GalilAttack()
    {
        if(galilBulletAmount > 0)
        {
            AudioManager._instance.PlaySound("Galil");
            galilFireTime = Time.time + galilFireRate;
            GameObject bulletObj = Instantiate(bulletPrefab, awpBulletSpawn.position, Quaternion.identity);
            if(facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
            }
            else if (!facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
            }
            Destroy(bulletObj, 0.3f);
            galilBulletAmount--;
        }
        else
        {
            AudioManager._instance.PlaySound("OutAmmo");
        }
        

    }
    /// <summary>
    /// One AK47 round from the AWP muzzle. BulletShellSPawn drops a shell 0.1 s later from whatever
    /// transShell holds then.
    /// </summary>
    public void AK47Attack()
    {
        if(ak47BulletAmount > 0)
        {
            AudioManager._instance.PlaySound("AK47");
            ak47FireTime = Time.time + ak47FireRate;
            StartCoroutine(BulletShellSPawn());
            GameObject bulletObj = Instantiate(bulletPrefab, awpBulletSpawn.position, Quaternion.identity);
            if(facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
            }
            else if (!facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
            }
            Destroy(bulletObj, 0.3f);
            ak47BulletAmount--;
        }
        else
        {
            AudioManager._instance.PlaySound("OutAmmo");
        }                  
    }
   
    /// <summary>
    /// Same as AK47Attack, but with the M16 counter and cooldown. It plays the "AK47" sound.
    /// </summary>
    public void M16Attack()
    {
        if(m16BulletAmount > 0)
        {
            AudioManager._instance.PlaySound("AK47");
            m16FireTime = Time.time + m16FireRate;
            StartCoroutine(BulletShellSPawn());
            GameObject bulletObj = Instantiate(bulletPrefab, awpBulletSpawn.position, Quaternion.identity);
            if(facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
            }
            else if (!facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
            }
            Destroy(bulletObj, 0.3f);
            m16BulletAmount--;
        }
        else
        {
            AudioManager._instance.PlaySound("OutAmmo");
        } 
    }
    /// <summary>
    /// Same as AK47Attack, but with the M41A counter, cooldown and sound.
    /// </summary>
    public void M41AAtack()
    {
        if(m41aBulletAmount > 0)
        {
            AudioManager._instance.PlaySound("M41A");
            m41aFireTime = Time.time + m41aFireRate;
            StartCoroutine(BulletShellSPawn());
            GameObject bulletObj = Instantiate(bulletPrefab, awpBulletSpawn.position, Quaternion.identity);
            if(facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
            }
            else if (!facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
            }
            Destroy(bulletObj, 0.3f);
            m41aBulletAmount--;
        }
        else
        {
            AudioManager._instance.PlaySound("OutAmmo");
        }                  
    }
    /// <summary>
    /// Fires littlefriendAmmoPrefab from the AWP muzzle. It plays no sound and sets no destroy
    /// timer.
    /// </summary>
    public void LittlefriendAttack()
    {
        if(littleFriendBulletAmount > 0)
        {
            littleFriendFireTime = Time.time + littleFriendFireRate;
            GameObject bulletObj = Instantiate(littlefriendAmmoPrefab, awpBulletSpawn.position, Quaternion.identity);
            if(facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
            }
            else if (!facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
            }
            littleFriendBulletAmount--;
        }
        else
        {
            AudioManager._instance.PlaySound("OutAmmo");
        }
    }
    
    /// <summary>
    /// The suit's shot spends no ammo at all. It only stamps ironsuitFireTime, fires from trans,
    /// and ejects a shell from transShell.
    /// </summary>
    public void IronsuitAttack()
    {
        ironsuitFireTime = Time.time + ironSuitFireRate;
        ironsuitAnim.SetTrigger("RoboGunAttack");
        AudioManager._instance.PlaySound("Glock18");
        StartCoroutine(BulletShellSPawn());
        GameObject bulletObj = Instantiate(bulletPrefab, trans.position, Quaternion.identity);

        if(facingRight)
        {
            bulletObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
        }
        else if (!facingRight)
        {
            bulletObj.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
        }
        Destroy(bulletObj, 0.3f);
    }
    /// <summary>
    /// Glock18 round, called only from Attack2. The suit's presence picks the animation, and the
    /// bullet comes from trans, which Update sets to the pistol or suit muzzle.
    /// </summary>
    void Fire()
    {
        if(bulletAmount > 0)
        {
            Debug.Log("Bullet Fired");

            if(robotActive)
            {
                ironsuitAnim.SetTrigger("RoboGunAttack");
            }
            else
            {
                playerAnimator.SetTrigger("GunAttack");
            }

            AudioManager._instance.PlaySound("Glock18");

            GameObject bulletObj = Instantiate(bulletPrefab, trans.position, Quaternion.identity);
            if(facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
            }
            else if (!facingRight)
            {
                bulletObj.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
            }
            Destroy(bulletObj, 0.2f);
            

            bulletAmount --;
        }
        else
        {
            AudioManager._instance.PlaySound("OutAmmo");
        }
        
    }
    /// <summary>
    /// Alternates barrels. Example: the first call fires from dualGun1 and flips the flag, and the
    /// next call, at least dualFireRate (0.5 s) later, fires from dualGun2.
    /// </summary>
    public void DualGunAttack()
    {
        if(dualGunBulletAmount > 0)
        {

            dualFireTime = Time.time + dualFireRate;

             if(dualGunShootFirst)
            {
                playerAnimator.SetTrigger("DualGunAttack1");
                AudioManager._instance.PlaySound("Dual");

                GameObject bulletObj = Instantiate(bulletPrefab, dualGun1.position, Quaternion.identity);
                if(facingRight)
                {
                    bulletObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
                }
                else if (!facingRight)
                {
                    bulletObj.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
                }
                Destroy(bulletObj, 0.2f);
            }
            else if(!dualGunShootFirst)
            {
                playerAnimator.SetTrigger("DualGunAttack2");
                AudioManager._instance.PlaySound("Dual");
                GameObject bulletObj = Instantiate(bulletPrefab, dualGun2.position, Quaternion.identity);
                if(facingRight)
                {
                    bulletObj.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
                }
                else if (!facingRight)
                {
                    bulletObj.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
                }
                Destroy(bulletObj, 0.2f);
            }
            
            
            dualGunBulletAmount--;
            // Flipping after the shot means each call fires once, and two calls make one
            // left/right pair.
            dualGunShootFirst = !dualGunShootFirst;
        }
        else
        {
            AudioManager._instance.PlaySound("OutAmmo");
        }
        
    }
    /// <summary>
    /// Only spends fuel and plays the sound on each cooldown tick. Damage comes from
    /// chainsawCollider, which Update enables.
    /// </summary>
    public void ChainsawAttack()
    {
        if(chainsawBulletAmount > 0)
        {
            AudioManager._instance.PlaySound("Chainsaw");
            chainsawFireTime = Time.time + chainsawFireRate;
            chainsawBulletAmount--;
        }
        else
        {
            AudioManager._instance.PlaySound("OutAmmo");
        }

    }
    /// <summary>
    /// Handles contact with enemy attack triggers and pickups. Each tag is checked independently,
    /// so one collider may match more than one block only if its tag matches more than one string.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        
        // Hits apply only when playerDamageTake is exactly 1f. Any other value skips both enemy
        // blocks.
        if(col.gameObject.tag == "EnemyAttack" && playerDamageTake == 1f)
        {
            string attackSound = col.gameObject.GetComponentInParent<Enemy>().zombieAttackSound;
            col.gameObject.GetComponentInParent<Enemy>().PlaySound(attackSound);
            AudioManager._instance.PlaySound("PlayerHurt");
            if(robotActive)
            {
                // In the suit a normal hit removes 0.1 from the suit's health and leaves
                // playerHealth untouched.
                ironsuit.health -= 0.1f * playerDamageTake;
            }
            else if (!robotActive)
            {
                StartCoroutine(BloodSplat());
                // Example: at 64 health a hit leaves 60, which meets the <= 60 check below and
                // plays the extreme blood overlay. At 68 it leaves 64 and plays the normal
                // overlay.
                playerHealth -= 4f * playerDamageTake;
                playerAnimator.SetTrigger("PlayerHitNormal");
                if(playerHealth <= 60 )
                {
                    bgAnimator.SetTrigger("BloodBGExtreme");
                }
                else
                {
                    bgAnimator.SetTrigger("BloodBG");
                }
            }
            // Disabling the box collider stops further trigger contacts after death. The check
            // reads playerHealth even while the suit took the hit.
            if(playerHealth <= 0 )
            {
                GetComponent<BoxCollider2D>().enabled = false;
                AudioManager._instance.PlaySound("PlayerDeath");
            }
        }
        // Large enemies deal their own damage value instead of the fixed 4, and in the suit the
        // full value is taken from the suit's health.
        if(col.gameObject.tag =="BigZombieAttackTrigger" && playerDamageTake == 1f)
        {
            
            col.gameObject.GetComponentInParent<BigEnemy>().PlaySound("ZombieAttack2");
            AudioManager._instance.PlaySound("PlayerHurt");

            if(robotActive)
            {
                ironsuit.health -= col.gameObject.GetComponentInParent<BigEnemy>().damage * playerDamageTake;
            }
            else if (!robotActive)
            {
                StartCoroutine(BloodSplat());
                playerHealth -= col.gameObject.GetComponentInParent<BigEnemy>().damage  * playerDamageTake;
                playerAnimator.SetTrigger("PlayerHitNormal");
                if(playerHealth <= 60 )
                {
                    bgAnimator.SetTrigger("BloodBGExtreme");
                }
                else
                {
                    bgAnimator.SetTrigger("BloodBG");
                }
            }
            if(playerHealth <= 0 )
            {
                GetComponent<BoxCollider2D>().enabled = false;
                AudioManager._instance.PlaySound("PlayerDeath");
            }
        }
        // Blue tokens only raise GameManager's counter and are then destroyed.
        if(col.gameObject.tag == "BlueToken")
        {
            AudioManager._instance.PlaySound("Collect");
            GameManager._instance.blueCoinsCollected++;
            Destroy(col.gameObject);
        }
        // The pickup is destroyed whether or not it was counted.
        if(col.gameObject.tag == "CasinoChips")
        {
            AudioManager._instance.PlaySound("Collect");

            int savedChips = PlayerPrefs.GetInt("FreeSpins");

            // The cap reads the saved value, not the field. Example: with 11 saved the count
            // becomes 12 and is saved. With 12 saved, later pickups add nothing.
            if(savedChips<12)
            {
                casinoChips++;  
                PlayerPrefs.SetInt("FreeSpins", casinoChips);   
            }                   
            Destroy(col.gameObject);
        }
        
    }
    /// <summary>
    /// The blood decal appears 0.3 s after the hit at bloodSplatSpawnPoint and is removed after 7
    /// s.
    /// </summary>
    IEnumerator BloodSplat()
    {
        yield return new WaitForSeconds(0.3f);
        GameObject blood = Instantiate(playerBloodSplat, bloodSplatSpawnPoint.position, Quaternion.identity);
        Destroy(blood, 7);
    }
    /// <summary>
    /// Drops a shell 0.1 s after the shot. Both transShell and facingRight are read after the
    /// delay, so a turn or weapon change in that gap affects the shell.
    /// </summary>
    IEnumerator BulletShellSPawn()
    {
        yield return new WaitForSeconds(0.1f);
        // Facing left uses bulletShellPrefab and facing right uses bulletShellLeftPrefab. Each
        // shell is removed after 2 s.
        if(!facingRight)
        {
            
            GameObject bulletShell = Instantiate(bulletShellPrefab, transShell.position, Quaternion.identity);
            Destroy(bulletShell, 2f);
        }
        else if (facingRight)
        {

            GameObject bulletShell = Instantiate(bulletShellLeftPrefab, transShell.position, Quaternion.identity);
            Destroy(bulletShell, 2f);
        }

    }
}
