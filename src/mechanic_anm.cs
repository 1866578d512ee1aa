/*
 * Drives one moving part back and forth by reconfiguring a position tween (tp) or a rotation tween
 * (tr) and chaining timed Invoke calls. Start sets up the tween for the chosen anmType, and only
 * mechanic_04 starts playing at once; every branch then schedules close. close plays the return
 * motion and schedules open, and open plays the outward motion and schedules close, so the two
 * alternate with no end. A collision with an object tagged "car" stops that loop for three of the
 * four types.
 */
using UnityEngine;

public class mechanic_anm : MonoBehaviour {
	/// <summary>
	/// mechanic_01 and mechanic_03 animate tp; mechanic_02 and mechanic_04 animate tr.
	/// </summary>
	public enum anm_type
	{
		mechanic_01,
		mechanic_02,
		mechanic_03,
		mechanic_04
	}
	
	public anm_type anmType;
	public TweenPosition tp;
	public TweenRotation tr;
	/// <summary>
	/// startPos_y and stopPos_y are local Y targets for mechanic_03 but local Z targets for
	/// mechanic_01. openTime and closeTime only time mechanic_02 and mechanic_04; the others use
	/// fixed 10 s and 6 s delays.
	/// </summary>
	public float startPos_y,stopPos_y,openTime,closeTime;
	
	// Use this for initialization
	void Start () {
		if(anmType == anm_type.mechanic_03)
		{
			tp.ResetToBeginning();
			tp.from = new Vector3(transform.localPosition.x,startPos_y,transform.localPosition.z);
    		tp.to = new Vector3(transform.localPosition.x,stopPos_y,transform.localPosition.z);
			tp.duration = 1F;
			// Invoke looks up the method by its string name, so renaming close or open silently
			// breaks the cycle.
			Invoke("close",6F);
		}else if(anmType == anm_type.mechanic_02)
		{
			tr.ResetToBeginning();
			tr.from = new Vector3(0F,0F,270F);
			tr.to = new Vector3(-90F,0F,270F);
			tr.duration = 2F;
			Invoke("close",closeTime);
		}else if(anmType == anm_type.mechanic_01)
		{
			tp.ResetToBeginning();
			tp.from = new Vector3(transform.localPosition.x,transform.localPosition.y,startPos_y);
    		tp.to = new Vector3(transform.localPosition.x,transform.localPosition.y,stopPos_y);
			tp.duration = 3F;
			Invoke("close",10F);
		}else if(anmType == anm_type.mechanic_04)
		{
			tr.ResetToBeginning();
			tr.from = new Vector3(0,0,31);
			tr.to = new Vector3(0,0,0);
			tr.PlayForward();
			Invoke("close",closeTime);
		}
		
	}
	
	void open()
	{
		if(anmType == anm_type.mechanic_03)
		{
			tp.ResetToBeginning();
			// Reuses X and Z from the tween rather than the transform; Start seeded them, and the
			// motion never changes them.
			tp.from = new Vector3(tp.from.x,startPos_y,tp.from.z);
    		tp.to = new Vector3(tp.from.x,stopPos_y,tp.from.z);
			tp.PlayForward();
			Invoke("close",6F);
		}else if(anmType == anm_type.mechanic_02)
		{
			tr.ResetToBeginning();
			// X swings from 0 to -90 while Y and Z are copied from the previous from value, which
			// is 270 in Z once close has run.
			tr.from = new Vector3(0F,tr.from.y,tr.from.z);
			tr.to = new Vector3(-90F,tr.from.y,tr.from.z);
			tr.PlayForward();
			Invoke("close",closeTime);
		}else if(anmType == anm_type.mechanic_01)
		{
			tp.ResetToBeginning();
			tp.from = new Vector3(transform.localPosition.x,transform.localPosition.y,startPos_y);
    		tp.to = new Vector3(transform.localPosition.x,transform.localPosition.y,stopPos_y);
			tp.PlayForward();
			Invoke("close",10F);
		}else if(anmType == anm_type.mechanic_04)
		{
			tr.ResetToBeginning();
			tr.from = new Vector3(0,0,31);
			tr.to = new Vector3(0,0,0);
			tr.PlayForward();
			Invoke("close",closeTime);
		}
	}
	
	/// <summary>
	/// Mirrors open with from and to swapped. Each branch schedules open again, so the part keeps
	/// cycling until CancelInvoke runs.
	/// </summary>
	void close()
	{
		if(anmType == anm_type.mechanic_03)
		{
			tp.ResetToBeginning();
			tp.from = new Vector3(tp.from.x,stopPos_y,tp.from.z);
    		tp.to = new Vector3(tp.from.x,startPos_y,tp.from.z);
			tp.PlayForward();
			Invoke("open",6F);
		}else if(anmType == anm_type.mechanic_02)
		{
			tr.ResetToBeginning();
			tr.from = new Vector3(-90F,tr.from.y,270F);
			tr.to = new Vector3(0F,tr.from.y,270F);
			tr.PlayForward();
			Invoke("open",openTime);
		}else if(anmType == anm_type.mechanic_01)
		{
			tp.ResetToBeginning();
			tp.from = new Vector3(transform.localPosition.x,transform.localPosition.y,stopPos_y); 
    		tp.to = new Vector3(transform.localPosition.x,transform.localPosition.y,startPos_y);
			tp.PlayForward();
			Invoke("open",10F);
		}else if(anmType == anm_type.mechanic_04)
		{
			tr.ResetToBeginning();
			tr.from = new Vector3(0,0,0);
			tr.to = new Vector3(0,0,31);
			tr.PlayForward();
			Invoke("open",openTime);
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "car")
		{
			if(anmType == anm_type.mechanic_03)
			{
				// Disabling the tween freezes the part wherever it is mid-motion.
				tp.enabled = false;
				// CancelInvoke() with no arguments drops every pending open and close call on this
				// component, ending the loop.
				CancelInvoke();
			}else if(anmType == anm_type.mechanic_02)
			{
				tr.enabled = false;
				CancelInvoke();
			}else if(anmType == anm_type.mechanic_01)
			{
				tp.enabled = false;
				CancelInvoke();
			}else if(anmType == anm_type.mechanic_04)
			{

			}
		}
    }
}
