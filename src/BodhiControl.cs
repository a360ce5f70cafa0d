/*
 * Drives a character's movement and animation: FixedUpdate writes the rigidbody velocity on each
 * physics step from theRunState, and BodhiChangeState is the main gate that switches that state
 * and plays the matching clips. The clips play on this object and, for Ostrich, Rabbit, Motorcycle
 * and Skateboard clones, also on childBodhi. Public calls (jumps, rushes, magnet), ground
 * collisions and NotificationCenter messages registered in Start all feed into that gate. Timers
 * it records, theJumpStartTime and theFallStartTime, drive FixedUpdate's vertical speed formulas.
 * The pause and slow flags, the magnet flags and the rush lock are shared between message
 * handlers, coroutines and FixedUpdate.
 */
using UnityEngine;
using System.Collections;

public class BodhiControl : MonoBehaviour
{
    public float jumpSpeed;   // initialize speed of y; 
    public float gravity;     // gravity of the  physical environment
    /// <summary>
    /// Counts jumps since the last landing; BodhiJump acts on counts 1 and 2 only, and
    /// OnCollisionEnter resets it to 0 on ground.
    /// </summary>
    public int theJumpTime;   // times of jumpping
    public float xSpeed;    
    /// <summary>
    /// FixedUpdate does nothing while this is false; Start sets it true.
    /// </summary>
    public bool canBeControl; // enable control
    public bool canBeTouch;   // is not GameObject in topmost position
    /// <summary>
    /// Cap for xSpeed in FixedUpdate; doubled in Start for level names starting with u or c, and
    /// raised then restored by BodhiRush and RushTime.
    /// </summary>
    public float maxSpeed;
    public ParticleSystem ps; // affect of hurry up
    private float pauseDeltaTime;
    /// <summary>
    /// Current movement state; BodhiChangeState assigns it only after the new state's setup, so
    /// inside that switch it still holds the previous state.
    /// </summary>
    public bodhiRunState theRunState;
    /// <summary>
    /// While true, BeatEnemy has no effect; Rush sets it and CancelPotected clears it 10 s later.
    /// </summary>
    public bool isPotected = false;
    /// <summary>
    /// Counts enemy bounces; every third one gives the higher bounce and restarts the count.
    /// </summary>
    private int beatEnemyTimes=0;
    /// <summary>
    /// Once true, FixedUpdate, OnCollisionEnter and BodhiChangeState stop acting.
    /// </summary>
    public bool hasEnd = false;
    /// <summary>
    /// Gate for FixedUpdate; Start clears it for a non-AI player on levels starting with u or c,
    /// and OnHideSceneUnLockBodhi sets it again 0.8 s later.
    /// </summary>
    public bool justGo = true;
    public GameObject ef;      // particle effect 

    private float theJumpStartTime; //mark jump start time; 
    private float theFallStartTime; //mark fall start time;
    private bool isPause;
    private bool isSlow;
    /// <summary>
    /// Saved by SlowDown and restored by SlowDownBack; the wave case of BodhiChangeState also reads
    /// it.
    /// </summary>
    private bodhiRunState lastState;
    /// <summary>
    /// Read on each physics step by FixedUpdate to flag coins within 350 units; Citieon, OpenCitie,
    /// ShutCitie, CitieOff and BodhiStateReset write it.
    /// </summary>
    private bool iscitieOn = false; // is Citie on
    private GameObject coinEffect;  //coin effect to show
    
    AudioSource deadAudio;  // music when bodhi fail
    AudioSource ndeadAudio;
    GameObject jumpEffect;  //particle effect when bodhi come from jumpup to jumpdown
    /// <summary>
    /// While true, FixedUpdate turns an upward jump into jumpDown at once.
    /// </summary>
    public bool isComeHole;

    /// <summary>
    /// Animated child whose clips play alongside this object's own when this object is an Ostrich,
    /// Rabbit, Motorcycle or Skateboard clone.
    /// </summary>
    public GameObject childBodhi;
    bool isVictory = false; // if bodhi already show the victory affect

    /// <summary>
    /// While true, CitieOff's timer leaves the magnet on; ShutCitie clears it.
    /// </summary>
    private bool isHandleCitie = false; // Is bodhi be held thunder 
    /// <summary>
    /// Makes overlapping RushTime coroutines wind down one after another, so each divides by 1.8
    /// the maxSpeed its predecessor left.
    /// </summary>
    private bool isRushLock = false;

    void Awake()
    {
        // Caps rendering at 60 frames per second; physics steps still follow the fixed timestep.
        Application.targetFrameRate = 60;  
    }

