/*
 * Menu button handlers that each load a scene by name. The exceptions are multiEnter, which opens
 * the alert view when GlobelMember reports no network and the login view otherwise, and AlartOK,
 * which hides the alert.
 */
using UnityEngine;

public class MenuStart : MonoBehaviour
{
    public GameObject ala;

    public GameObject loginView;

    private void achievement()
    {
        Application.LoadLevel("Achievement");
    }

    private void AlartOK()
    {
        // GameObject.Find finds only active objects, so this works only while "alartView" is
        // showing.
        GameObject.Find("alartView").SetActive(false);
    }

    private void multiEnter()
    {
        if (GlobelMember.theNetWork == NetworkState.offNet)
        {
            this.ala.SetActive(true);
        }
        else
        {
            this.loginView.SetActive(true);
        }
    }

    private void ScoreBoard()
    {
        Application.LoadLevel("ScoreScene");
    }

    private void shop()
    {
        Application.LoadLevel("Shop");
    }

    private void singleStart()
    {
        Application.LoadLevel("ChooseFriends");
    }

    private void Start()
    {
    }

    private void theMenuStart()
    {
        Application.LoadLevel("ChooseFriends");
    }

    private void Update()
    {
    }
}
