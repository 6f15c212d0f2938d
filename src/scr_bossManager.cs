/*
 * Runs the two-player boss fight. InitializeFight empties both guns, spawns the horse boss and
 * steers the train and horse to their centre x positions. Update then drives a timed countdown
 * intro, followed by random speed shifts. The countdown sprites call back into SwitchCountdown
 * with falling indices: index 0 plays the whip and restores the music, and a negative index from
 * the second sprite ends the intro and reactivates both gun reloaders. While the intro runs,
 * ImmunityOn reports true. Player1Fire fires the horse and Player2Fire fires the train driver, and
 * a player's health reaching zero plays the matching rider's death animation.
 */
using UnityEngine;

class scr_bossManager : MonoBehaviour {
    public GameObject horseBoss = null;
    public GameObject trainBoss = null;

    public gunControls P1gun = null;
    public gunControls P2gun = null;

    public scr_trainengine trainObject;

    public Camera player1Camera = null;
    public Camera player2Camera = null;

    public GameObject countdown = null;

    public AudioClip sndCount;
    public AudioClip sndWhip;
    public AudioSource music;

    public Vector3 horseSpawn = Vector3.zero;
    public Vector3 trainSpawn = Vector3.zero;

    private bool quietMusic = false;

    private bool isBossFight = false;
    private float player1Center = -845f;
    private float player2Center = -189f;

    public float speedChangeFrequency = 0.8f;
    private float speedVariation = 50f;

    private GameObject player1, player2;
    private scr_horse_player horse;
    private scr_train_player driver;

    private float speedTime = 0f;
    private float speedTimer = 0f;

    private bool introActive = false;
    private bool introP1ReachedCenter = false;
    private bool introP2ReachedCenter = false;
    private float introCountdownDelay = 1f;
    private bool introCountdownStart = false;

    private tk2dBaseSprite P1countdown;
    private tk2dBaseSprite P2countdown;

    private static scr_bossManager instance = null;
    public static scr_bossManager Instance {
        get { return instance; }
    }

	// Use this for initialization
    void Start()
    {
        instance = this;
        // Sets the next shift interval to the frequency plus up to one second either way, so 0.8
        // gives -0.2 to 1.8 seconds. A value at or below zero triggers on the next frame's check.
        speedTime = speedChangeFrequency + Random.Range(-1f, 1f);
	}
	
    public bool BossFightActive()
    {
        return isBossFight;
    }

    public bool ImmunityOn()
    {
        return introActive;
    }

	// Update is called once per frame
	void Update () {
        // Nothing runs until InitializeFight sets the fight flag.
        if (!isBossFight) return;

        if(!introActive) UpdateSpeedChange();
        else UpdateIntro();

        // Ducks the music at 0.5 per second until it falls below 0.4 during the countdown.
        // Otherwise it raises the volume at 1.5 per second back up to about 1.
        if (quietMusic && music.volume >= 0.4f) music.volume -= Time.deltaTime * 0.5f;
        else if (!quietMusic && music.volume <= 1f) music.volume += Time.deltaTime * 1.5f;
    }

    void UpdateIntro()
    {
        // InitializeFight has already turned introCountdownDelay into an absolute time, so with
        // the default of 1 the countdown begins one second after the fight starts.
        if (!introCountdownStart && Time.time >= introCountdownDelay)
        {
            introCountdownStart = true;
			cbUtility.CreateAudioSource(sndCount, 1.0f, 1.0f, 0.0f);
            quietMusic = true;
            P1countdown = ((GameObject)Instantiate(countdown, Vector3.zero, new Quaternion(0, 0, 0, 0))).GetComponent<tk2dBaseSprite>();
            // Two countdown copies are made, one at the origin and one 400 units up. Each later
            // reports its steps back through SwitchCountdown.
            P2countdown = ((GameObject)Instantiate(countdown, new Vector3(0, 400f, 0), new Quaternion(0, 0, 0, 0))).GetComponent<tk2dBaseSprite>();
        }
    }

