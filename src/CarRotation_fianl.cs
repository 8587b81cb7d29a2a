/*
 * Turns a car model shown in the UI. Update runs a state machine that spins the model
 * continuously, eases it to a target yaw and then waits, or holds still while the user drags. Drag
 * events rotate the model directly and remember the state to return to, which resumes once
 * finishedDragTime passes. Clicking the model while in the menu opens the garage window.
 */
using UnityEngine;

public class CarRotation_fianl : MonoBehaviour {
	private Transform mTransform;
	
	public float	rotationSpeed = 100f ;
	public float	dragRotationSpeed = 100f ;
	public float	quickRotationSpeed = 400f ;
	private float 	finishedDragTime ; 	
	private float 	targetAngleY ;
	private float 	dampRotationSpeed ;
	
	public UICarState carState = UICarState.Rotation;
	public UICarState lastCarState = UICarState.Rotation;

	void Awake()
	{
		mTransform=transform;
	}

	public void MoveForwardRotation()
	{
		RotationToTarget(350) ;
	}
	
	public void MoveBackRotation()
	{
		RotationToTarget(160) ;
	}

	public void StartRotation()
	{
		carState=UICarState.Rotation;
	}

	public void RotationToTarget(float y )
	{
		carState=UICarState.RotateToTarget;
		targetAngleY=y;
	}
	
	// Update is called once per frame
	void Update () {
		switch(carState)
		{
		case UICarState.Wait:
			break;
		case UICarState.Rotation:
			mTransform.Rotate(Vector3.up,Time.deltaTime*rotationSpeed,Space.World);
			break;
		case UICarState.RotateToTarget:
			Vector3 angle=mTransform.localEulerAngles;
			// dampRotationSpeed keeps its value between frames through ref, and the ease takes
			// about 0.3 seconds.
			float angleY=Mathf.SmoothDampAngle(angle.y,targetAngleY,ref dampRotationSpeed,0.3f);
			mTransform.SetLocalEulerY(angleY);
			// The model counts as arrived within half a degree and then waits.
			if(Mathf.Abs(angleY-targetAngleY)<0.5f)
			{
				carState=UICarState.Wait;
			}
			break;
		case UICarState.Drag:
			if(finishedDragTime<Time.time)
			{
				carState=lastCarState;
			}
			break;
		}
	}

	void OnDrag( Vector2 delta )
	{
		// Each drag event pushes the resume time 10 seconds ahead, so the model stays still while
		// the user keeps dragging.
		finishedDragTime = Time.time + 10f;
		carState = UICarState.Drag ;
		// A floor of 100 keeps the divisor positive when Screen.dpi reports 0. At 200 dpi, a 100
		// pixel drag turns the model by -50 degrees.
		float pixelSizeAdjustment = Mathf.Max(Screen.dpi, 100);
        if (NGUITools.GetActive(this) )
        {
            mTransform.Rotate(Vector3.up, -delta.x / pixelSizeAdjustment * dragRotationSpeed, Space.World);
        }
	}
	
	void OnDragStart()
	{
		if(carState!=UICarState.Drag)
		{
			if(carState==UICarState.RotateToTarget)
			{
				// A drag that interrupts an ease to a target afterwards goes to Wait instead of
				// resuming the ease.
				lastCarState=UICarState.Wait;
			}
			else
			{
				lastCarState=carState;
			}
			if(lastCarState!=UICarState.Wait)
			{
				Singleton<UIScene>.Instance.ShowBoostFire(true);
			}
		}
	}
	
	void OnDragEnd()
	{
		// After release, the previous state resumes 0.1 seconds later.
		finishedDragTime = Time.time + 0.1f;
		if(lastCarState!=UICarState.Wait)
		{
			Singleton<UIScene>.Instance.ShowBoostFire(false);
		}
	}
	
	void OnClick()
	{
		if(Singleton<UIManager>.Instance.IsInMenu())
		{
			Debug.LogError("Click Car in menu.");
			Singleton<AudioManager>.Instance.UI_ChangeToGarage();
			Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.GarageWin);
			Singleton<UIScene>.Instance.ShowGarageCamera();
			(Singleton<UIManager>.Instance.GetWindowByName(WindowName.GarageWin) as GarageWin_final).ShowOwningCar();
		}
	}
}
