/*
 * Runs an on-screen car control panel with three steering modes, chosen by the stored "CONTROL"
 * preference: a touch-dragged wheel (0), device tilt (1) or left/right buttons (2). Update writes
 * the steering value into the public difAngle every frame for the active mode, and GearTouch then
 * sets the public gazStatus and frenStatus flags from the touches that are currently on the pedal
 * colliders. TouchIn raycasts a touch and turns the hit collider's tag into a code, and both
 * TouchTest and GearTouch branch on that code. OnEnable and Start apply the same layout, choosing
 * a screen side with LeftFit or RightFit and a wheel size from stored preferences.
 */
using UnityEngine;

public class direksiyon_v1 : MonoBehaviour
{
	Camera kamera;
	/// <summary>
	/// Finger id of the touch that last dragged the wheel, or -1 when no finger holds it; only a
	/// lifting finger with this id starts the return to centre.
	/// </summary>
	int TouchID = -1;
	public GameObject direksiyon;
	public GameObject direksiyonTexture;
	/// <summary>
	/// firstAng is the wheel's z angle at the previous drag sample, so each move adds only the
	/// change since then; tAngle is the accumulated wheel turn in degrees, kept within -360..360.
	/// </summary>
	float sensitive = 1f,firstAng,tAngle;
	/// <summary>
	/// Steering output: tAngle/sensWheel for the wheel, tilt times g_steering, or LEFTRIGHT for the
	/// buttons.
	/// </summary>
	public float difAngle;
	/// <summary>
	/// Set when the steering finger lifts or slides off; Update then winds the wheel back to zero.
	/// </summary>
	bool touchOut = false;
	string yon=string.Empty;
	/// <summary>
	/// Degrees taken off tAngle per frame during the return: from 95 it goes 75, 55, 35, 15, then
	/// -5, which snaps to 0.
	/// </summary>
	float backStep=20f;
	/// <summary>
	/// Divisor from wheel degrees to difAngle, so the 360 end stop gives 45, matching the button
	/// range.
	/// </summary>
	float sensWheel=8f;
	/// <summary>
	/// Tilt multiplier: acceleration.x of 0.5 gives difAngle 30.
	/// </summary>
	float g_steering=60f;
	bool frenStatus_temp=false,gazStatus_temp=false;
	public bool frenStatus=false,gazStatus=false,gearStatus=false;
	public string gazNorm, gazClick, frenNorm, frenClick, vites_r, vites_d;
	public GameObject gazSprite,frenSprite,vitesSprite,LeftRightButtons;
	/// <summary>
	/// Steering mode: 0 wheel, 1 tilt, 2 buttons.
	/// </summary>
	int CONTROL = 0;
	/// <summary>
	/// True after RightFit and false after LeftFit; rotateControls reads it to switch sides.
	/// </summary>
	bool L_R=false;
	/// <summary>
	/// Button steering value, eased toward -45 or 45 in GearTouch.
	/// </summary>
	float LEFTRIGHT=0.0f;

	/// <summary>
	/// Re-runs Start, which also recentres the wheel and clears the held touch.
	/// </summary>
	public void ReStart(){
		Start();
	}

/// <summary>
/// Applies the stored mode, side and size each time the object is enabled. A CONTROL outside 0..2
/// leaves visibility as it is, and a WSIZE outside 1..3 leaves the size unchanged.
/// </summary>
void OnEnable() {
	CONTROL=PlayerPrefs.GetInt("CONTROL",0);
		if(CONTROL==0){
			direksiyonTexture.SetActive(true);
			direksiyon.SetActive(true);
			LeftRightButtons.SetActive(false);
		}else if(CONTROL==1){
			direksiyonTexture.SetActive(false);
			direksiyon.SetActive(false);
			LeftRightButtons.SetActive(false);
		}
		else if(CONTROL==2){
			direksiyonTexture.SetActive(false);
			direksiyon.SetActive(false);
			LeftRightButtons.SetActive(true);
		}
	// ANCHOR 0 puts the wheel at the bottom left and the pedals at the bottom right; any other
	// value mirrors the layout.
	if(PlayerPrefs.GetInt("ANCHOR",0)==0){
		LeftFit ();
	}else{
		RightFit ();
	}
	switch(PlayerPrefs.GetInt("WSIZE",2)){
		case 1:
			direksiyonTexture.GetComponent<UISprite>().width=200;
			direksiyonTexture.GetComponent<UISprite>().height=200;
			break;
		case 2:
			direksiyonTexture.GetComponent<UISprite>().width=250;
			direksiyonTexture.GetComponent<UISprite>().height=250;
			break;
		case 3:
			direksiyonTexture.GetComponent<UISprite>().width=300;
			direksiyonTexture.GetComponent<UISprite>().height=300;
			break;
	}
}

