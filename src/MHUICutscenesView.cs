/*
 * Slides two cloud images in from the sides to cover the screen and back out again. The caller
 * gets one callback, through the left cloud's move. When closing, the right cloud's fade calls
 * closeCutscenes on this object, which deactivates it.
 */
using UnityEngine;
using LWF;



public class MHUICutscenesView : MHGameObject
{
	public GameObject mLeftCloud;
	public GameObject mRightCloud;
	
	public void showCutscenesAnim( GameObject _obj, string _function  )
	{
		// Each cloud starts 640 units off-centre and fully transparent, and ends at the origin
		// fully opaque after 0.5 seconds. Only the left cloud's move carries the caller's
		// callback, so the caller is notified once.
		if(this.mLeftCloud != null)
		{
			MHAnimate.fadeTo(this.mLeftCloud,null,string.Empty,new Color(1,1,1,0),new Color(1,1,1,1),0.5f);
			MHAnimate.moveTo(this.mLeftCloud,_obj,_function,new Vector3(-640,0,0),new Vector3(0,0,0),0.5f,UITweener.Method.EaseOut);
		}
		
		if(this.mRightCloud != null)
		{
			MHAnimate.fadeTo(this.mRightCloud,null,string.Empty,new Color(1,1,1,0),new Color(1,1,1,1),0.5f);
			MHAnimate.moveTo(this.mRightCloud,null,string.Empty,new Vector3(640,0,0),new Vector3(0,0,0),0.5f,UITweener.Method.EaseOut);
		}
	}

	public void closoCutscenesAnim(GameObject _obj, string _function)
	{
		if(this.mLeftCloud != null)
		{
			// The moves run from the centre back to ±640 with ease-in. A missing left cloud means
			// the caller's callback never fires.
			MHAnimate.moveTo(this.mLeftCloud,_obj,_function,new Vector3(0,0,0),new Vector3(-640,0,0),0.5f,UITweener.Method.EaseIn);
			MHAnimate.fadeTo(this.mLeftCloud,null,string.Empty,new Color(1,1,1,1),new Color(1,1,1,0),0.5f);
		}
		
		if(this.mRightCloud != null)
		{
			MHAnimate.moveTo(this.mRightCloud,null,string.Empty,new Vector3(0,0,0),new Vector3(640,0,0),0.5f,UITweener.Method.EaseIn);
			// This fade takes 0.6 seconds, a little longer than the 0.5 second moves, so the
			// object is deactivated after both clouds are off-screen. With no right cloud, the
			// view stays active.
			MHAnimate.fadeTo(this.mRightCloud,this.gameObject,"closeCutscenes",new Color(1,1,1,1),new Color(1,1,1,0),0.6f);
		}
	}

	public void closeCutscenes()
	{
		NGUITools.SetActive(this.gameObject,false);
	}
}
