/*
 * Controls one mummy obstacle as a small state machine stepped in FixedUpdate. The mummy stays
 * idle until the human player comes within 600 units. It then runs along dircetion and turns
 * around when it hits a rock. It is destroyed when it leaves the camera's left collider, or when
 * it falls below a set height during JUMPDOWN. On every physics step it also makes nearby AI
 * runners jump. When it touches a runner riding one of four props, the ride ends; for the human
 * player, that contact either destroys the mummy or reports the player's death with deadID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MummyController : MonoBehaviour
{
    public int deadID;
    private MummyState state;

    private MummyState lastState;

    private float velocity;

    private float maxVelocity = 200f;

    /// <summary>
    /// The direction of travel, scaled by velocity on each step. It starts along negative x, flips
    /// sign on STRIKE and gains a downward y part during JUMPDOWN.
    /// </summary>
    private Vector3 dircetion = new Vector3(-1, 0, 0);

    private float acceleration = 100f;

    private float gravity = 30f;

    private float rotateTick;

    private MummyFootAction leftFoot;

    private MummyFootAction rightFoot;

    private bool isStartMoving;

    [HideInInspector]
    public GameObject player;

    private AudioSource mummyAudio;

    private bool isShowTime = true;

    public MummyState GetLastState()
    {
        return this.lastState;
    }

    public MummyState GetState()
    {
        return this.state;
    }

    /// <summary>
    /// Returns true when the collider belongs to a rider of an ostrich, rabbit, skateboard or
    /// motorcycle. That is either the prop clone itself, or "Bodhi" in one of those run states. In
    /// that case it zeroes the prop's usedTime, found on the collider or on its root. Any other
    /// collider returns false and changes nothing.
    /// </summary>
    private bool SuperDead(Collider other)
    {
        if (other.name != "Bodhi")
        {
            string propName = other.name;
            if (propName == "Ostrich(Clone)" || propName == "Rabbit(Clone)" || propName == "Motorcycle(Clone)" ||
                propName == "Skateboard(Clone)")
            {
                other.gameObject.GetComponent<PropsAction>().usedTime = 0f;
                return true;
            }
        }
        else
        {
            BodhiControl bodhi = other.gameObject.GetComponent<BodhiControl>();
            if (bodhi.theRunState == bodhiRunState.ostrich ||
                bodhi.theRunState == bodhiRunState.rabbit || 
                bodhi.theRunState == bodhiRunState.skateboard || 
                bodhi.theRunState == bodhiRunState.motorcycle)
            {
                other.transform.root.GetComponent<PropsAction>().usedTime = 0f;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Runs the entry action for newState, then records the previous state. For DEAD, Destroy takes
    /// effect at the end of the frame, so the state fields are still updated.
    /// </summary>
    public void SetState(MummyState newState)
    {
        switch (newState)
        {
            case MummyState.STOP:
                 this.animation.Stop();
                this.rigidbody.velocity = new Vector3(0f, 0f, 0f);
                break;
            case MummyState.RUN:
                 this.animation.CrossFade("run");
                 this.animation["run"].speed = 1f;
                // Entering RUN restarts from zero speed, so after each turn the mummy takes 2 s
                // (200 at 100 per second) to reach maxVelocity again.
                this.velocity = 0f;
                break;
            case MummyState.JUMP:
                 this.animation.CrossFade("jump");
                break;
            case MummyState.JUMPDOWN:
                 this.animation.CrossFade("jumpdown");
                break;
            case MummyState.STRIKE:
                this.animation.CrossFade("run");
                this.rigidbody.velocity = new Vector3(0,0f,0f);
                this.dircetion = -this.dircetion;
                break;
            case MummyState.DEAD:
                UnityEngine.Object.Destroy(base.gameObject);
                break;
        }
        this.lastState = this.state;
        this.state = newState;
    }

    private void FixedUpdate()
    {
        if (player.GetComponent<BodhiControl>().IsPause())
        {
            return;
        }
        // AI runners within 100 units that are in the normal run state, with curRundis at least 20
        // below rundis, are made to jump on every physics step in which this holds.
        Collider[] aroundPlayers = Physics.OverlapSphere(transform.position, 100.0f);
        foreach (var aroundPlayer in aroundPlayers)
        {
            if (aroundPlayer.tag == "Player")
            {
                NewFingerControl finger =
                        aroundPlayer.GetComponent<NewFingerControl>();

                if (finger.isAI && finger.info.curRundis <= 
                    finger.info.rundis - 20f && finger.GetComponent<BodhiControl>(
                    ).theRunState == bodhiRunState.run)
                {
                    finger.JumpPress();
                }
            }
        }
        if (this.isStartMoving)
        {
            switch (this.state)
            {
                case MummyState.STOP:
                    break;
                case MummyState.RUN:
                    this.UpdateRun();
                    break;
                case MummyState.JUMP:
                    this.UpdateJump();
                    break;
                case MummyState.JUMPDOWN:
                    this.UpdateJumpDown();
                    break;
                case MummyState.STRIKE:
                    this.UpdateStrike();
                    break;
                case MummyState.DEAD:
                    this.UpdateDead();
                    break;
            }
            return;
        }
        // The distance is checked only while the mummy is idle. Once set, isStartMoving stays
        // true, and state updates begin on the next physics step.
        if (Vector3.Distance(base.transform.position, this.player.transform.position) < 600f && !this.isStartMoving)
        {
            this.isStartMoving = true;
        }
    }

    private void Start()
    {
        // The foot components are found by a fixed bone path; renaming any bone on that path makes
        // this lookup throw.
        this.leftFoot = base.transform.FindChild("Bip001").FindChild("Bip001 Pelvis"
            ).FindChild("Bip001 Spine").FindChild("Bip001 L Thigh").FindChild(
            "Bip001 L Calf").FindChild("Bip001 L Foot").GetComponent<MummyFootAction>(
            );
        this.rightFoot = base.transform.FindChild("Bip001").FindChild(
            "Bip001 Pelvis").FindChild("Bip001 Spine").FindChild("Bip001 R Thigh"
            ).FindChild("Bip001 R Calf").FindChild("Bip001 R Foot").GetComponent<
            MummyFootAction>();
        this.SetState(MummyState.RUN);
        // player becomes the first Player-tagged object that is not AI. FixedUpdate dereferences
        // it, so the scene needs such an object.
        foreach (GameObject t in GameObject.FindGameObjectsWithTag("Player"))
        {
            if (t.GetComponent<NewFingerControl>().isAI)
            {
                continue;
            }
            this.player = t;
            break;
        }
        this.mummyAudio = base.gameObject.AddComponent<AudioSource>();
        this.mummyAudio.clip = (Resources.Load("Audio/SoundEffect/mummy") as AudioClip);
        this.mummyAudio.playOnAwake = false;
        this.mummyAudio.volume = GlobelSetting.seVolume;
    }

    private void UpdateDead()
    {
    }

    private void UpdateJump()
    {
    }

    private void UpdateJumpDown()
    {
        // Gravity lowers the direction's y by 30 per second, so the downward speed grows with
        // velocity. The change to y stays in dircetion.
        this.dircetion = new Vector3(this.dircetion.x, this.dircetion.y - this.gravity * Time.fixedDeltaTime, this.dircetion.z);
        this.rigidbody.velocity = this.velocity * this.dircetion;
        if (base.transform.position.y <= -320f)
        {
            this.SetState(MummyState.DEAD);
        }
    }

    private void UpdateRun()
    {
        if (this.isShowTime)
        {
            this.mummyAudio.Play();
            this.isShowTime = false;
        }
        // Speed rises by 100 per second and is capped at 200; at fixedDeltaTime 0.02 it grows by 2
        // per step.
        if (this.velocity < this.maxVelocity)
        {
            this.velocity = this.velocity + (this.acceleration * Time.fixedDeltaTime);
            if (this.velocity > this.maxVelocity)
            {
                this.velocity = this.maxVelocity;
            }
        }
        // Velocity is applied only while at least one foot reports no ground contact; with both
        // feet grounded, the body is held still.
        if (!this.leftFoot.isOnGround || !this.rightFoot.isOnGround)
        {
            this.rigidbody.velocity = this.velocity * this.dircetion;
            return;
        }
       this.rigidbody.velocity  = Vector3.zero;
    }

    private void UpdateStrike()
    {
        // Turns at 180 degrees per second, so the half turn takes about one second. Any overshoot
        // past 180 that builds up in rotateTick is turned back before RUN resumes.
        float turnStep = 180f * Time.fixedDeltaTime;
        base.transform.localEulerAngles = base.transform.localEulerAngles + new Vector3(
            0f, -turnStep, 0f);
        this.rotateTick = this.rotateTick + turnStep;
        if (this.rotateTick >= 180f)
        {
            base.transform.localEulerAngles = base.transform.localEulerAngles + new Vector3(0f, 
                this.rotateTick - 180f, 0f);
            this.SetState(MummyState.RUN);
            this.rotateTick = 0f;
        }
    }

    private void OnTriggerEnter(Collider c)
    {
        if (c.tag == "Player" )
        {
            // AI runners neither kill the mummy nor die here; SuperDead is called only to end
            // their prop ride.
            if (c.GetComponent<NewFingerControl>().isAI)
            {
                SuperDead(c);
            }
            else
            {
                // After game over, nothing happens. Otherwise, riding a prop destroys the mummy,
                // and any other contact sends the death notification and deadID.
                if (!MainGameControl.IsGameOver)
                {
                    if (SuperDead(c))
                    {
                        Destroy(gameObject);
                    }
                    else
                    {
                        NotificationCenter.DefaultCenter.PostNotification(this, "IamDead");
                        DeadInfo.SetDeadType(deadID);
                    }
                }
            }
        }
        else
        {
            if (c.name == "Rock")
            {
                SetState(MummyState.STRIKE);
            }
        }
    }
    private void OnTriggerExit(Collider c)
    {
        if (c.name == "CameraCollider_L")
        {
            SetState(MummyState.DEAD);
        }
    }
}
