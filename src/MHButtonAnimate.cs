/*
 * Plays a bouncy scale animation on its own GameObject as a chain of six linear tweens through
 * MHAnimate.scaleTo, each call naming the next step method. When mIsLoop is set, Update replays
 * the chain every mInterval seconds.
 */
using UnityEngine;

public class MHButtonAnimate : MonoBehaviour 
{
	/// <summary>
	/// Steps run 1 → 0.7 → 1.2 → 0.95 → 1.05 → 0.97 → 1.0 on x and y, keeping z at 1, with
	/// durations summing to 0.57 s; each From matches the previous To.
	/// </summary>
	Vector3 mFrom1 = new Vector3(1.0f,1.0f,1.0f);
	Vector3 mTo1 = new Vector3(0.7f,0.7f,1.0f);
	float mDuration1 = 0.13f;
	
	Vector3 mFrom2 = new Vector3(0.7f,0.7f,1.0f);
	Vector3 mTo2 = new Vector3(1.2f,1.2f,1.0f);
	float mDuration2 = 0.14f;
	
	Vector3 mFrom3 = new Vector3(1.2f,1.2f,1.0f);
	Vector3 mTo3 = new Vector3(0.95f,0.95f,1.0f);
	float mDuration3 = 0.1f;
	
	Vector3 mFrom4 = new Vector3(0.95f,0.95f,1.0f);
	Vector3 mTo4 = new Vector3(1.05f,1.05f,1.0f);
	float mDuration4 = 0.1f;
	
	Vector3 mFrom5 = new Vector3(1.05f,1.05f,1.0f);
	Vector3 mTo5 = new Vector3(0.97f,0.97f,1.0f);
	float mDuration5 = 0.05f;
	
	Vector3 mFrom6 = new Vector3(0.97f,0.97f,1.0f);
	Vector3 mTo6 = new Vector3(1.0f,1.0f,1.0f);
	float mDuration6 = 0.05f;
	
	public float mDuration;
	
	public UITweener.Method mMethod;
	
	public bool mIsLoop;
	
	public float mInterval = 1.0f;
	private float mTime = 0.0f;
	void Update()
	{
		if(mIsLoop)
		{
			mTime += Time.deltaTime;
			
			if(mTime >= mInterval)
			{
				// Resetting to zero rather than subtracting mInterval drops the last frame's
				// overshoot.
				mTime = 0;
				begin();
			}
		}
	}
	public void begin()
	{
		MHAnimate.scaleTo(gameObject,gameObject,"scale1",mFrom1,mTo1,mDuration1,UITweener.Method.Linear);
	}
	
	public void scale1()
	{
		MHAnimate.scaleTo(gameObject,gameObject,"scale2",mFrom2,mTo2,mDuration2,UITweener.Method.Linear);
	}
	
	public void scale2()
	{
		MHAnimate.scaleTo(gameObject,gameObject,"scale3",mFrom3,mTo3,mDuration3,UITweener.Method.Linear);
	}
	
	public void scale3()
	{
		MHAnimate.scaleTo(gameObject,gameObject,"scale4",mFrom4,mTo4,mDuration4,UITweener.Method.Linear);
	}
	
	public void scale4()
	{
		MHAnimate.scaleTo(gameObject,gameObject,"scale5",mFrom5,mTo5,mDuration5,UITweener.Method.Linear);
	}
	
	public void scale5()
	{
		// string.Empty names no follow-up step, so the chain ends here at scale 1.
		MHAnimate.scaleTo(gameObject,gameObject,string.Empty,mFrom6,mTo6,mDuration6,UITweener.Method.Linear);
	}

	public void destroy()
	{
	}
}
