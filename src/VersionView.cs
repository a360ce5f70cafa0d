using UnityEngine;

/// <summary>
/// The new-version prompt that VersionManage opens: a title, the text of what is new, and a button
/// that opens the download page; the other button closes the prompt.
/// </summary>
public class VersionView : MonoBehaviour
{
	public UILabel titleLabel;

	public UILabel contentLabel;

	private string _url;

	void Start()
	{

	}

	void Update()
	{

	}

	/// <summary>
	/// 刷新界面
	/// </summary>
	/// <param name="title"></param>
	/// <param name="text"></param>
	/// <param name="url"></param>
	public void init(string title, string text, string url)
	{
		titleLabel.text = title;
		contentLabel.text = text;
		_url = url;
	}

	//去下载新版本
	private void yesBtnClick()
	{
		Application.OpenURL(_url);
		NGUITools.Destroy(gameObject);
	}

	private void noBtnClick()
	{
		NGUITools.Destroy(gameObject);
	}
}
