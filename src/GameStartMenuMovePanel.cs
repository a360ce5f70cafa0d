/*
 * Toggles a panel's three account buttons. When isLogin is true, facebook and weibo show and
 * logout hides; when it is false, the reverse happens.
 */
using UnityEngine;

public class GameStartMenuMovePanel : MonoBehaviour
{
	public GameObject btn_facebook;
	public GameObject btn_weibo;
	public GameObject btn_logout;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void showView(bool isLogin)
	{
		if (isLogin)
		{
			this.btn_facebook.SetActive(true);
			this.btn_weibo.SetActive(true);
			this.btn_logout.SetActive(false);
		}
		else
		{
			this.btn_facebook.SetActive(false);
			this.btn_weibo.SetActive(false);
			this.btn_logout.SetActive(true);
		}
	}
}
