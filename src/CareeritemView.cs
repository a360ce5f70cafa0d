/*
 * Draws one career-level tile with its unlock state, up to three stars, a level-number sprite and
 * an optional connector line, and starts that level when the tile is clicked. init(CareerMode)
 * stores the mode that OnClick and the parameterless init read later. The parameterless init
 * redraws the stored mode in the locked look. A level counts as unlocked when its starlevel is -1
 * or higher.
 */
using UnityEngine;

public class CareeritemView : MonoBehaviour {

	public UISprite _iconSp;
	public UISprite _starSp1;
	public UISprite _starSp2;
	public UISprite _starSp3;
	public UISprite _numSp;
	public BoxCollider _btnBox;
	public UISprite _Line;
	CareerMode careerMode;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void init(CareerMode careerMode) {
		this.careerMode = careerMode;
		// Unlock test: starlevel -1 or higher. The stars below follow starlevel, so a starlevel of
		// 2 lights stars one and two and leaves star three off.
		var isUnlock = careerMode.starlevel >=-1?true:false;
		_btnBox.enabled = isUnlock;
		_iconSp.spriteName =  isUnlock ? "career_"+careerMode.type : "career_lockBG";
        _starSp1.gameObject.SetActive( careerMode.starlevel >= 1?true:false);
        _starSp2.gameObject.SetActive(careerMode.starlevel >= 2 ? true : false);
        _starSp3.gameObject.SetActive(careerMode.starlevel >= 3 ? true : false);
        resetPositionforAndroid();
		if (isUnlock) {
			// Drops only the first character of the name to get the number sprite, so "x12" gives
			// "12"; an empty name would throw here.
			_numSp.spriteName = careerMode.name.Substring (1, careerMode.name.Length - 1);
			_numSp.gameObject.SetActive(true);
		} else {
			_numSp.gameObject.SetActive(false);
		}
		// _Line may be left unassigned, so it is checked before use.
		if(_Line != null) {
			_Line.spriteName = isUnlock ? "line_white" : "line_gray";
		}
	}

    public void init()
    {
        // Always locked here: the collider is off, the lock background and gray line are shown and
        // the number is hidden, while the stars still follow the stored starlevel.
        var isUnlock = false;
        _btnBox.enabled = isUnlock;
        _iconSp.spriteName = isUnlock ? "career_" + careerMode.type : "career_lockBG";
        _starSp1.gameObject.SetActive(careerMode.starlevel >= 1 ? true : false);
        _starSp2.gameObject.SetActive(careerMode.starlevel >= 2 ? true : false);
        _starSp3.gameObject.SetActive(careerMode.starlevel >= 3 ? true : false);
        resetPositionforAndroid();
        if (isUnlock)
        {
            _numSp.spriteName = careerMode.name.Substring(1, careerMode.name.Length - 1);
        }
        else
        {
            _numSp.gameObject.SetActive(false);
        }
        if (_Line != null)
        {
            _Line.spriteName = isUnlock ? "line_white" : "line_gray";
        }
    }

    //caution: android mode is very strange
    //因为android安装shader时会改变自定义的shader内容，但是ios没有此问题，所以要重置graphic对象位置
    private void resetPositionforAndroid() {
        // Only z changes, to -10; x and y keep their prefab values. Both init overloads call this
        // after toggling the stars.
        Transform star1 = _starSp1.gameObject.transform;
        Transform star2 = _starSp2.gameObject.transform;
        Transform star3 = _starSp3.gameObject.transform;
        star1.localPosition = new Vector3(star1.localPosition.x, star1.localPosition.y, -10);
        star2.localPosition = new Vector3(star2.localPosition.x, star2.localPosition.y, -10);
        star3.localPosition = new Vector3(star3.localPosition.x, star3.localPosition.y, -10);        
    }

    public void init_old(CareerMode careerMode) {
        this.careerMode = careerMode;
        var isUnlock = careerMode.starlevel>=-1;
        _btnBox.enabled = isUnlock;
        // Builds sprite names from suffixes instead of toggling objects: "~_" marks a locked icon,
        // "_light" a lit star, and "locked" replaces the number, which is then sized to its atlas
        // entry.
        _iconSp.spriteName = "career_" + (isUnlock ? string.Empty : "~_") + careerMode.type;
        _starSp1.spriteName = "star" + (careerMode.starlevel >= 1 ? "_light" : string.Empty);
        _starSp2.spriteName = "star" + (careerMode.starlevel >= 2 ? "_light" : string.Empty);
        _starSp3.spriteName = "star" + (careerMode.starlevel >= 3 ? "_light" : string.Empty);
        _numSp.spriteName = isUnlock ? careerMode.name.Substring(1) : "locked";
        _numSp.transform.localScale = new Vector3(_numSp.GetAtlasSprite().inner.width, _numSp.GetAtlasSprite().inner.height, 1.0f);
    }

	void OnClick() {
		// Uses the same unlock rule as init, and stores the level name and target scene in
		// GlobelMember before the loading scene is loaded.
		if (careerMode.starlevel>=-1) {
			GlobelMember.LoadedLevel=careerMode.name;
			GlobelMember.LoadScene = "MainGame3D";
			Application.LoadLevel("GameLoadingScene");
		}
	}
}