    void Start()
    {
        
        // Each name registered here matches a parameterless method of this class.
        NotificationCenter.DefaultCenter.AddObserver(this, "GamePause");
        NotificationCenter.DefaultCenter.AddObserver(this, "GameResume");
        NotificationCenter.DefaultCenter.AddObserver(this, "SlowDown");
        NotificationCenter.DefaultCenter.AddObserver(this, "SlowDownBack");
        NotificationCenter.DefaultCenter.AddObserver(this, "FinishGameLoop");
        NotificationCenter.DefaultCenter.AddObserver(this, "ReliveMe");
        NotificationCenter.DefaultCenter.AddObserver(this, "DestroyForceField");
        NotificationCenter.DefaultCenter.AddObserver(this, "DestroyTheEffect");

        // bodhi tell MainGameControl that he has existed 
        NotificationCenter.DefaultCenter.PostNotification(this, "FindPlayer");  

    

        // set vilocity of bodhi
        BodhiChangeState( bodhiRunState.jumpDown);
        // The jumpDown set just above restarted theFallStartTime, so the first physics steps fall
        // from zero vertical speed.
        canBeControl = true;

        // set dead audio
        deadAudio = gameObject.AddComponent<AudioSource>();
        // Both clips are loaded by path from Resources; playOnAwake is off, so they sound only
        // from PlayDeadAudio and PlayNormalDeadAudio.
        deadAudio.clip = Resources.Load("Audio/SoundEffect/crash") as AudioClip;
        deadAudio.playOnAwake = false;

        ndeadAudio = gameObject.AddComponent<AudioSource>();
        ndeadAudio.clip = Resources.Load("Audio/SoundEffect/dead") as AudioClip;
        ndeadAudio.playOnAwake = false;

        // One jump effect instance is made per character and reused; BodhiChangeState moves and
        // re-enables it on each second jump.
        jumpEffect = Instantiate(Resources.Load("Effect/16/CFX_Explosion"), transform.position, transform.rotation) as GameObject;
        jumpEffect.SetActive(false);

        // 当为双倍奔跑时速度增加一倍
        if (GlobelMember.LoadedLevel.Substring(0, 1) == "u" || GlobelMember.LoadedLevel.Substring(0, 1) == "c")
        {
            // Substring(0, 1) needs LoadedLevel to be non-empty; with maxSpeed 800, these levels
            // cap xSpeed at 1600.
            maxSpeed = maxSpeed * 2;
        }

        // dealing with the situation where bodhi be created when the pause panel show 
        if (GameObject.Find("MainGameControl").GetComponent<MainGameControl>().IsGamePause())
        {
            // A character spawned while the pause panel is up pauses at once, which also sets
            // Time.timeScale to 0.
            GamePause();
        }

		// for offline player, he will wait a second before he can get control
        if (GlobelMember.LoadedLevel.Substring(0, 1) == "u" || GlobelMember.LoadedLevel.Substring(0, 1) == "c")
        {
            // AI-driven characters start moving immediately.
            if (!GetComponent<NewFingerControl>().isAI)
            {
                justGo = false;
                // Invoke runs on scaled time, so while Time.timeScale is 0 the unlock waits.
                Invoke("OnHideSceneUnLockBodhi", 0.8f);
            }
        }
    }

    /// <summary>
    /// Called by Invoke 0.8 s after Start, letting FixedUpdate run for a non-AI player.
    /// </summary>
    private void OnHideSceneUnLockBodhi()
    {
        justGo = true;

    }

    // game successfully finished
    void FinishGameLoop()
    {
        // Victory is a state BodhiChangeState refuses to leave; FixedUpdate pushes down at -600
        // until OnCollisionEnter records a ground landing.
        BodhiChangeState(bodhiRunState.victory);
        GameObject.Find("Prefab_GamePause").GetComponent<GamePauseControl>().hideBtnPause();
    }
   
    // game slow down
    void SlowDown()
    {
        // If the current state is one BodhiChangeState refuses to leave, only isSlow takes effect,
        // and FixedUpdate turns that into zero velocity.
        lastState = theRunState;
        isSlow = true;
        // Only objects tagged Player take the machine state with its slowed run clip; others go to
        // nun, which sets NewFingerControl.info.isDead to true.
        if (gameObject.tag != "Player")
        {
            BodhiChangeState(bodhiRunState.nun);
        }
        else
        {
            BodhiChangeState(bodhiRunState.machine);
        }
    }

    // game slow down recover normal
    void SlowDownBack()
    {
        isSlow = false;
        // Goes through BodhiChangeState, so a restored jump state restarts its timer instead of
        // resuming it.
        BodhiChangeState(lastState);
    }

    // game pause
    void GamePause()
    {
        isPause = true;
        // Time.timeScale 0 halts physics steps and scaled timers game-wide, not only for this
        // character.
        Time.timeScale = 0;
    }

    // game resume
    void GameResume()
    {
        isPause = false;
        // Only undoes the pause; the slow-down flag is cleared separately by SlowDownBack.
        Time.timeScale = 1;
    }
  
    void StartGame()
    {

    }
    
