/*
 * Shows one friend candidate. initView switches to the filled look, writes the name and the sex
 * icon, shows a default head picture and then starts a coroutine that downloads the friend's
 * picture and swaps it in when it arrives. The isSelect property keeps the selection flag and the
 * background sprite in step.
 */
using UnityEngine;
using System.Collections;

public class GameChoiceFriends_item_down : MonoBehaviour {
	public GameObject go_show;
	public GameObject go_null;

	public UISprite sp_bg;
	public UILabel lb_name;
	public UISprite sp_sex;
	public UITexture texture_head;

	public string TxtName;
	public Texture2D _texture;

	bool _isSelect;

	FriendData _friendData;

	void Awake(){
	}

	void Update () {
	
	}

	void showView(int type){
		switch(type){
		case 1:
			showSomeBody();
			break;
		default:
			showDefaultView();
			break;
		}
	}


	void showDefaultView(){
		go_show.SetActive (false);
		go_null.SetActive (true);

	}

	void showSomeBody(){
		go_show.SetActive (true);
		go_null.SetActive (false);

		isSelect = false;
	}

	//在没有父类活动情况下清除选择
	public void clear(){
		isSelect = false;
	}

	public void initView(FriendData fd){
		showView (1);
		_friendData = fd;
		fdname = fd.name;
		sex = fd.isMan;

		// Loaded before the download starts, so a picture is shown while the download runs.
		Texture2D t = Resources.Load("2dUI/Texture/defaultHead")as Texture2D;
		texture_head.mainTexture = t;
		_texture = t;

		StartCoroutine("downPic");
	}

	IEnumerator downPic(){
		WWW w = new WWW(_friendData.picUrl);
		yield return w;
		// On a download error the default head stays in place.
		if(!string.IsNullOrEmpty(w.error)){
			
		}else{
			Texture2D texture = w.texture;
			_texture = texture;
			
			texture_head.mainTexture = _texture;
			
		}
		w.Dispose();
	}

	void showSelected(bool isSelect){


		if(isSelect){
			sp_bg.spriteName = "6_select";
		}else{
			sp_bg.spriteName = "6";
		}
	}

	#region property
	public bool sex{
		set{
			if(value){
				sp_sex.spriteName = "14";//man
			}else{

				sp_sex.spriteName = "13";
			}
		}
	}



	public string fdname{
		set{
			lb_name.text = value;
		}
	}

	public bool isSelect
	{
		get{return _isSelect;}
		set{
			_isSelect = value;
			// Every write also updates the background, so set isSelect rather than _isSelect.
			showSelected (value);
		}
	}


	#endregion
}
