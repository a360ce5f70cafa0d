using UnityEngine;
using System.Collections;

/// <summary>
/// 网络请求：挂在全局对象上，每个请求一个协程，完成后回调
/// </summary>
public class WWWServer : MonoBehaviour
{
	public delegate void WWWCallback(WWW www);

	/// <summary>
	/// GET 请求
	/// </summary>
	/// <param name="url"></param>
	/// <param name="callback"></param>
	public void callServer(string url, WWWCallback callback)
	{
		StartCoroutine(request(new WWW(url), callback));
	}

	/// <summary>
	/// POST 请求
	/// </summary>
	/// <param name="url"></param>
	/// <param name="form"></param>
	/// <param name="callback"></param>
	public void callServerPost(string url, WWWForm form, WWWCallback callback)
	{
		StartCoroutine(request(new WWW(url, form), callback));
	}

	private IEnumerator request(WWW www, WWWCallback callback)
	{
		yield return www;
		// 失败也回调，由调用者检查 www.error
		if (callback != null)
		{
			callback(www);
		}
	}
}