    /// <summary>
    /// Bounces the character upward after hitting an enemy, unless Rush protection is active.
    /// </summary>
    void BeatEnemy()
    {
        if (!isPotected)
        {

            beatEnemyTimes++;
            // Example: beats one and two set y to 30, beat three sets 45 and resets the counter,
            // so the fourth is 30 again.
            if (beatEnemyTimes < 3)
            {
                rigidbody.velocity = new Vector3(rigidbody.velocity.x, 30, rigidbody.velocity.z);
            }
            else
            {
                rigidbody.velocity = new Vector3(rigidbody.velocity.x, 45, rigidbody.velocity.z);
                beatEnemyTimes = 0;
            }
            // If already in jumpUp, BodhiChangeState ignores this and theJumpStartTime keeps its
            // earlier value; once in jumpUp, FixedUpdate's formula rewrites this y on the next
            // physics step.
            BodhiChangeState(bodhiRunState.jumpUp);
        }
    }
    /// <summary>
    /// On each physics step: exits while locked or ended, flags coins for the magnet, handles
    /// falling out of the level, ramps xSpeed, sets velocity from theRunState, then turns downward
    /// motion into a fall state.
    /// </summary>
    void FixedUpdate()
    {

        // 当游戏启动后才执行
        if (!justGo)
        {
            return;
        }

        // 当游戏失败后不执行任何
        if (hasEnd||!canBeControl)
        {
            return;                                                         
        }

        // show the citie and rush far coin
        if (iscitieOn == true)
        {
            // FindGameObjectsWithTag scans the scene on every physics step while the magnet is on;
            // nothing here sets ciTieOn back to false.
            GameObject[] coins = GameObject.FindGameObjectsWithTag("coin");
            foreach (GameObject coin in coins)
            {
                // disparate far than the size of bodhi and coin is odd,set visible false
				if (Vector3.Distance(transform.position, coin.transform.position) < 350)
				{
					if(coin.GetComponent<CoinTouch>() != null)
						coin.GetComponent<CoinTouch>().ciTieOn = true;  
				}
             }
        }

        // for crash game
        if (gameObject.transform.position.y < -340f && !hasEnd)
        {
            // Only the character the camera follows ends the game when it drops below y -340.
            if (transform == Camera.mainCamera.GetComponent<CameraMoveControl>().bodhi)
            {
                // Before game over, an AI that is the camera target skips the rest of this step
                // instead of dying.
                if (!MainGameControl.IsGameOver && GetComponent<NewFingerControl>().isAI)
                {
                    return;
                }

                transform.localEulerAngles = new Vector3(0, 90, 0);
                
                // deal with citie
                NotificationCenter.DefaultCenter.PostNotification(this, "StopCitieEffect");             
                ShutCitie();

                // bodhi tell main control that he has dead
                NotificationCenter.DefaultCenter.PostNotification(this, "IamDead");
                DeadInfo.SetDeadType(41);        
            }
            else
            {
                // An AI that the camera does not follow ignores the fall.
                if (GetComponent<NewFingerControl>().isAI)
                {
                    return;
                }
                // For an object other than the camera target, the object named Bodhi is moved
                // under the camera's parent at z 43.11243 facing (0, 90, 0). Its state is set to
                // nun directly, bypassing BodhiChangeState's guard.
                GameObject go = GameObject.Find("Bodhi");
                go.GetComponent<BodhiControl>().theRunState = bodhiRunState.nun;
                go.transform.parent = GameObject.Find("Main Camera").transform.parent;
                go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, 43.11243f);
                go.transform.localEulerAngles = new Vector3(0, 90, 0);
                // Destroy takes effect at the end of the frame, so the notifications below still
                // run from this object.
                Destroy(this.gameObject);
                // deal with citie
                NotificationCenter.DefaultCenter.PostNotification(this, "StopCitieEffect");
                ShutCitie();

                // bodhi tell main control that he has dead
                NotificationCenter.DefaultCenter.PostNotification(this, "IamDead");
                DeadInfo.SetDeadType(41);
            }
        }

        // Example: with a 0.02 s fixed step, xSpeed grows by 10 per step and reaches a maxSpeed of
        // 800 from 0 in 80 steps; in shoot it may pass the cap.
        xSpeed += 500 * Time.fixedDeltaTime;
        if (xSpeed > maxSpeed && theRunState != bodhiRunState.shoot)
        {
            xSpeed = maxSpeed;
        }

