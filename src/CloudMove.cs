/*
 * Keeps five cloud copies drifting around the player. Start finds the Player-tagged object and
 * spawns the clouds. Each frame, Update moves every cloud and respawns any cloud more than 200
 * units behind the player at 200 units ahead, with a fresh random size, height and transparency.
 */
using UnityEngine;
using System.Collections.Generic;

public class CloudMove : MonoBehaviour {
    public GameObject Cloud;
    private List<GameObject> Clouds;
    private Transform bodhiPos;
    private float scaleFact;

	// Use this for initialization
	void Start () {
        Clouds = new List<GameObject>();
        bodhiPos = GameObject.FindGameObjectWithTag("Player").transform;
        CreatClouds();
	}
	
	// Update is called once per frame
	void Update () {
        // The bound of 5 must match the count created in CreatClouds, or Clouds[i] goes out of
        // range.
        for (int i = 0; i < 5; i++)
        {
            GameObject cloud = Clouds[i];
            // Speed scales with the square of this object's x scale times 10 along the cloud's
            // local x axis; with x scale 2 a cloud moves 40 units per second.
            cloud.transform.Translate(-1 * transform.localScale.x * transform.localScale.x * Time.deltaTime * 10.0f, 0.0f, 0.0f);
            if (bodhiPos.position.x - cloud.transform.position.x > 200.0f)
            {
                CloudReset(200, i);
            }
        }
	}

    void CloudReset(int offset, int index)
    {
        GameObject cloud = Clouds[index];
        // Integer Random.Range excludes the upper bound, so scaleFact is 0.5 to 0.9 and the x
        // factor is 0.7 or 0.8. For example, 0.6 gives alpha 0.6 and z at player z minus 0.15.
        scaleFact = Random.Range(5, 10) / 10.0f;
        cloud.transform.localScale = new Vector3(scaleFact * Random.Range(7, 9) / 10.0f, scaleFact, scaleFact);
        cloud.transform.position = new Vector3(bodhiPos.position.x + offset, Random.Range(60, 120), bodhiPos.position.z + scaleFact - 0.75f);
        cloud.renderer.material.SetColor("_Color", new Vector4(1.0f, 1.0f, 1.0f, scaleFact));
    }

    void CreatClouds()
    {
        for (int i = 0; i < 5; i++)
        {
            scaleFact = Random.Range(5, 10) / 10.0f;
            GameObject cloud = (GameObject)Instantiate(Cloud, new Vector3(bodhiPos.position.x + Random.Range(-300, 300), Random.Range(70, 110), bodhiPos.position.z + scaleFact - 0.75f), Cloud.transform.rotation);
            cloud.transform.localScale = new Vector3(scaleFact * Random.Range(7, 9) / 10.0f, scaleFact, scaleFact);
            cloud.transform.position = new Vector3(bodhiPos.position.x + Random.Range(-200, 200), Random.Range(60, 120), bodhiPos.position.z + scaleFact - 0.75f);
            cloud.renderer.material.SetColor("_Color", new Vector4(1.0f, 1.0f, 1.0f, scaleFact));
            Clouds.Add(cloud);
        }
    }
}