	void Start () 
	{
		// Camera that renders this object's layer; TouchIn casts its rays from it.
		kamera=NGUITools.FindCameraForLayer(gameObject.layer);
		CONTROL=PlayerPrefs.GetInt("CONTROL",0);
		TouchID=-1;
		// Zeroing the wheel and its reference angle makes the first drag measure from 0.
		direksiyon.transform.rotation=Quaternion.Euler(0,0,0);
		firstAng=direksiyon.transform.rotation.eulerAngles.z;
		// Overrides the field's initial 1, so every drag sample is scaled by 0.6.
		sensitive=0.6f;
		if(CONTROL==0){
			direksiyonTexture.SetActive(true);
			direksiyon.SetActive(true);
			LeftRightButtons.SetActive(false);
		}else if(CONTROL==1){
			direksiyonTexture.SetActive(false);
			direksiyon.SetActive(false);
			LeftRightButtons.SetActive(false);
		}
		else if(CONTROL==2){
			direksiyonTexture.SetActive(false);
			direksiyon.SetActive(false);
			LeftRightButtons.SetActive(true);
		}
		if(PlayerPrefs.GetInt("ANCHOR",0)==0){
			LeftFit ();
		}else{
			RightFit ();
		}
		switch(PlayerPrefs.GetInt("WSIZE",2)){
			case 1:
				direksiyonTexture.GetComponent<UISprite>().width=200;
				direksiyonTexture.GetComponent<UISprite>().height=200;
				break;
			case 2:
				direksiyonTexture.GetComponent<UISprite>().width=250;
				direksiyonTexture.GetComponent<UISprite>().height=250;
				break;
			case 3:
				direksiyonTexture.GetComponent<UISprite>().width=300;
				direksiyonTexture.GetComponent<UISprite>().height=300;
				break;
		}
	}
	
	void Update ()
	{
		if(CONTROL==0){
			TouchTest();

			// Return to centre moves tAngle toward 0 by backStep per frame. On overshoot both
			// wheel objects snap to 0 and firstAng is reset so that the next drag starts clean.
			if(touchOut)
			{
				if(tAngle!=0)
				{
					if(tAngle<0)
					{
						direksiyonTexture.transform.rotation*=Quaternion.Euler(0,0,-backStep);
						tAngle+=backStep;
						if(tAngle>0)
						{
							tAngle=0.0f;
							direksiyonTexture.transform.rotation=Quaternion.Euler(0,0,0);
							direksiyon.transform.rotation=Quaternion.Euler(0,0,0);
							firstAng=direksiyon.transform.rotation.eulerAngles.z;
							touchOut=false;
						}
					}
					else
					{
						direksiyonTexture.transform.rotation*=Quaternion.Euler(0,0,backStep);
						tAngle-=backStep;
						if(tAngle<0)
						{
							tAngle=0.0f;
							direksiyonTexture.transform.rotation=Quaternion.Euler(0,0,0);
							direksiyon.transform.rotation=Quaternion.Euler(0,0,0);
							firstAng=direksiyon.transform.rotation.eulerAngles.z;
							touchOut=false;
						}
					}
				}
				else
				{
					// tAngle is already 0, so there is nothing to unwind.
					touchOut=false;
				}
				// Keeps difAngle following the wheel while it returns.
				difAngle=tAngle/sensWheel;
			}
		}else if(CONTROL==1){
			// Tilt mode reads the accelerometer directly, without smoothing.
			difAngle=Input.acceleration.x*g_steering;
		}else if(CONTROL==2){
			difAngle=LEFTRIGHT;
			Debug.Log(difAngle);
		}
		// Pedals are read in every steering mode.
		GearTouch();
	}

