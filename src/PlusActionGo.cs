using UnityEngine;

/// <summary>
/// The "+N" coin pop-up: getIn shows the amount, the pop-up rises for popTime, then flies to the
/// coin count label for flyTime and removes itself.
/// </summary>
public class PlusActionGo : MonoBehaviour {
	
	public float popTime = 0.3f;
	public float flyTime = 0.4f;
	//弹起的高度（界面坐标）
	public Vector3 popOffset = new Vector3(0, 40, 0);
	
	private Transform target;
	private Vector3 popStart;
	private Vector3 flyStart;
	private float curTime;
	private bool isFly = false;
	private bool isGo = false;
	
	// Use this for initialization
	void Start () {
	}
	
	//弹出金币数，再飞到金币栏
	public void getIn(int plus)
	{
		UILabel lb = GetComponentInChildren<UILabel>();
		if(lb != null)
		{
			lb.text = "+" + plus;
		}
		
		target = GameObject.Find("MainGameControl").GetComponent<MainGameControl>().coins.transform;
		popStart = transform.localPosition;
		curTime = 0;
		isFly = false;
		isGo = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(!isGo)
			return;
		
		curTime += Time.deltaTime;
		if(curTime < popTime)
		{
			transform.localPosition = Vector3.Lerp(popStart, popStart + popOffset, curTime / popTime);
			return;
		}
		
		if(!isFly)
		{
			// The flight starts from where the rise ended, in world space, since the label may sit
			// under another parent.
			transform.localPosition = popStart + popOffset;
			flyStart = transform.position;
			isFly = true;
		}
		
		float t = (curTime - popTime) / flyTime;
		if(t >= 1 || target == null)
		{
			isGo = false;
			Destroy(gameObject);
			return;
		}
		transform.position = Vector3.Lerp(flyStart, target.position, t);
	}
}
