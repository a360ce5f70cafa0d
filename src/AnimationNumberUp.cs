/*
 * Counts a UILabel on the same object up to a target number over about liftTime seconds.
 * AnimationAction stores the total and schedules evenly spaced changeValue calls, each adding
 * perPoint. The last call is getFinalChangeVale, which writes the exact total. While counting, a
 * touch or click seen in Update jumps straight to that total.
 */
using UnityEngine;

public class AnimationNumberUp : MonoBehaviour {
    
    bool isPointing;
    int totalpoint;
    int perPoint;
    int curPoint;
    int liftTime = 1; 
    UILabel curLB;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {	
	    if(isPointing) {
            if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
            {
                getFinalChangeVale();
            }
        }
	}

    public void AnimationAction(int point, float delay)
    {
        totalpoint = point;
        Invoke("AnimationAction", delay);
    }

    public void AnimationAction(int point)
    { 
        totalpoint = point;
        AnimationAction();
    }

    public void AnimationAction()
    {
        perPoint = 0;
        curPoint = 0;
        isPointing = true;
        curLB = GetComponent<UILabel>();
        float per = 0.05f;
        int times = (int)(liftTime/per);
        // Integer division drops the remainder: with 20 steps, 1010 gives 50 per step, and the
        // final step's exact total covers the 10 left over.
        perPoint = totalpoint / times; 
        for(int i = 0; i < times; i++) {
            if (i < times - 1) 
                Invoke("changeValue", per * i);
            else
                Invoke("getFinalChangeVale", per * i);            
        }
    }

    private void changeValue() {
        curPoint += perPoint;
        curLB.text = curPoint.ToString();
    }
    private void getFinalChangeVale()
    {
        CancelInvoke("changeValue");
        curLB.text = totalpoint.ToString();
        isPointing = false;
    }
}