	/// <summary>
	/// Rebuilds pedal and button state from all current touches each frame; the temp flags are
	/// cleared first, so a pedal counts as pressed only while some finger is on it.
	/// </summary>
	void GearTouch(){
		frenStatus_temp = false;
		gazStatus_temp = false;

		bool leftTouch=false;
		bool rightTouch=false;
		for (int i = 0; i < Input.touchCount; i++) { 
			Touch drag = Input.GetTouch(i);
			int drgPoint = TouchIn(drag);
			if(drgPoint == 2){
				frenStatus_temp = true;
			}else if(drgPoint == 3){
				gazStatus_temp = true;
			}

			if(drgPoint == 8){
				leftTouch = true;
			}else if(drgPoint == 9){
				rightTouch = true;
			}							
		}

		// Right wins when both buttons are held. The lerp closes deltaTime*3.5 of the gap each
		// frame: at 60 fps that is about 5.8%, so from 0 the value reaches about 2.6 in the first
		// frame. The clamp turns a value left over from the other side (e.g. -25.6) into 0. On
		// release the value eases back to 0 at the faster rate of 20.5.
		if(rightTouch){
			LEFTRIGHT=Mathf.Lerp(LEFTRIGHT,45.0f,Time.deltaTime*3.5f);
			LEFTRIGHT=Mathf.Clamp(LEFTRIGHT,0,45);
		}else if(leftTouch){
			LEFTRIGHT=Mathf.Lerp(LEFTRIGHT,-45.0f,Time.deltaTime*3.5f);
			LEFTRIGHT=Mathf.Clamp(LEFTRIGHT,-45,0);
		}else{
			LEFTRIGHT=Mathf.Lerp(LEFTRIGHT,0.0f,Time.deltaTime*20.5f);
		}
		
		gazStatus = gazStatus_temp; 
		frenStatus = frenStatus_temp;
		
		// While pressed, a pedal shows the sprite named in gazNorm (or frenNorm for the brake),
		// and otherwise the one in gazClick (or frenClick).
		if(gazStatus){
			gazSprite.GetComponent<UISprite>().spriteName = gazNorm;
		}else{
			gazSprite.GetComponent<UISprite>().spriteName = gazClick;
		}
		
		if(frenStatus){
			frenSprite.GetComponent<UISprite>().spriteName = frenNorm;
		}else{
			frenSprite.GetComponent<UISprite>().spriteName = frenClick;
		}
	}