    public void SwitchCountdown(int index, tk2dBaseSprite sprite)
    {
        if (index == 2)
        {
            cbUtility.CreateAudioSource(sndCount, 1.0f, 1.0f, 0.0f);
            sprite.spriteId = sprite.GetSpriteIdByName("2");
            sprite.animation.Stop();
            sprite.animation.Play("countdown");
        }
        else if (index == 1)
        {
            cbUtility.CreateAudioSource(sndCount, 1.0f, 1.0f, 0.0f);
            sprite.spriteId = sprite.GetSpriteIdByName("1");
            sprite.animation.Stop();
            sprite.animation.Play("countdown");
        }
        else if (index == 0)
        {
            cbUtility.CreateAudioSource(sndWhip, 1.0f, 1.0f, 0.0f);
            quietMusic = false;
            sprite.spriteId = sprite.GetSpriteIdByName("Draw");
            sprite.animation.Stop();
            sprite.animation.Play("countdown");
        }
        else if (index < 0)
        {
            // The first sprite's final callback only destroys that sprite. Only the second
            // sprite's negative index reaches the code that ends the intro.
            if (sprite == P1countdown)
            {
                GameObject.Destroy(P1countdown.gameObject);
                return;
            }

            // The guard makes the reloaders activate once, even if a negative index arrives again.
            if(introActive)
            {
                introActive = false;
                P1gun.GetReloader().Activate(P1gun);
                P2gun.GetReloader().Activate(P2gun);
            }
        }
    }

    void UpdateSpeedChange()
    {
        speedTimer += Time.deltaTime;
        if(speedTimer >= speedTime)
        {
            float value = Random.Range(-speedVariation, speedVariation);
            // Both targets shift by the same random offset. For example, a value of 20 puts the
            // train at -825 and the horse at -169.
            trainObject.KeepToX(player1Center + value);
            horse.KeepToX(player2Center + value);
            speedTimer = 0f;
            speedTime = speedChangeFrequency + Random.Range(-1f, 1f);
        }
    }

    public void InitializeFight()
    {
        // No fight starts after the game is over.
        if (scr_deathScene.Instance.IsGameOver())
            return;

        isBossFight = true;
        introActive = true;
        
        // Removing the reloaders and taking all bullets leaves both players unable to reload or
        // fire until the countdown ends and the reloaders are reactivated.
        P1gun.GetReloader().ForceRemove();
        P2gun.GetReloader().ForceRemove();

        P1gun.TakeAllBullets();
        P2gun.TakeAllBullets();

        driver = trainBoss.GetComponent<scr_train_player>();
        
        player2 = (GameObject)Instantiate(horseBoss, horseSpawn, new Quaternion(0, 0, 0, 0));
        horse = player2.GetComponent<scr_horse_player>();
        
        trainObject.KeepToX(player1Center);
        horse.KeepToX(player2Center);
        
        // Converts the relative delay into an absolute time. Calling this a second time would add
        // the delay again.
        introCountdownDelay = Time.time + introCountdownDelay;
    }

    public void Player1Fire()
    {
        horse.Fire();
    }

    public void Player2Fire()
    {
        driver.Fire();
    }

    public void Player1Damage(float damage)
    {
        player1Camera.GetComponent<scr_playerStats>().TakeDamage(damage);
        if(player1Camera.GetComponent<scr_playerStats>().currentHealth <= 0)
        {
            horse.GetComponentInChildren<Animation>().Play();
            horse.transform.FindChild("horse sprite/bandit/bandit sprite").GetComponent<tk2dAnimatedSprite>().Play("Death");
        }
    }

    public void Player2Damage(float damage)
    {
        player2Camera.GetComponent<scr_playerStats>().TakeDamage(damage);
        if (player2Camera.GetComponent<scr_playerStats>().currentHealth <= 0)
        {
            driver.GetComponentInChildren<Animation>().Play();
            driver.transform.FindChild("sprite").GetComponent<tk2dAnimatedSprite>().Play("Death");
        }
    }
}
