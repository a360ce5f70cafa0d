/*
 * Launcher pad that retextures its stage to match the loaded level and fires the player from its
 * ShootPoint. Start picks one of four textures from the first letter of GlobelMember.LoadedLevel,
 * keeps the fireTail child as a hidden template and adds an AudioSource. On a Player trigger it
 * switches the player to the shoot state, moves it to ShootPoint, spawns muzzle and smoke effects,
 * clones the fire tail onto the pelvis bone and plays the sound. DestroyBodhiSmoke, scheduled by
 * Invoke, later removes the smoke and muzzle effect.
 */
using UnityEngine;

public class ShootGun : MonoBehaviour 
{
	public Texture2D shoot_desert;
	public Texture2D shoot_easter;
	public Texture2D shoot_paris;
	public Texture2D shoot_greatwall;
	void Start ()
	{
        // Without a level name the first texture is used; "y" selects 0, "e" 1, "p" 2 and any
        // other letter 3.
        string mapname = "y";
        if (GlobelMember.LoadedLevel != null)
            mapname = GlobelMember.LoadedLevel.Substring(0,1);
        if (mapname == "y")
        {
            InitShoot(0);
        }
        else if (mapname == "e")
        {
            InitShoot(1);
        }
        else if (mapname == "p")
        {
            InitShoot(2);
        }
        else
        {
            InitShoot(3);
        }
		fireTail = transform.FindChild("fireTail").gameObject;

		// The child itself stays inactive and only serves as the template copied onto each
		// launched player.
		fireTail.SetActive(false);
		// Read once here, so muzzle effects spawn where ShootPoint was at Start even if the
		// launcher moves later.
		shotPointPos = transform.FindChild("ShootPoint").transform.position;
		shootAudio = gameObject.AddComponent<AudioSource>();
		shootAudio.clip = Resources.Load("Audio/SoundEffect/shoot") as AudioClip;
		shootAudio.playOnAwake = false;
	
	}

	void SpecialEffect()
	{
		fireEffect = Instantiate(Resources.Load ("Effect/3/ShootEffect"),shotPointPos,Quaternion.identity) as GameObject;
	}

	void Update ()
	{
	}

	void OnTriggerEnter(Collider c)
	{

		if (c.tag == "Player")
		{
            c.GetComponent<BodhiControl>().BodhiChangeState(bodhiRunState.shoot);
            // Uses ShootPoint's current position rather than the cached shotPointPos.
            c.transform.position = transform.FindChild("ShootPoint").transform.position;
            SpecialEffect();
            // Only a launcher object named exactly Shoot plays the NewBattery animation.
            if(transform.name == "Shoot")
            {
                transform.FindChild("Playing a stage").FindChild("NewBattery").gameObject.animation.Play();
            }
            if(fireTail != null)
            {
                GameObject fireTailTemp = Instantiate(fireTail) as GameObject;
                // Keeps the template's name instead of the "(Clone)" suffix Unity adds to copies.
                fireTailTemp.name = fireTail.name;
       
                fireTailTemp.transform.parent = c.transform.FindChild("Bip005").FindChild("Bip005 Pelvis");
                fireTailTemp.transform.localPosition = Vector3.zero;
                fireTailTemp.SetActive(true);
            }
            // The smoke is parented to the tail bone and snapped to it, so it trails the player
            // while launched.
            bodhiSmoke = Instantiate(Resources.Load("Effect/4/BodhiSmoke"),c.transform.position,Quaternion.identity) as GameObject;
            bodhiSmoke.transform.parent = c.transform.FindChild("Bip005").FindChild("Bip005 Pelvis").FindChild("Bip005 Tail");
            bodhiSmoke.transform.position = bodhiSmoke.transform.parent.position;
            // After bodhiSmokeTime seconds the smoke and muzzle effect referenced at that moment
            // are destroyed.
            Invoke("DestroyBodhiSmoke",bodhiSmokeTime);
            // Volume is read from the player's settings on every shot, so changes apply to the
            // next launch.
            shootAudio.volume = GlobalManager.instance.playerInfoController.GetSoundVol();
            shootAudio.Play();
		}
	}


    void DestroyBodhiSmoke()
    {
        Destroy(bodhiSmoke);
        Destroy(fireEffect);
    }

	/// <summary>
	/// Returns without change if the stage or its Box06 child is missing; otherwise both stage
	/// meshes get the texture chosen by index.
	/// </summary>
	void InitShoot(int index)
	{
		Transform stage = transform.FindChild("Playing a stage");
		if(stage == null)
			return;

		if(stage.FindChild("Box06") == null)
			return;

		switch(index)
		{
			case 0:
				stage.FindChild("______001").renderer.material.mainTexture = shoot_desert;
				stage.FindChild("Box06").renderer.material.mainTexture = shoot_desert;
				break;
			case 1:
				stage.FindChild("______001").renderer.material.mainTexture = shoot_easter;
				stage.FindChild("Box06").renderer.material.mainTexture = shoot_easter;
				break;
			case 2:
				stage.FindChild("______001").renderer.material.mainTexture = shoot_paris;
				stage.FindChild("Box06").renderer.material.mainTexture = shoot_paris;
				break;

			case 3:
				stage.FindChild("______001").renderer.material.mainTexture = shoot_greatwall;
				stage.FindChild("Box06").renderer.material.mainTexture = shoot_greatwall;
				break;
		}
		
	}

    /// <summary>
    /// Seconds between a launch and DestroyBodhiSmoke.
    /// </summary>
    float bodhiSmokeTime = 1f;
	GameObject fireEffect;
	GameObject fireTail;
    GameObject bodhiSmoke;
	Vector3 shotPointPos;
	AudioSource shootAudio;
}