	/// <summary>
	/// Handles only wheel drags, and touches in the Began phase do nothing. Each Moved touch on the
	/// wheel measures the finger's angle around the wheel and adds the change since the last sample
	/// to tAngle.
	/// </summary>
	void TouchTest()
	{
		for (int i = 0; i < Input.touchCount; i++) 
		{ 
			Touch drag=Input.GetTouch(i) ;
			if(drag.phase==TouchPhase.Began)
			{
				if(TouchIn(drag)==1)
				{

				}
			}
			else if(drag.phase==TouchPhase.Moved)
			{
				if(TouchIn(drag)==1)
				{
					difAngle=tAngle/sensWheel;
					// Whichever finger drags the wheel becomes its holder.
					TouchID=drag.fingerId;
					touchOut=false;

					Vector3 proPoint=kamera.ScreenToWorldPoint(drag.position);
					// Turns the offset from the finger to the wheel centre into a rotation, whose
					// euler z serves as the finger's current angle.
					direksiyon.transform.rotation=new Quaternion(direksiyon.transform.position.x-proPoint.x,direksiyon.transform.position.y-proPoint.y,0,0);

					float actAng=direksiyon.transform.rotation.eulerAngles.z;
					// firstAng is updated even when the sample is dropped below, so the next
					// sample measures from the new angle.
					float difAng=actAng-firstAng;
					float tetaAng=difAng*sensitive;
					firstAng=actAng;

					Quaternion oldRot=direksiyonTexture.transform.rotation;
					// Scaled changes of 50 or more are dropped: a wrap from 359 to 1 gives
					// -358*0.6 = -214.8, which is ignored. Changes within ±0.01 do nothing. A
					// total beyond ±350 pins the wheel at the ±360 stop.
					if(tetaAng<50 && tetaAng>-50)
					{
						if(tetaAng<-0.01f)
						{
							yon="<--";
							if(tAngle+tetaAng<-350)
							{
								yon+=" Durdur";
								direksiyonTexture.transform.rotation=Quaternion.Euler(0,0,-360);
								tAngle=-360;
							}
							else
							{
								direksiyonTexture.transform.rotation=oldRot*Quaternion.Euler(0,0,-tetaAng);
								tAngle+=tetaAng;
							}
						}
						else if(tetaAng>0.01f)
						{
							yon="-->";
							if(tAngle+tetaAng>350)
							{
								yon+=" Durdur";
								direksiyonTexture.transform.rotation=Quaternion.Euler(0,0,360);
								tAngle=360;
							}
							else
							{
								direksiyonTexture.transform.rotation=oldRot*Quaternion.Euler(0,0,-tetaAng);
								tAngle+=tetaAng;
							}
						}
					}
				}
				else if( Input.touchCount ==1)
				{
					TouchID=-1;
					touchOut=true;
				}
			}
			else if(drag.phase==TouchPhase.Ended || drag.phase==TouchPhase.Canceled)
			{
				// Only the holding finger starts the return.
				if( TouchID == drag.fingerId) {
					touchOut=true;
				}
			}
		}
	}

	/// <summary>
	/// Casts a ray up to 100 units through the touch point and checks the hit collider's tag in
	/// order: brake 2, gas 3, left 8, right 9, wheel 1. It returns 0 for any other tag or for no
	/// hit.
	/// </summary>
	int TouchIn(Touch drag)
	{
		Ray cameraRay=kamera.ScreenPointToRay(drag.position);
		RaycastHit cameraHit;
		if(Physics.Raycast(cameraRay.origin,cameraRay.direction, out cameraHit, 100.0f))
		{
			if(cameraHit.collider.gameObject.tag=="fren")
			{
				return 2;
			}else if(cameraHit.collider.gameObject.tag=="gaz"){
				return 3;
			}
			else if(cameraHit.collider.gameObject.tag=="left")
			{
				return 8;
			}else if(cameraHit.collider.gameObject.tag=="right"){
				return 9;
			}
			else if(cameraHit.collider.gameObject.transform.tag=="direksiyon")
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}
		else
		{
			return 0;
		}
	}
	
	/// <summary>
	/// Each click flips the gear flag; true shows the sprite named in vites_r and false the one in
	/// vites_d.
	/// </summary>
	void OnClickVites(){
		if(gearStatus==false){
			gearStatus = true;
			vitesSprite.GetComponent<UISprite>().spriteName = vites_r;
		}else{
			gearStatus = false;
			vitesSprite.GetComponent<UISprite>().spriteName = vites_d;
		}
	}


