/*
 * Handles a coin. When the human player named Bodhi touches a child named star, it plays the coin
 * effect and, for coin or bigcoin tags, plays the sound, adds score and destroys the parent, then
 * refreshes the game score. While ciTieOn is set, Update eases the coin toward a point 50 units
 * above the player. The StopCitieEffect notification turns that pull off.
 */
using UnityEngine;

public class CoinTouch : MonoBehaviour {
    MainGameControl mainGameControl;
    float startY;
    public AnimationCurve ac;
    public GameObject ef;
    public GameObject efOnce;
    public bool ciTieOn;
    GameObject bodhi;
    public ParticleEmitter pe;
    public AnimationCurve curve;
	// Use this for initialization
	void Start () 
    {
        FindPlayer();
        NotificationCenter.DefaultCenter.AddObserver(this, "FindPlayer");
        NotificationCenter.DefaultCenter.AddObserver(this, "StopCitieEffect");
    }

    void FindPlayer()
    {
        // The cached player is used every frame by Update while ciTieOn is set.
        bodhi = GameObject.FindGameObjectWithTag("Player");
    }

    void StopCitieEffect()
    {
        ciTieOn = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.name == "Bodhi")
        {
            if (other.GetComponent<NewFingerControl>().isAI)
            {
                return;
            }
            mainGameControl = GameObject.FindGameObjectWithTag("GameController").GetComponent<MainGameControl>();
            // Only the child named star scores; other colliders of the coin do nothing here.
            if(transform.name == "star")
            {
                other.GetComponent<BodhiControl>().PlayCoinEffect(transform.position + new Vector3(30.0f,15.0f,0.0f),transform.rotation);
                if(transform.tag == "coin")
                {
                    other.GetComponent<CoinAudioController>().PlayCoinTouchAudio();
                    PlayerScore.AddCoin(1, 0);
                    Destroy(transform.parent.gameObject);
                }
                else if(transform.tag == "bigcoin")
                {
                    other.GetComponent<CoinAudioController>().PlayBigCoinTouchAudio();
                    PlayerScore.AddCoin(1, 1);
                    Destroy(transform.parent.gameObject);
                }
                // This runs for any star, even when its tag is neither coin nor bigcoin and
                // nothing was destroyed.
                mainGameControl.UpdateGameScore();
            }
        }
    }
        
    void Update () 
    {
        if(ciTieOn)
        {
            if (bodhi.GetComponent<BodhiControl>().xSpeed > 400.0f)
            {
                // The Lerp factor deltaTime*13 covers a fraction of the remaining distance each
                // frame: at 60 fps about 22%, versus about 17% in the slower branch.
                transform.position = Vector3.Lerp(transform.position, new Vector3(bodhi.transform.position.x,bodhi.transform.position.y + 50.0f, bodhi.transform.position.z), Time.deltaTime * 13.0f);
            }
            else
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3(bodhi.transform.position.x,bodhi.transform.position.y + 50.0f, bodhi.transform.position.z), Time.deltaTime * 10.0f);
            }
            // Within 10 units of the player's pivot, the coin snaps straight onto it.
            if (Vector3.Distance(transform.position, bodhi.transform.position) <= 10.0f)
            {
                transform.position = bodhi.transform.position;
            }
        }
    }
}
