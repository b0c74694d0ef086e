using UnityEngine;
/// <summary>
/// Plays one clip by writing its time each frame; a hit speeds the clip up for a while.
/// </summary>
[RequireComponent(typeof(Animation))]
public class AnimationCheck:MonoBehaviour
{
	public float _AnimationSpeed=2.0f;
	public float _AnimationTime=5.0f;
	public AnimationCheck.ACTIONTYPE eActionType;
	public float _SpeedToIncrease=0.5f;
	public float _SpeedToDecrease=0.1f;
	public string _AnimationName;
	private float mAnimationMultiplier=1.0f;
	private float mMaxAnimMultiplier=3.0f;
	private float mMinAnimMultiplier=1.0f;
	public bool mPlayContinuously;
	private float mIncreaseValueTemp;
	public enum ACTIONTYPE
	{
		NONE,
		HITTED,
		GETTINGNORMAL
	}
	/// <summary>
	/// Start call Once
	/// </summary>
	private void  Start()
	{
		PlayAnimation();
	}
	/// <summary>
	/// This call onece in Every frame.
	/// </summary>
	private void  Update()
	{
		
		//This animation continuous repeated.
		if(mPlayContinuously)
		{
			//Check Whether current animation is completed. if not added some value to increase the time
			if(animation[_AnimationName].time<_AnimationTime)
			{
				
				// At speed 2 and multiplier 1 the clip moves 2 seconds each second.
				mIncreaseValueTemp+=_AnimationSpeed*mAnimationMultiplier*Time.deltaTime;
				animation[_AnimationName].time=mIncreaseValueTemp;
			}
			else
			{
				//commpleting current animation. it should be replayed.
				PlayAnimation();
			}
			
			if(eActionType!=AnimationCheck.ACTIONTYPE.NONE)
			{
				//When Pressed hitted. The speed of action should be increased until reach the maximum position.
				if(eActionType==AnimationCheck.ACTIONTYPE.HITTED)
				{
					// MoveTowards lands exactly on the cap, so the equality test below can pass;
					// from 1 to 3 in steps of 0.5 takes four frames.
					mAnimationMultiplier=Mathf.MoveTowards(mAnimationMultiplier,mMaxAnimMultiplier,_SpeedToIncrease);
					//if Current action reaches maximum Action.
					//Preparing for getting Normal
					if( mAnimationMultiplier==mMaxAnimMultiplier)
					{
						eActionType=AnimationCheck.ACTIONTYPE.GETTINGNORMAL;
					}
				}
				//Start Decreasing the current action value till normal state
				else if(eActionType==AnimationCheck.ACTIONTYPE.GETTINGNORMAL)
				{
					// It also lands exactly on the minimum; from 3 to 1 in steps of 0.1 takes
					// twenty frames.
					mAnimationMultiplier=Mathf.MoveTowards(mAnimationMultiplier,mMinAnimMultiplier,_SpeedToDecrease);
					//if Action Value reaced the normal state.
					//set state to None.
					if(mAnimationMultiplier==mMinAnimMultiplier)
					{
						eActionType=AnimationCheck.ACTIONTYPE.NONE;
					}
				}
				
				
			}
		}
		else
		{
			if(eActionType==AnimationCheck.ACTIONTYPE.HITTED)
			{
				//Check Whether current animation is completed. if not added some value to increase the time
				if(animation[_AnimationName].time<_AnimationTime)
				{
					
					mIncreaseValueTemp+=_AnimationSpeed*mAnimationMultiplier*Time.deltaTime;
					animation[_AnimationName].time=mIncreaseValueTemp;
				}
				else
				{
					//Animation Completed.
					//Force it to reset to previous state. this should be immidate.
					PlayAnimation();
					// Set back to NONE so the clip stays at its start until the next hit.
					eActionType=AnimationCheck.ACTIONTYPE.NONE;
				}
			}
		}
	}
	
	private void AnimationCall()
	{
	}
	/// <summary>
	/// Re - start the Action.
	/// </summary>
	private void PlayAnimation()
	{
		mIncreaseValueTemp=0.0f;
		animation[_AnimationName].time=0.0f;
		// Speed zero stops Unity moving the clip on its own, so only the time writes in Update
		// move it.
		animation[_AnimationName].speed = 0.0f;
		animation.CrossFade(_AnimationName);
	}
	/// <summary>
	/// On hittting action.
	/// Only Hittted is enbled. cant go above. because of respective condition in update()
	/// </summary>
	public void HittedThis()
	{
		// A hit during HITTED or GETTINGNORMAL is ignored, so the boost starts again only once the
		// multiplier is back at its minimum.
		if(eActionType==AnimationCheck.ACTIONTYPE.NONE)
			eActionType=AnimationCheck.ACTIONTYPE.HITTED;
	}
}
