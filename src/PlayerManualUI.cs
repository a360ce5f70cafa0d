/*
 * Drives the tutorial's save-me button through NotificationCenter. pm_PopSaveMe freezes time,
 * shows the button and marks NewPlayerManualControl dead. pm_SaveMeEvent restores time, posts
 * ReliveNewPlayer and hides the button. pm_FinishedNewPlayerManual forwards to
 * pm_GoToMainMenuScene, which NewPlayerManualControl answers by quitting the game.
 */
using UnityEngine;

public class PlayerManualUI : MonoBehaviour
{
    public GameObject pm_SaveMeButton;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "pm_PopSaveMe");
        NotificationCenter.DefaultCenter.AddObserver(this, "HideNewPlayerManualSaveMeButton");
        NotificationCenter.DefaultCenter.AddObserver(this, "ShowNewPlayerManualSaveMeButton");
        // While the study flag is set, the pause button is hidden.
        if (GlobalManager.instance.playerInfoController.GetIsStudy())
        {
            GameObject.Find("Prefab_GamePause").GetComponent<GamePauseControl>().hideBtnPause();
        }
    }

    void Update()
    {

    }

    private void pm_PopSaveMe()
    {
        pm_SaveMeButton.SetActive(true);
        Time.timeScale = 0;
        GameObject.Find("NewPlayerManualControl").GetComponent<NewPlayerManualControl>().isDead = true;
    }

    private void pm_SaveMeEvent()
    {
        // Time is restored here, and ReliveNewPlayer also resumes it through TimeResume.
        Time.timeScale = 1;
        NotificationCenter.DefaultCenter.PostNotification(this, "ReliveNewPlayer");
        pm_SaveMeButton.SetActive(false);
    }

    private void pm_FinishedNewPlayerManual()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "pm_GoToMainMenuScene");
    }

    private void HideNewPlayerManualSaveMeButton()
    {
        pm_SaveMeButton.SetActive(false);
    }

    private void ShowNewPlayerManualSaveMeButton()
    {
        pm_SaveMeButton.SetActive(true);
    }
}