        // Velocity is zeroed, but xSpeed keeps ramping to its cap, so movement resumes at full
        // speed.
        if (isPause || isSlow)// if game pause bodhi not move ,vilocity equal zero
        {
            rigidbody.velocity = new Vector3(0, 0, 0);
        }
        else
        {
            // Entering a hole cuts an upward jump short so the character falls.
            if (isComeHole)
            {
                if (theRunState == bodhiRunState.jumpUp || theRunState == bodhiRunState.jumpTwoUp)
                {
                    BodhiChangeState(bodhiRunState.jumpDown);
                }
            }
            switch (theRunState)
            {
                // when bodhi dead or normal, velocity is left as it is
                case bodhiRunState.nun: case bodhiRunState.die:
                    break;
                // bodhi is jumpping, x axis
                case bodhiRunState.jumpUp:
                    // y is jumpSpeed plus gravity times the square root of seconds since the jump
                    // began. With jumpSpeed 1000 and gravity -1000, y is 500 after 0.25 s and
                    // drops below -10 past about 1.02 s, where the check after this switch moves
                    // to jumpDown.
                    rigidbody.velocity = new Vector3(xSpeed, jumpSpeed + gravity * Mathf.Sqrt(Time.time - theJumpStartTime), 0);
                    break;
				// second jump, x axis
				case bodhiRunState.jumpTwoUp:
					// Same curve at 90% of jumpSpeed: with the numbers above, y starts at 900 and
					// passes -10 after about 0.83 s.
					rigidbody.velocity = new Vector3(xSpeed, jumpSpeed * 0.9f + gravity * Mathf.Sqrt(Time.time - theJumpStartTime), 0);
					break;
                // bodhi fall down , lead to the floating down influence
                case bodhiRunState.jumpDown: case bodhiRunState.shootJumpDown:
                    // Abs keeps Sqrt's argument non-negative. With gravity -1000, y is -500 after
                    // 0.25 s and is held at -700 from about 0.49 s on.
                    rigidbody.velocity = new Vector3(xSpeed, Mathf.Clamp(gravity * Mathf.Sqrt(Mathf.Abs(Time.time - theFallStartTime)), -700f, 1000f), 0);
                    break;

                // 复活状态
				case bodhiRunState.relive:
 					// Control returns only once the fall clip started by the relive state has
 					// finished; x stays 0, so the character drops straight down.
 					if (!animation.IsPlaying("fall"))
                    {
                        animation.Play("jumpdown");
						GetComponent<NewFingerControl>().canControl = true;
                    }

                    rigidbody.velocity = new Vector3(0, Mathf.Clamp(gravity * Mathf.Sqrt(Mathf.Abs(Time.time - theFallStartTime)), -700f, 1000f), 0);

                    break;
                // 摆手状态
                case bodhiRunState.wave:
                    rigidbody.velocity = new Vector3(0, 0, 0);
                    break;

                // 射击状态   射击状态，bodhi向上，但是此时的余额跳跃初速度大，走到此函数时已经向下掉了
                case bodhiRunState.shoot:
                    // The constant 1320 takes the place of jumpSpeed and x gets 215 extra; xSpeed
                    // is not capped in this state.
                    rigidbody.velocity = new Vector3(xSpeed + 215f, 
                        1320 + gravity * Mathf.Sqrt(Time.time - theJumpStartTime), 0);
                    break;
                // 奔跑状态
                case bodhiRunState.run:
                    if (!animation.IsPlaying("strike"))
                    {
                        animation.CrossFade("run");
                        animation["run"].speed = 1;
                    }
                    rigidbody.velocity = new Vector3(xSpeed, 0, 0);
                    break;
                // 胜利状态
                case bodhiRunState.victory:
                    
                    // OnCollisionEnter sets isVictory on the first ground contact in victory,
                    // after which y is held at 0.
                    if(isVictory){
                        rigidbody.velocity = new Vector3(xSpeed, 0, 0);
                    }
                    else
                    {
                        rigidbody.velocity = new Vector3(xSpeed, -600f, 0); 
                    }
                    break;
                // 鸵鸟斑马造型
                case bodhiRunState.ostrich: case bodhiRunState.rabbit:
                    // Pins the object to its parent's origin with its own velocity zeroed.
                    transform.localPosition = new Vector3(0, 0, 0);
                    rigidbody.velocity = new Vector3(0, 0, 0);
                    break;

                // 自行车造型
                case bodhiRunState.motorcycle:
                    transform.localPosition = new Vector3(0.01660279f, 0.02445639f, -0.01627717f);
                    rigidbody.velocity = new Vector3(0, 0, 0);
                    break;
                // 滑翔板上
                case bodhiRunState.skateboard:
					// Only the object named Bodhi eases toward its parent's origin; in FixedUpdate
					// Time.deltaTime equals the fixed step, so at 0.02 s it closes 2% of the gap
					// per step.
					if(transform.name == "Bodhi")
					{
	                    transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(0, 0, 0), Time.deltaTime);
	                    rigidbody.velocity = new Vector3(0, 0, 0);
					}
                    break;
                // 滑翔板进入
                case bodhiRunState.skateboardEnter:
                    // When the enter clip ends, theRunState is set to nun directly, because
                    // BodhiChangeState refuses to leave skateboardEnter; the jumpDown change then
                    // goes through.
                    if (transform.name == "Skateboard(Clone)")
                    {
                       if(!animation.IsPlaying("enter"))
                        {
                            theRunState = bodhiRunState.nun;
                            BodhiChangeState(bodhiRunState.jumpDown);

                        }
                    }
                    break;
               
                    // 泡泡熊造型
                case bodhiRunState.bear:
                    // x slows by 300 per second with y held at 0, e.g. 6 per 0.02 s step; the clip
                    // speed follows x/1000, so 1500 plays at 1.5.
                    rigidbody.velocity = new Vector3(rigidbody.velocity.x - 300 * Time.fixedDeltaTime, 0, 0);
                    // Once x is no faster than maxSpeed, the bear phase ends in a fall.
                    if (rigidbody.velocity.x <= maxSpeed)
                    {
                        BodhiChangeState(bodhiRunState.jumpDown);
                        animation.Play("bear_throwdown");
                    }
                    else
                    {
						if (!animation.isPlaying && !animation.IsPlaying("bear_throw"))
                        {
                            animation.Play("bear_throwing");
                            animation["bear_throwing"].speed = rigidbody.velocity.x / 1000;
                        }
                        else if (animation.IsPlaying("bear_throwing"))
                        {
                            animation["bear_throwing"].speed = rigidbody.velocity.x / 1000;
                        }
                    }
                    break;
                case bodhiRunState.hole:
                    rigidbody.velocity = new Vector3(0, 0, 0);
                    // Moves the transform itself down 100 units per second; BodhiChangeState
                    // turned Bodhi's collider off on entering hole, so no ground contact stops it.
                    transform.position = new Vector3(transform.position.x, transform.position.y - 100 * Time.fixedDeltaTime,transform.position.z);
                    break;
                default:break;
            }