	/// <summary>
	/// Pins the wheel, its texture and the left/right buttons to the bottom left, the pedals to the
	/// bottom right and the gear to the top right. RightFit mirrors this with negated x offsets,
	/// opposite sides and a gas sprite x scale of -1.
	/// </summary>
	void LeftFit(){
		L_R=false;
		direksiyon.GetComponent<UIAnchor>().relativeOffset.x=0.15f;
		direksiyon.GetComponent<UIAnchor>().relativeOffset.y=0.25f;
		direksiyon.GetComponent<UIAnchor>().side=UIAnchor.Side.BottomLeft;
		direksiyon.GetComponent<UIAnchor>().enabled=true;

		direksiyonTexture.GetComponent<UIAnchor>().relativeOffset.x=0.15f;
		direksiyonTexture.GetComponent<UIAnchor>().relativeOffset.y=0.25f;
		direksiyonTexture.GetComponent<UIAnchor>().side=UIAnchor.Side.BottomLeft;
		direksiyonTexture.GetComponent<UIAnchor>().enabled=true;
		
		gazSprite.GetComponent<UIAnchor>().relativeOffset.x=-0.06f;
		gazSprite.GetComponent<UIAnchor>().relativeOffset.y=0.03f;
		gazSprite.GetComponent<UIAnchor>().side=UIAnchor.Side.BottomRight;
		gazSprite.GetComponent<UIAnchor>().enabled=true;
		
		frenSprite.GetComponent<UIAnchor>().relativeOffset.x=-0.24f;
		frenSprite.GetComponent<UIAnchor>().relativeOffset.y=0.03f;
		frenSprite.GetComponent<UIAnchor>().side=UIAnchor.Side.BottomRight;
		frenSprite.GetComponent<UIAnchor>().enabled=true;

		gazSprite.transform.localScale = new Vector3(1,1,0);
		
		vitesSprite.GetComponent<UIAnchor>().relativeOffset.x=-0.06f;
		vitesSprite.GetComponent<UIAnchor>().relativeOffset.y=-0.12f;
		vitesSprite.GetComponent<UIAnchor>().side=UIAnchor.Side.TopRight;
		vitesSprite.GetComponent<UIAnchor>().enabled=true;
		LeftRightButtons.GetComponent<UIAnchor>().side=UIAnchor.Side.BottomLeft;
		LeftRightButtons.GetComponent<UIAnchor>().relativeOffset.x=0.22f;
		LeftRightButtons.GetComponent<UIAnchor>().relativeOffset.y=0.24f;
		LeftRightButtons.GetComponent<UIAnchor>().enabled=true;

	}

	void RightFit(){
		L_R=true;
		direksiyon.GetComponent<UIAnchor>().relativeOffset.x=-0.15f;
		direksiyon.GetComponent<UIAnchor>().relativeOffset.y=0.25f;
		direksiyon.GetComponent<UIAnchor>().side=UIAnchor.Side.BottomRight;
		direksiyon.GetComponent<UIAnchor>().enabled=true;
		
		direksiyonTexture.GetComponent<UIAnchor>().relativeOffset.x=-0.15f;
		direksiyonTexture.GetComponent<UIAnchor>().relativeOffset.y=0.25f;
		direksiyonTexture.GetComponent<UIAnchor>().side=UIAnchor.Side.BottomRight;
		direksiyonTexture.GetComponent<UIAnchor>().enabled=true;
		
		gazSprite.GetComponent<UIAnchor>().relativeOffset.x=0.06f;
		gazSprite.GetComponent<UIAnchor>().relativeOffset.y=0.03f;
		gazSprite.GetComponent<UIAnchor>().side=UIAnchor.Side.BottomLeft;
		gazSprite.GetComponent<UIAnchor>().enabled=true;
		
		frenSprite.GetComponent<UIAnchor>().relativeOffset.x=0.24f;
		frenSprite.GetComponent<UIAnchor>().relativeOffset.y=0.03f;
		frenSprite.GetComponent<UIAnchor>().side=UIAnchor.Side.BottomLeft;
		frenSprite.GetComponent<UIAnchor>().enabled=true;
		
		gazSprite.transform.localScale = new Vector3(-1,1,0);
		vitesSprite.GetComponent<UIAnchor>().relativeOffset.x=0.06f;
		vitesSprite.GetComponent<UIAnchor>().relativeOffset.y=-0.12f;
		vitesSprite.GetComponent<UIAnchor>().side=UIAnchor.Side.TopLeft;
		vitesSprite.GetComponent<UIAnchor>().enabled=true;
		LeftRightButtons.GetComponent<UIAnchor>().side=UIAnchor.Side.BottomRight;
		LeftRightButtons.GetComponent<UIAnchor>().relativeOffset.x=-0.22f;
		LeftRightButtons.GetComponent<UIAnchor>().relativeOffset.y=0.24f;
		LeftRightButtons.GetComponent<UIAnchor>().enabled=true;

	}
	
	/// <summary>
	/// Moves the layout to the side it is not currently on.
	/// </summary>
	void rotateControls(){
		if(L_R){ 
			LeftFit ();
		}else{
			RightFit ();
		}
	}
}
