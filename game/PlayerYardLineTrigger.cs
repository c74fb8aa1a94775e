/*
 * Forwards trigger hits from this object's collider to the assigned PlayerAvatar: end-zone
 * contacts go to HitEndZoneTrigger, and yard-line markers go to HitYardLineTrigger with their
 * YardLine distance.
 */
using UnityEngine;

[System.Serializable]
public class PlayerYardLineTrigger : MonoBehaviour{
	
	/// <summary>
	/// Must be assigned in the inspector; nothing here looks it up.
	/// </summary>
	public PlayerAvatar playerAvatar;
	
	
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  OnTriggerEnter ( Collider   theObject  ){
		
		if(theObject.gameObject.tag == "EndZone")
		{
			playerAvatar.HitEndZoneTrigger();
		}
		else if(theObject.gameObject.tag == "YardLineTrigger")
		{
            YardLine yardLine = theObject.gameObject.GetComponent(typeof(YardLine)) as YardLine;
			playerAvatar.HitYardLineTrigger(yardLine.distance);
		}
	}
}