            // change state 
            if (theRunState != bodhiRunState.jumpDown && theRunState != bodhiRunState.shootJumpDown && theRunState != bodhiRunState.wave && theRunState != bodhiRunState.victory)
            {
                // Runs after this step's velocity is set. Any state but jumpDown, shootJumpDown,
                // wave and victory moving down faster than 10 becomes shootJumpDown (from shoot)
                // or jumpDown; relive keeps its own fall.
                if (rigidbody.velocity.y < -10f)
                {
                    if (theRunState == bodhiRunState.shoot)
                    {
                        BodhiChangeState(bodhiRunState.shootJumpDown);
                    }
                    else if (theRunState != bodhiRunState.relive)
                    {
                        BodhiChangeState(bodhiRunState.jumpDown);
                    }

                }
            }
        }

    }
    //when click up, bodhi can jump twice
    public void BodhiJump()
    {
     

        // Jumps are ignored in nun, bear and skateboardEnter.
        if (theRunState == bodhiRunState.nun || theRunState==bodhiRunState.bear || theRunState == bodhiRunState.skateboardEnter)
        {
            return;
        }
       
   
		    // The counter rises before the check: the first call gives 1 (jumpUp), the second 2
		    // (jumpTwoUp), and later calls before landing do nothing.
		    theJumpTime++;
		    if (theJumpTime <= 2)
		    {
		        if (theJumpTime <= 1)
		        {
		                BodhiChangeState(bodhiRunState.jumpUp);
		        }
		        else if (theJumpTime == 2)
		        {
		            BodhiChangeState(bodhiRunState.jumpTwoUp);
		    }
	    }
    }
    /// <summary>
    /// Starts a first jump without touching theJumpTime; a repeat while already in jumpUp is
    /// ignored by BodhiChangeState.
    /// </summary>
    public void BodhiJump(int signal)
    {
        if (theRunState == bodhiRunState.nun || theRunState == bodhiRunState.bear || theRunState == bodhiRunState.skateboardEnter)
        {
            return;
        }
        BodhiChangeState(bodhiRunState.jumpUp);
    }
    /// <summary>
    /// Detaches from the parent and launches upward at 300 with the current xSpeed, facing 87
    /// degrees about y at z 43; unlike BodhiJumpOff() it leaves theJumpTime as it is.
    /// </summary>
    public void BodhiJumpOff(int signal)
    {
        transform.parent = null;
        transform.eulerAngles = new Vector3(0, 87, 0);
        transform.position = new Vector3(transform.position.x, transform.position.y, 43);
        rigidbody.velocity = new Vector3(xSpeed, 300f, 0);
        BodhiChangeState(bodhiRunState.jumpUp);        
    }
    // bodhi add speed for he uses bodhi~skill
    public void BodhiRush()
    {
        // Example: maxSpeed 1000 becomes 1800 until RushTime winds it back.
        float theSpeed = maxSpeed;
        maxSpeed = theSpeed * 1.8f;

        StartCoroutine(RushTime(theSpeed));
    }

    IEnumerator RushTime(float theSpeed)
    {
        // The rush length comes from the shop entry with id 2, in scaled seconds.
        float waitTime = GlobalManager.instance.shopController.GetShopModeByShopId(2).currAtt;
        yield return new WaitForSeconds(waitTime);

        // Polls every 0.1 s until any earlier rush has finished winding down.
        while (isRushLock)
        {
            yield return new WaitForSeconds(0.1f);
        }
        isRushLock = true;
        // Recomputed from the current maxSpeed so overlapping rushes unwind in turn: two rushes
        // take 1000 to 3240, the first to finish lowers it to 1800 and the second to 1000.
        theSpeed = maxSpeed / 1.8f;
        // Example for maxSpeed 1800: base 1000 and step 160, so the cap goes 1640, 1480, 1320,
        // 1160, then exactly 1000, while the run clip slows from 1.8 to 1.0.
        float deltaSpeed = (maxSpeed - theSpeed) / 5;

        animation["run"].speed = 2;
        for (int i = 0; i < 5; i++)
        {
            animation["run"].speed = 2 - (0.2f * (i + 1));
            yield return new WaitForSeconds(0.1f);
            maxSpeed = maxSpeed - deltaSpeed;

            if (i == 4)
            {
                maxSpeed = theSpeed;
                animation["run"].speed = 1;
            }
        }
        isRushLock = false;
    }
    // bodkhi go up when he colllision with enemy
    public void Crash()
    {
        // Lasts until FixedUpdate next writes velocity for the current state; nun and die leave it
        // in place.
        rigidbody.velocity = new Vector3(-12f, 20f, 0);
    }
    void OnCollisionEnter(Collision co)
    {

        // Landing on a groundcollider returns the character to run, allows touches again and
        // resets the jump count, except in the jump-up, wave, shoot, victory, ostrich, rabbit,
        // motorcycle, skateboard and hole states.
        if (!hasEnd && co.collider.tag == "groundcollider" && theRunState != bodhiRunState.jumpUp && theRunState != bodhiRunState.jumpTwoUp
            && theRunState != bodhiRunState.wave && theRunState != bodhiRunState.shoot && theRunState != bodhiRunState.victory
            && theRunState != bodhiRunState.ostrich && theRunState != bodhiRunState.rabbit && theRunState != bodhiRunState.motorcycle
            && theRunState != bodhiRunState.skateboard && theRunState != bodhiRunState.skateboardEnter && theRunState != bodhiRunState.hole)
        {

            BodhiChangeState(bodhiRunState.run);
            canBeTouch = true;
            theJumpTime = 0;
        }

        // Victory is excluded above, so its landing only stops the downward push.
        if (!hasEnd && co.collider.tag == "groundcollider" && theRunState == bodhiRunState.victory)
        {
            isVictory = true;
        }

    }
    //open Citie
    public void Citieon()
    {
        // The magnet stays on for the duration bought in the shop. CitieOff turns it off when that
        // time ends, unless OpenCitie has set isHandleCitie in the meantime. A new magnet restarts
        // the timer, so an earlier magnet's timer cannot end it early.
        StopCoroutine("CitieOff");
        // The string form of StartCoroutine is what lets StopCoroutine find the running timer by
        // name.
        StartCoroutine("CitieOff");
        iscitieOn = true;
    }

    public void ShutCitie()
    {
        // Clears the held flag too, so a later CitieOff timer can switch the magnet off.
        isHandleCitie = false;
        iscitieOn = false;
    }

    public void OpenCitie()
    {
        // Keeps the magnet on: a pending CitieOff finds isHandleCitie set and leaves it on.
        isHandleCitie = true;
        iscitieOn = true;
    }

    //be held citie
    IEnumerator CitieOff()
    {
        // wait for the duration bought in the shop
        float waitTime = GlobalManager.instance.shopController.GetShopModeByShopId(1).currAtt;
        // Shop entry id 1 gives the magnet duration; WaitForSeconds runs on scaled time, so a
        // pause stretches it.
        yield return new WaitForSeconds(waitTime);
        
        // is not in held thunder
        if (!isHandleCitie)
        {
            iscitieOn = false;
        }
    }
    // bodhi has extra function of protection when he rushs
    public void Rush()
    {
        // A new rush restarts the 10 s, so an earlier rush cannot end it early.
        isPotected = true;
        StopCoroutine("CancelPotected");
        StartCoroutine("CancelPotected");
    }
    IEnumerator CancelPotected()
    {
        // Counts scaled time, so pausing holds the protection.
        yield return new WaitForSeconds(10f);
        isPotected = false;
    }

    // bodhi jump off from the helicopter
    public void BodhiJumpOff()
    {
        // With the count at 2, the next BodhiJump makes it 3 and does nothing, so there is no
        // mid-air jump until landing.
        theJumpTime = 2;
        transform.parent = null;
        transform.eulerAngles = new Vector3(0, 87, 0);
        transform.position = new Vector3(transform.position.x, transform.position.y, 43);
        rigidbody.velocity = new Vector3(xSpeed, 300f, 0);
        BodhiChangeState(bodhiRunState.jumpUp);
    }

	// when bodhi has enter a new state ,change the animation of bodhi
    public void BodhiChangeState(bodhiRunState n)
    {

        // Refuses a repeat of the current state, and refuses to leave ostrich, rabbit, motorcycle,
        // skateboard, skateboardEnter, victory or die; those are left only by direct assignment to
        // theRunState, as in ResetBodhiRunState and FixedUpdate.
        if (hasEnd || theRunState == n || theRunState == bodhiRunState.ostrich || theRunState == bodhiRunState.rabbit || theRunState == bodhiRunState.motorcycle 
            || theRunState == bodhiRunState.skateboard || theRunState == bodhiRunState.skateboardEnter || theRunState == bodhiRunState.victory || theRunState == bodhiRunState.die)
        {
            return;
        }

		// The shadow shows only while the object named Bodhi is running.
		if (transform.name == "Bodhi")
		{
            if (n == bodhiRunState.run)
	        {
	            transform.FindChild("Shadow").renderer.enabled = true;
	        }
	        else
	        {
	            transform.FindChild("Shadow").renderer.enabled = false;
	        }
		}
	
        // Setup keys off transform.name: Bodhi plays its own clips, while the Ostrich, Rabbit,
        // Motorcycle and Skateboard clones play their clip and a matching one on childBodhi.
        switch (n)
        {
            // normal
            case bodhiRunState.nun: case bodhiRunState.die:
                rigidbody.velocity = new Vector3(0, 0, 0);

                if (n == bodhiRunState.die)
                {
                    animation.Play("dead");
                }
                else
                {
                    GetComponent<NewFingerControl>().info.isDead = true;
                    animation.Stop();
                }

                // play dead audio
                if (n == bodhiRunState.die)
                {
                    // The missile flag is used up here and delays the dead sound by 0.7 s.
                    if (GlobelMember.isMissleDead)
                    {
                        GlobelMember.isMissleDead = false;
                        StartCoroutine(PlayNormalDeadAudio(0.7f));
                    }
                    else
                    {
                        StartCoroutine(PlayNormalDeadAudio(0));
                    }
                }
                // Switches the magnet off for both nun and die.
                BodhiStateReset();
                break;
            // run state
            case bodhiRunState.run:

				if (transform.name == "Bodhi")
				{
                    if(!animation.IsPlaying("strike"))
                    {
                        animation.CrossFade("run");
                        animation["run"].speed = 1;
                    }
				} 
				else if (transform.name == "Ostrich(Clone)")
				{
					animation.Play("run");
					animation["run"].speed = 1;
					childBodhi.animation.CrossFade("ostrich_run");
					childBodhi.animation["ostrich_run"].speed = 1;
				}
				else if (transform.name == "Rabbit(Clone)")
				{
					animation.Play("run");
					animation["run"].speed = 1;
					childBodhi.animation.CrossFade("rabbit_run");
					childBodhi.animation["rabbit_run"].speed = 1;
				}
                else if (transform.name == "Motorcycle(Clone)")
                {
                    animation.CrossFade("run");
                    animation["run"].speed = 1;
					childBodhi.animation.CrossFade("motorcycle_run");
					childBodhi.animation["motorcycle_run"].speed = 1;
				}
                else if (transform.name == "Skateboard(Clone)")
                {
                    animation.Play("run");
                    animation["run"].speed = 0.5f;
                    transform.FindChild("skateboard_bodhi").FindChild("skateboard_bodhi").localPosition = new Vector3(-0.0003275529f, -0.021f, 0.0004670828f);
					childBodhi.animation.Play("skateboard_run");
					childBodhi.animation["skateboard_run"].speed = 0.5f;
                }

                // The ef effect is skipped only for an AI wearing the invisibility cloak.
                if (!UserTempData.isWearInvisibilityCloak || !GetComponent<NewFingerControl>().isAI)
                {

                    Instantiate(ef, transform.position, ef.transform.rotation);
                }
                break;
            case bodhiRunState.jumpUp:
                // The start time feeds FixedUpdate's jump formula, so each accepted jump restarts
                // the curve from jumpSpeed.
                theJumpStartTime = Time.time;

				if (transform.name == "Bodhi")
				{
					animation.Play("jump");
					// Resetting time to 0 replays the clip from its start even if it is still
					// playing.
					animation["jump"].time = 0 ;
					animation["jump"].speed = 1;
				} 
                else if (transform.name == "Ostrich(Clone)")
                {
                    animation.Play("jump");
                    animation["jump"].speed = 1;
					childBodhi.animation.CrossFade("ostrich_jump");
					childBodhi.animation["ostrich_jump"].speed = 1;
                }
                else if (transform.name == "Rabbit(Clone)")
                {
                    animation.Play("jump");
                    animation["jump"].time = 0;
                    animation["jump"].speed = 0.6f;

                    childBodhi.animation.CrossFade("rabbit_jump");
                    childBodhi.animation["rabbit_jump"].time = 0;
                    childBodhi.animation["rabbit_jump"].speed = 0.6f;
                }
                else if (transform.name == "Motorcycle(Clone)")
                {
                    animation.CrossFade("jump");
                    animation["jump"].speed = 1;
					childBodhi.animation.CrossFade("motorcycle_jump");
					childBodhi.animation["motorcycle_jump"].speed = 1;

                }
                else if (transform.name == "Skateboard(Clone)")
                {
                    animation.Play("jump");
                    animation["jump"].speed = 1;

					childBodhi.animation.Play("skateboard_jump");
					childBodhi.animation["skateboard_jump"].speed = 1;

                    transform.FindChild("skateboard_bodhi").FindChild("skateboard_bodhi").localPosition = new Vector3(-0.0003275529f, 0.02f, 0.0004670828f);

                }
          
                break;

            // second jump
            case bodhiRunState.jumpTwoUp:
                theJumpStartTime = Time.time;

				if (transform.name == "Bodhi")
				{
					animation.Play("secondjump");
					animation["secondjump"].time = 0;
					animation["secondjump"].speed = 1;

                    if (!UserTempData.isWearInvisibilityCloak || !GetComponent<NewFingerControl>().isAI)
                    {

                        // Turned off, moved 50 ahead and 80 above the character, then turned on
                        // again at that spot.
                        jumpEffect.SetActive(false);
                        jumpEffect.transform.position = transform.position;
                        jumpEffect.transform.position += new Vector3(50f,80f,0f);
                        jumpEffect.SetActive(true);
                    }
                }
                else if (transform.name == "Ostrich(Clone)")
                {
                    animation.Play("secondjump");
                    animation["secondjump"].speed = 1;
					childBodhi.animation.CrossFade("ostrich_secondjump");
					childBodhi.animation["ostrich_secondjump"].speed = 1;
                }
                else if (transform.name == "Rabbit(Clone)")
                {
                    animation.Play("jump");
                    animation["jump"].time = 0;
                    animation["jump"].speed = 0.6f;

                    childBodhi.animation.CrossFade("rabbit_jump");
                    childBodhi.animation["rabbit_jump"].time = 0;
                    childBodhi.animation["rabbit_jump"].speed = 0.6f;
                }
                else if (transform.name == "Motorcycle(Clone)")
                {
                    animation.Play("secondjump");
                    animation["secondjump"].speed = 1;
                    animation["secondjump"].time = 0;

                    childBodhi.animation.Play("motorcycle_jump");
                    childBodhi.animation["motorcycle_jump"].speed = 1;
                    childBodhi.animation["motorcycle_jump"].time = 0;

                }
                else if (transform.name == "Skateboard(Clone)")
                {
                    animation.Play("secondjump");
                    animation["secondjump"].speed = 0.5f;

                    childBodhi.animation.Play("skateboard_secondjump");
                    childBodhi.animation["skateboard_secondjump"].speed = 0.5f;
                    transform.FindChild("skateboard_bodhi").FindChild("skateboard_bodhi").localPosition = new Vector3(-0.0003275529f, -0.008671494f, 0.0004670828f);
                }
                break;

            // relive
            case bodhiRunState.relive: 
				// Control stays off until FixedUpdate sees the fall clip end.
				GetComponent<NewFingerControl>().canControl = false;
                animation.Play("fall");
                theFallStartTime = Time.time;
                break;

            // jump down
            case bodhiRunState.jumpDown:
                // Restarts the fall timer, so FixedUpdate's fall curve begins at zero vertical
                // speed.
                theFallStartTime = Time.time;

				if (transform.name == "Bodhi")
				{
	                // theRunState still holds the previous state here, so a fall out of wave uses
	                // wave_down and a fall out of shoot keeps the shoot clip.
	                if (theRunState == bodhiRunState.wave)
	                {
	                    animation.CrossFade("wave_down");
	                    animation["wave_down"].speed = 0.5f;
	                }
	                else if (theRunState != bodhiRunState.shoot)
	                {
	                    animation.CrossFade("jumpdown");
	                    animation["jumpdown"].speed = 1;
	                }
                    
				}
                else if (transform.name == "Ostrich(Clone)")
                {
                    // Coming straight from a jump, these clones keep their jump clips instead of
                    // switching.
                    if (theRunState != bodhiRunState.jumpUp && theRunState != bodhiRunState.jumpTwoUp)
                    {
                        animation.Play("jumpdown");
                        animation["jumpdown"].speed = 1;
                        childBodhi.animation.CrossFade("ostrich_jumpdown");
                        childBodhi.animation["ostrich_jumpdown"].speed = 1;
                    }
					
                }
                else if (transform.name == "Rabbit(Clone)")
                {
                    if (theRunState != bodhiRunState.jumpUp && theRunState != bodhiRunState.jumpTwoUp)
                    {
                        animation.Play("jumpdown");
                        animation["jumpdown"].time = 0;
                        animation["jumpdown"].speed = 0.6f;

                        childBodhi.animation.CrossFade("rabbit_jumpdown");
                        childBodhi.animation["rabbit_jumpdown"].time = 0;
                        childBodhi.animation["rabbit_jumpdown"].speed = 0.6f;
                    }

                }
                else if (transform.name == "Motorcycle(Clone)")
                {
                    if (theRunState != bodhiRunState.jumpUp && theRunState != bodhiRunState.jumpTwoUp)
                    {
                        animation.Play("jumpdown");
                        animation["jumpdown"].speed = 1;
                        childBodhi.animation.Play("motorcycle_jumpdown");
                        childBodhi.animation["motorcycle_jumpdown"].speed = 1;
                    }
                }
                else if (transform.name == "Skateboard(Clone)")
                {
                    if (theRunState != bodhiRunState.jumpUp && theRunState != bodhiRunState.jumpTwoUp)
                    {
                        animation.Play("jumpdown");
                        animation["jumpdown"].speed = 0.5f;
                        childBodhi.animation.Play("skateboard_jumpdown");
                        childBodhi.animation["skateboard_jumpdown"].speed = 0.5f;
                        transform.FindChild("skateboard_bodhi").FindChild("skateboard_bodhi").localPosition = new Vector3(-0.0003275529f, -0.021f, 0.0004670828f);
                    }
                }

                break;

            // wave bodhi jump up and wave 
            case bodhiRunState.wave:
                // lastState is written only by SlowDown, so the wave clip plays only when the
                // saved state was wave.
                if (lastState == bodhiRunState.wave)
                {
                    animation.Play("wave");
                }
                else
                {
                    animation.Stop();
                }

                break;
            // use shoot
            case bodhiRunState.shoot:

				if (transform.name == "Bodhi")
				{
					animation.Play("shoot");
					animation["shoot"].time = 0;
					animation["shoot"].speed = 0.45f;
				}
                

                theJumpStartTime = Time.time;
                break;

            case bodhiRunState.shootJumpDown:
                break;
            // when use helicopter,show speed changed
            case bodhiRunState.machine:
				// The rabbit clone keeps its current clip; other objects run at 0.2 speed.
				if (transform.name != "Rabbit(Clone)")
				{
					animation.CrossFade("run");
                	animation["run"].speed = 0.2f;
				}

                break;

            // game successfully finished ,show victory affect
            case bodhiRunState.victory:
				
				if (transform.name == "Bodhi")
				{
					animation.Play("victory");
					animation["victory"].speed = 1;
				}
                break;


            // Use ostrich
            case bodhiRunState.ostrich:
				
				if (transform.name == "Bodhi")
				{
	                animation.Play("ostrich_run");
	                animation["ostrich_run"].speed = 1;
				}
                break;

            // use rabbit
            case bodhiRunState.rabbit:
				
				if (transform.name == "Bodhi")
				{
	                animation.Play("rabbit_run");
	                animation["rabbit_run"].speed = 30;
				}
                break;
            // use bear
            case bodhiRunState.bear:

                // Shuts any magnet first, posts DestroyForceField, then opens a held magnet that
                // StopBearThrowCitieEffect closes after 4 s.
                ShutCitie();
                NotificationCenter.DefaultCenter.PostNotification(this, "DestroyForceField");
                OpenCitie();
                // thunder electrify bohi 4s ,after 4s,stopthundereffect
                Invoke("StopBearThrowCitieEffect", 4f);
                
                break;

            case bodhiRunState.motorcycle:
				if (transform.name == "Bodhi")
				{
	                animation.Play("motorcycle_run");
	                animation["motorcycle_run"].speed = 1;
				}

                break;
            case bodhiRunState.skateboard:
				if (transform.name == "Bodhi")
				{
	                animation.Play("skateboard_enter");
	                animation["skateboard_enter"].speed = 1;
				}
                break;
            case bodhiRunState.skateboardEnter:
                if (transform.name == "Skateboard(Clone)")
                {
                    animation.Play("enter");
                    animation["enter"].speed = 1;
                }
                break;
            case bodhiRunState.hole:
				if (transform.name == "Bodhi")
				{
                	// Without the collider, no ground contact ends the hole sink in FixedUpdate.
                	collider.enabled = false;

					animation.Play("jumpdown");
					animation["jumpdown"].speed = 1;
				}
                break;
            default: break;
        }
        // Assigned last so the cases above can compare against the previous state.
        theRunState = n;
    }

    public bool IsPause()
    {
        return isPause;
    }

    // play star texiao
    public void PlayCoinEffect(Vector3 pos, Quaternion rorate)
    {
        // Loaded by name from Resources; a second attempt is made if the first result is not a
        // GameObject.
        coinEffect = Instantiate(Resources.Load("StarEffect"), pos, rorate) as GameObject;
        if (coinEffect == null)
        {
            coinEffect = Instantiate(Resources.Load("StarEffect"), pos, rorate) as GameObject;
        }
    }
    public void PlayDeadAudio()
    {

        if (name == "Bodhi")
        {
            // Rewinds so a repeat call restarts the sound; only the object named Bodhi plays it.
            deadAudio.time = 0;
            deadAudio.volume = GlobelSetting.seVolume;
            deadAudio.Play();
        }
    }

    IEnumerator PlayNormalDeadAudio(float wtime)
    {
        // Waits in scaled time, so a pause delays the sound.
        yield return new WaitForSeconds(wtime);
        if (name == "Bodhi")
        {
            ndeadAudio.volume = GlobelSetting.seVolume;
            ndeadAudio.Play();
        }
    }
    
    // reset bodhi 
    public void BodhiStateReset()
    {
        // Called from BodhiChangeState on entering nun or die.
        iscitieOn = false;
    }

    public void ResetBodhiRunState()
    {
        // Direct assignment bypasses BodhiChangeState's guard, so this is a way out of states such
        // as ostrich or die; nothing else is reset, and hasEnd still blocks later changes.
        theRunState = bodhiRunState.nun;
    }
    void StopBearThrowCitieEffect()
    {
        // Runs 4 s after the bear state opened a held magnet.
        ShutCitie();
        NotificationCenter.DefaultCenter.PostNotification(this, "StopCitieEffect");
    }

    void DestroyForceField()
    {

    }

    void DestroyTheEffect()
    {

    }
}
