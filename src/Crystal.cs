/*
 * A trigger hazard for Player colliders: any rider on an ostrich, rabbit, motorcycle or skateboard
 * loses the ride through SuperDead, and for an AI that is all that happens. For a human player
 * while the game is not over, a spent ride destroys the crystal; otherwise an IamDead notification
 * is posted and deadID is stored in DeadInfo.
 */
using UnityEngine;

public class Crystal : MonoBehaviour {
	
	public int deadID;
	
	private void OnTriggerEnter(Collider other)
    {
    	if (other.tag == "Player" ){
			if(other.GetComponent<NewFingerControl>().isAI){
        		SuperDead(other);
			}else{
	            if(!MainGameControl.IsGameOver){
	           		if(SuperDead(other)){
	            	 	Destroy(this.gameObject);
	            	} else{
			            NotificationCenter.DefaultCenter.PostNotification(this, "IamDead");
				        DeadInfo.SetDeadType(deadID);
				    }
	            }
			}
        }
    }

    /// <summary>
    /// Returns true after zeroing PropsAction.usedTime when a ride was spent: ride clones are
    /// matched by object name, Bodhi by its run state, and in the Bodhi case PropsAction is read
    /// from the transform root.
    /// </summary>
    private bool SuperDead ( Collider other ) {
        // 是否是鸵鸟 兔子 摩托 滑板 ？
        if ( other.name != "Bodhi" ) {
            switch ( other.name ) {
                case "Ostrich(Clone)":
                case "Rabbit(Clone)":
                case "Motorcycle(Clone)":
                case "Skateboard(Clone)":
                    other.gameObject.GetComponent<PropsAction> ().usedTime = 0;
                    return true;
                default:
                    break;
            }
		}else{
			BodhiControl bodhi=other.gameObject.GetComponent<BodhiControl>();
			if ( bodhi.theRunState == bodhiRunState.ostrich || bodhi.theRunState == bodhiRunState.rabbit || bodhi.theRunState == bodhiRunState.skateboard || bodhi.theRunState == bodhiRunState.motorcycle ) {
				other.transform.root.GetComponent<PropsAction> ().usedTime = 0;
				
				return true;
			} 
		}
        return false;
    }
    

}
