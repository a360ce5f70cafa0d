/*
 * Shows and closes the in-game dialogs (pause, settings, save-me, social, game over) by loading
 * prefabs from Resources and adding them as NGUI children of this object. Each show method keeps
 * the new dialog's component in a field so the matching close can destroy its GameObject, and
 * callbacks passed to the dialogs route their buttons back to the event_ methods. Save-me runs the
 * saveme dialog, then the three-count dialog on accept. Social opens over game over and hides it;
 * closing social brings game over back.
 */
using System;
using UnityEngine;

public class GameUIController : MonoBehaviour
{
	public GameObject pauseControl;
	private GameSaveMe_saveme _gamesaveme_saveme;
	private GameSaveMe_count _gamesaveme_threecout;
	private UIGameSocial _gameSocial;
	private UIGameOver _gameOver;

	private void Start()
	{
		// Registers for the save-me notification. The solo button prefab goes under this object's
		// parent, not under this object.
		NotificationCenter.DefaultCenter.AddObserver(this, "event_showGameSaveMe");
		GameObject soloButton = Resources.Load("2dUI/Prefab/Prefab_SoloButton") as GameObject;
		NGUITools.AddChild(base.transform.parent.gameObject, soloButton);
	}

	private void Update()
	{
	}

	public void showPauseControl()
	{
		this.pauseControl.SetActive(true);
	}

	/// <summary>
	/// Settings closes through showPauseControl, which reactivates the pause control that
	/// event_showGameSetting hid.
	/// </summary>
	private void showGameSetting()
	{
		GlobalManager.instance.dialogController.showGameSetting(base.gameObject, new CallBack(this.showPauseControl));
	}

	private void showGameSaveMe_saveme()
	{
		GameObject dialog = (GameObject)Resources.Load("2dUI/Prefab/Prefab_GameSaveMe_saveme");
		dialog = NGUITools.AddChild(base.gameObject, dialog);
		this._gamesaveme_saveme = dialog.GetComponent<GameSaveMe_saveme>();
		this._gamesaveme_saveme.showView(new Closeback(this.event_GameSaveme_saveme_close), new Closeback(this.event_GameSaveme_saveme));
	}

	private void showGameSaveMe_ThreeCount()
	{
		GameObject dialog = (GameObject)Resources.Load("2dUI/Prefab/Prefab_GameSaveMe_count");
		dialog = NGUITools.AddChild(base.gameObject, dialog);
		this._gamesaveme_threecout = dialog.GetComponent<GameSaveMe_count>();
		this._gamesaveme_threecout.showView(new Closeback(this.event_GameSaveme_threecount_close));
	}

	private void closeGameSaveMe_saveme()
	{
		UnityEngine.Object.Destroy(this._gamesaveme_saveme.gameObject);
	}

	private void closeGameSaveMe_threecount()
	{
		UnityEngine.Object.Destroy(this._gamesaveme_threecout.gameObject);
	}

	private void showGameSocial(GameType gameType)
	{
		GameObject dialog = (GameObject)Resources.Load("2dUI/Prefab/Prefab_GameSocial");
		dialog = NGUITools.AddChild(base.gameObject, dialog);
		this._gameSocial = dialog.GetComponent<UIGameSocial>();
		this._gameSocial.showView(this, gameType);
	}

	private void closeGameSocial()
	{
		UnityEngine.Object.Destroy(this._gameSocial.gameObject);
	}

	private void showGameOver(gameOverType type)
	{
		GameObject dialog = (GameObject)Resources.Load("2dUI/Prefab/Prefab_GameOver");
		dialog = NGUITools.AddChild(base.gameObject, dialog);
		this._gameOver = dialog.GetComponent<UIGameOver>();
		this._gameOver.showView(type, this);
	}

	/// <summary>
	/// Needs showGameOver to have run first, because it hides _gameOver.
	/// </summary>
	public void event_showGameSocial(GameType gameType)
	{
		this.showGameSocial(gameType);
		this._gameOver.hideView();
	}

	public void event_closeGameSocial()
	{
		this.closeGameSocial();
		this._gameOver.backView();
	}

	public void event_showGameSetting()
	{
		this.showGameSetting();
		this.pauseControl.gameObject.SetActive(false);
	}

	public void event_showGameOver(gameOverType type)
	{
		this.showGameOver(type);
	}

	/// <summary>
	/// On return to the app, presses pause through the pause control and marks the game paused,
	/// unless the state is buyEvent.
	/// </summary>
	public void event_ApplicationBackToGame(MyGameStat gameStat, MainGameControl mainGame)
	{
		if (gameStat == MyGameStat.buyEvent)
		{
			return;
		}
		this.pauseControl.GetComponent<GamePauseControl>().btnPause();
		mainGame.isPause = true;
	}

	public void event_showGameSaveMe()
	{
		this.event_showGameSaveme_saveme();
	}

	public void event_showGameSaveme_saveme()
	{
		this.showGameSaveMe_saveme();
	}

	/// <summary>
	/// Accepting save-me destroys that dialog before the three-count dialog opens.
	/// </summary>
	public void event_GameSaveme_saveme()
	{
		this.closeGameSaveMe_saveme();
		this.showGameSaveMe_ThreeCount();
	}

	public void event_GameSaveme_threecount_close()
	{
		this.closeGameSaveMe_threecount();
	}

	public void event_GameSaveme_saveme_close()
	{
		this.closeGameSaveMe_saveme();
	}
}
