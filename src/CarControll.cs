/*
 * Drives a wheel-collider vehicle from keyboard axes, on-screen buttons or a low-pass-filtered
 * accelerometer. Each frame it turns that input into rear-wheel motor torque, brake torque and a
 * front steer angle. Gas and Brake only raise flags. Update reads those flags for the brake
 * lights, and usePeadals then turns flags or axes into speedButtons, steerButtons and brake values
 * before clearing the flags. The rest of Update picks a gear, the engine pitch and the wheel
 * torques. Pause, stop and start methods toggle the rigidbody's kinematic state, which makes
 * Update skip all wheel control.
 */
using UnityEngine;

public class CarControll : MonoBehaviour {
	
	public GameObject ColliderHelperObject;
	
	/// <summary>
	/// Indexed by CurrentGear; Update and ShiftGears divide by and multiply with these entries.
	/// </summary>
	public float[] GearRatio;
	public int CurrentGear;
	public float EngineRPM;
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider BackLeftWheel;
	public WheelCollider BackRightWheel;
	public WheelCollider BackLeftWheelMiddle;
	public WheelCollider BackRightWheelMiddle;
	public float EngineTorque = 200.0f;
	public float MaxEngineRPM = 1750.0f;
	public float MinEngineRPM = 200.0f;
	public float BackMaxEngineRPM= -500.0f;
	public float MaxBrake= 80.0f;
	public float BrakeFillSpeed= 1.0f;
	/// <summary>
	/// Set by Gas() and Brake() and cleared at the end of every usePeadals pass, so a button must
	/// call again each frame to stay held.
	/// </summary>
	bool bGasPressed=false;
	bool bBrakePressed=false;
	public bool bUseSteer = true;
	/// <summary>
	/// While true, Update applies brakeTorque to the rear wheels instead of motor torque.
	/// </summary>
	bool bBreak=false;
	public float speedButtons=0.0f;
	public float steerButtons=0.0f;
	public float speed=0.0f;
	public float brakeTorque=0.0f;
	/// <summary>
	/// Brake torque put on the rear wheels when the vertical axis is exactly zero (engine braking).
	/// </summary>
	public float Motorfek=80.0f;
	/// <summary>
	/// Multiplies both wheel rpm and torque, so a negative value flips drive direction and the sign
	/// of EngineRPM.
	/// </summary>
	public int TorqueDir=1;
	public float cutRpm=500.0f;
	public float revcutRpm=500.0f;
	public GameObject BrakeLightLeft1;
	public GameObject BrakeLightLeft2;
	public GameObject BrakeLightRight1;
	public GameObject BrakeLightRight2;
	
	public GameObject BrakeLightLeft3;
	public GameObject BrakeLightLeft4;
	public GameObject BrakeLightRight3;
	public GameObject BrakeLightRight4;

	/// <summary>
	/// Set anew by every usePeadals pass; while true, Update does not overwrite the rear motor or
	/// brake torque.
	/// </summary>
	public bool bMotorfekEnabled = false;
	public GameObject MessageReceiver;
	bool bPause=false;
	
	public bool CameramoveUp = false;
	
	Vector3 saveVelocity;
	Vector3 saveAngularVelocity;
	
	GameMain gMain;
	
	 GameObject lastCloseObject;
	
	float AccelerometerUpdateInterval = 1.0f / 60.0f;
	float LowPassFilterFactor;
	
	Vector3 lowPassValue = Vector3.zero;
	
	public Vector3 charJoinPos;
	CharacterJoint chJoint;
	public bool bRmpCloseEnabled = false;
	
	public float currentTorqe;
	
	/// <summary>
	/// Twist limits are ±70 degrees shifted by angle, so angle 10 gives -60 to 80. chJoint keeps
	/// only the most recently added joint, which is the one RemoveJoiner destroys.
	/// </summary>
	public void CreateJoiner(float angle, GameObject utanfuto ) {
		chJoint = gameObject.AddComponent<CharacterJoint>();
		
		chJoint.anchor = charJoinPos;
		chJoint.axis = Vector3.up;
		chJoint.swingAxis = Vector3.right;
		
		SoftJointLimit lowLimit = new SoftJointLimit();
		lowLimit.limit = -70.0F + angle;
		
		SoftJointLimit highLimit = new SoftJointLimit();
		highLimit.limit = 70.0F + angle;
		
		
		chJoint.lowTwistLimit = lowLimit;
		chJoint.highTwistLimit = highLimit;
		chJoint.connectedBody = utanfuto.rigidbody;
	}
	
	public void RemoveJoiner() {
		if( chJoint ) {
			Destroy(chJoint);
		}
	}
	
	/// <summary>
	/// Exponential smoothing: each axis moves LowPassFilterFactor of the way toward the current
	/// reading. For example, an interval of 1/60 and a kernel width of 0.5 give a factor of about
	/// 0.033 per call.
	/// </summary>
	public Vector3 LowPassFilterAccelerometer() {
		lowPassValue.x = Mathf.Lerp(lowPassValue.x, Input.acceleration.x, LowPassFilterFactor);
		lowPassValue.y = Mathf.Lerp(lowPassValue.y, Input.acceleration.y, LowPassFilterFactor);
		lowPassValue.z = Mathf.Lerp(lowPassValue.z, Input.acceleration.z, LowPassFilterFactor);
		return lowPassValue;
	}
	
	// Use this for initialization
	void Start () {
		// Lowers the centre of mass and moves it forward, which changes how easily the body tips
		// over.
		rigidbody.centerOfMass = new Vector3(0.0f,-0.5f,0.5f);
		MessageReceiver = GameObject.Find("Player");
		gMain = GameObject.Find("Player").GetComponent<GameMain>();
		LowPassFilterFactor = AccelerometerUpdateInterval / gMain.LowPassKernelWidthInSeconds;
		// Seeding with the current reading keeps the filter from ramping up from zero.
		lowPassValue = Input.acceleration;
	}
	
	public void Restart() {
		CurrentGear=0;
		// Keeps the brakes applied until the near-standstill check in Update clears the flag.
		bBreak = true;
		CameramoveUp = false;
		
		rigidbody.isKinematic = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.WakeUp();
	}
	
	// Update is called once per frame
	void Update () {
		if ( bPause == true )
			return;
		
		if ( bBrakePressed )
		{
			// Moves brakeTorque toward MaxBrake by BrakeFillSpeed*deltaTime/4 of the remaining
			// gap. With a speed of 1 and a 0.02 s frame, the first step from 0 toward 80 is 0.4.
			brakeTorque = Mathf.Lerp(brakeTorque,MaxBrake,BrakeFillSpeed * Time.deltaTime/4 );
			if( BrakeLightLeft1 ) BrakeLightLeft1.renderer.enabled = true;
			if( BrakeLightLeft2 ) BrakeLightLeft2.renderer.enabled = true;
			if( BrakeLightRight1 ) BrakeLightRight1.renderer.enabled = true;
			if( BrakeLightRight2 ) BrakeLightRight2.renderer.enabled = true;
			
			if( BrakeLightLeft3 ) BrakeLightLeft3.renderer.enabled = true;
			if( BrakeLightLeft4 ) BrakeLightLeft4.renderer.enabled = true;
			if( BrakeLightRight3 ) BrakeLightRight3.renderer.enabled = true;
			if( BrakeLightRight4 ) BrakeLightRight4.renderer.enabled = true;
		}
		else
		{
			if( BrakeLightLeft1 ) BrakeLightLeft1.renderer.enabled = false;
			if( BrakeLightLeft2 ) BrakeLightLeft2.renderer.enabled = false;
			if( BrakeLightRight1 ) BrakeLightRight1.renderer.enabled = false;
			if( BrakeLightRight2 ) BrakeLightRight2.renderer.enabled = false;
			
			if( BrakeLightLeft3 ) BrakeLightLeft3.renderer.enabled = false;
			if( BrakeLightLeft4 ) BrakeLightLeft4.renderer.enabled = false;
			if( BrakeLightRight3 ) BrakeLightRight3.renderer.enabled = false;
			if( BrakeLightRight4 ) BrakeLightRight4.renderer.enabled = false;
		}
		
		// Lights are set before usePeadals clears the flag, so they show whether Brake() was
		// called since the last pass.
		CalculateSpeed();
		usePeadals();
		
		// A kinematic body (paused or stopped) still updates speed and input but gets no gear,
		// audio or torque changes.
		if ( rigidbody.isKinematic )
			return;
		
		// The truncation to int counts any speed below 1 as stopped. Once braking reaches that
		// point, the body is zeroed and all rear torques and brakes are released.
		if((int)rigidbody.velocity.magnitude==0 && bBreak==true)
		{
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
			BackLeftWheel.motorTorque = 0.0f;
			BackRightWheel.motorTorque = 0.0f;
			bBreak=false;
			BackLeftWheel.brakeTorque=0.0f;
			BackRightWheel.brakeTorque=0.0f;
			
			if( BackLeftWheelMiddle ) {
				BackLeftWheelMiddle.motorTorque = 0.0f;
				BackRightWheelMiddle.motorTorque = 0.0f;
		
				BackLeftWheelMiddle.brakeTorque=0.0f;
				BackRightWheelMiddle.brakeTorque=0.0f;
			}
		}
		
		// ShiftGears runs on the previous frame's EngineRPM; the new value is computed right
		// after.
		ShiftGears();
		EngineRPM = TorqueDir * ((BackLeftWheel.rpm + BackRightWheel.rpm) / 2) * GearRatio[CurrentGear];
		
		// The pitch is |EngineRPM / (MaxEngineRPM × ratio)| + 1, capped at 2. With 875 rpm, a max
		// of 1750 and ratio 1, it is 1.5.
		audio.pitch  = Mathf.Abs(EngineRPM / ((MaxEngineRPM* GearRatio[CurrentGear] )) )  + 1.0f;
		
		if( audio.pitch > 2.0f )
		{
			audio.pitch  = 2.0f;
		}
		
		if( bBreak == false ){
			if(bMotorfekEnabled == false )
			{
				// Torque = EngineTorque / ratio × throttle × direction. With 200 torque, ratio 4,
				// full throttle and forward, that is 50.
				currentTorqe =(EngineTorque /GearRatio[CurrentGear])*(speedButtons * TorqueDir);
				BackLeftWheel.motorTorque = (EngineTorque /GearRatio[CurrentGear])*(speedButtons * TorqueDir);
				BackRightWheel.motorTorque = (EngineTorque /GearRatio[CurrentGear])*(speedButtons * TorqueDir);
				
				BackLeftWheel.brakeTorque=0.0f;
				BackRightWheel.brakeTorque=0.0f;
				
				if( BackLeftWheelMiddle ) {
					BackLeftWheelMiddle.motorTorque = (EngineTorque /GearRatio[CurrentGear])*(speedButtons * TorqueDir);
					BackRightWheelMiddle.motorTorque = (EngineTorque /GearRatio[CurrentGear])*(speedButtons * TorqueDir);
			
					BackLeftWheelMiddle.brakeTorque=0.0f;
					BackRightWheelMiddle.brakeTorque=0.0f;
				}
			}
		}
		else
		{
			BackLeftWheel.motorTorque = 0.0f;
			BackRightWheel.motorTorque = 0.0f;
			BackLeftWheel.brakeTorque=brakeTorque;
			BackRightWheel.brakeTorque=brakeTorque;
			
			if( BackLeftWheelMiddle ) {
				BackLeftWheelMiddle.motorTorque = 0.0f;
				BackRightWheelMiddle.motorTorque = 0.0f;
				
				BackLeftWheelMiddle.brakeTorque= brakeTorque;
				BackRightWheelMiddle.brakeTorque= brakeTorque;
			}
		}
		// Steering input in -1..1 maps to at most 25 degrees either way.
		FrontLeftWheel.steerAngle = 25*steerButtons;
		FrontRightWheel.steerAngle = 25*steerButtons;
		
	}
	
	void usePeadals() {
		
		bMotorfekEnabled = false;
		
		// In keyboard mode, a non-zero horizontal axis wins. Otherwise steerButtons (which
		// GoLeft/GoRight may have set) is clamped to -1..1, or it decays toward zero when
		// bUseSteer is off.
		if( gMain.bEnableAccelerator == false ) {
		
			if(Input.GetAxis ("Horizontal") != 0)
			{
				steerButtons = Input.GetAxis ("Horizontal");
			}
			else
			if ( bUseSteer == true )
			{
				if( steerButtons > 1.0f )
				{
					steerButtons = 1.0f;
				}
				
				if( steerButtons < -1.0f )
				{
					steerButtons = -1.0f;
				}
			}
			
			// It decays by deltaTime per frame only while the wheels turn (|EngineRPM| > 5), and
			// snaps to zero within 0.1.
			if( bUseSteer == false && steerButtons != 0.0f && Mathf.Abs(EngineRPM) > 5.0f )
			{
				if( steerButtons > 0.0f )
				{
					steerButtons-=Time.deltaTime;
				}
				
				if( steerButtons < 0.0f )
				{
					steerButtons+=Time.deltaTime;
				}
				
				if( Mathf.Abs(steerButtons) <= 0.1 )
				{
					steerButtons = 0.0f;
				}
			}
		}
		else
		{
			
			
			LowPassFilterFactor = AccelerometerUpdateInterval / (1.0f - gMain.LowPassKernelWidthInSeconds);
			
			Vector3 v = LowPassFilterAccelerometer();
			// dDeviceOrientetion scales the filtered x tilt, and the result is written back to
			// gMain.
			steerButtons = gMain.dDeviceOrientetion * v.x;
			gMain.AcceleratorValue = steerButtons;
		}
		
		
		// With no button held, the vertical axis drives the vehicle. Input against the current
		// rotation applies the current brakeTorque. Zero input applies Motorfek and flags engine
		// braking. Any other input releases the rear brakes.
		if (bBrakePressed == false && bGasPressed == false)
		{
			speedButtons = Input.GetAxis ("Vertical");
			
			if( speedButtons > 0.0f )
			{
				gMain.bGasPressed = true;
			}
			else
			{
				gMain.bGasPressed = false;
			}
			
			if(EngineRPM < 0.0f && speedButtons > 0.0f)
			{
				BackLeftWheel.brakeTorque=brakeTorque;
				BackRightWheel.brakeTorque=brakeTorque;
			}
			else if(EngineRPM > 0.0f && speedButtons < 0.0f)
			{
				BackLeftWheel.brakeTorque=brakeTorque;
				BackRightWheel.brakeTorque=brakeTorque;
				if( BackLeftWheelMiddle ) {
					BackLeftWheelMiddle.brakeTorque=brakeTorque;
					BackRightWheelMiddle.brakeTorque=brakeTorque;
				}
			}
			else
			if( speedButtons == 0.0f )
			{
				bMotorfekEnabled = true;
				BackLeftWheel.brakeTorque=Motorfek;
				BackRightWheel.brakeTorque=Motorfek;
				if( BackLeftWheelMiddle ) {
					BackLeftWheelMiddle.brakeTorque=Motorfek;
					BackRightWheelMiddle.brakeTorque=Motorfek;
				}
			}
			else
			{
				BackLeftWheel.brakeTorque = 0.0f;
				BackRightWheel.brakeTorque = 0.0f;
				if( BackLeftWheelMiddle ) {
					BackLeftWheelMiddle.brakeTorque = 0.0f;
					BackRightWheelMiddle.brakeTorque = 0.0f;
				}
			}
		}
		else
		{
			// Gas clears braking and ramps throttle by deltaTime up to 1. If the wheels still spin
			// backwards, the current brakeTorque, just reset to 0, is what gets applied.
			if (bGasPressed == true)
			{
				bBreak = false;
				
				brakeTorque = 0.0f;
				
				speedButtons += Time.deltaTime;
				
				if( speedButtons > 1.0f )
					speedButtons=1.0f;
				
				if(EngineRPM < 0.0f)
				{
					BackLeftWheel.brakeTorque=brakeTorque;
					BackRightWheel.brakeTorque=brakeTorque;
					if( BackLeftWheelMiddle ) {
						BackLeftWheelMiddle.brakeTorque=brakeTorque;
						BackRightWheelMiddle.brakeTorque=brakeTorque;
					}
				}
				else
				{
					BackLeftWheel.brakeTorque=0.0f;
					BackRightWheel.brakeTorque=0.0f;
					if( BackLeftWheelMiddle ) {
						BackLeftWheelMiddle.brakeTorque=0.0f;
						BackRightWheelMiddle.brakeTorque=0.0f;
					}
				}
			}
			
			// Brake cuts throttle. If the wheels are turning, it sets bBreak so Update keeps the
			// rear brakes at the ramping brakeTorque.
			if (bBrakePressed == true)
			{
				speedButtons = 0.0f;
				if(Mathf.Abs(EngineRPM)>0.0f)
				{
					BackLeftWheel.brakeTorque=brakeTorque;
					BackRightWheel.brakeTorque=brakeTorque;
					BackLeftWheel.motorTorque = 0.0f;
					BackRightWheel.motorTorque = 0.0f;
					
					if( BackLeftWheelMiddle ) {
						BackLeftWheelMiddle.brakeTorque=0.0f;
						BackRightWheelMiddle.brakeTorque=0.0f;
					}
					
					bBreak=true;
				}
				else
				{
					BackLeftWheel.brakeTorque=0.0f;
					BackRightWheel.brakeTorque=0.0f;
					if( BackLeftWheelMiddle ) {
						BackLeftWheelMiddle.brakeTorque=0.0f;
						BackRightWheelMiddle.brakeTorque=0.0f;
					}
				}
			}
			else
			{
				brakeTorque = 0.0f;
				bBreak=false;
			}
		}
		bGasPressed = false;
		bBrakePressed = false;
	}
	
	public float GetCurrSpeed()
	{
		return speed;
	}

	
	void CalculateSpeed()
	{
		float RWS = ( BackLeftWheel.rpm + BackRightWheel.rpm )/ 2;
		float RS = RWS / BackLeftWheel.radius;
		// It averages the rear wheel rpm, divides by the wheel radius and scales. With 100 rpm and
		// radius 0.5: 200 × 2 × 3.6 × 60 / 1000 = 86.4.
		speed = (((RS*2)*3.6f)*60)/1000;
	}
	
	/// <summary>
	/// Saves the motion so OnResumeGame can restore it exactly; bPause makes Update return at once.
	/// </summary>
	void OnPauseGame()
	{
		saveVelocity = rigidbody.velocity;
		saveAngularVelocity = rigidbody.angularVelocity;
		rigidbody.isKinematic = true;
		bPause = true;
	}
	
	void OnResumeGame()
	{
		rigidbody.isKinematic = false;
		rigidbody.velocity = saveVelocity;
		rigidbody.angularVelocity = saveAngularVelocity;
		bPause = false;
	}
	
	/// <summary>
	/// Kinematic is turned off before velocities are zeroed and huge brake torques set, then turned
	/// back on. Update then skips wheel control until StartTractor or Restart.
	/// </summary>
	public void StopTractor()
	{
		if( rigidbody.isKinematic == true )
			rigidbody.isKinematic = false;
		
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		
		BackLeftWheel.motorTorque = 0.0f;
		BackRightWheel.motorTorque = 0.0f;
		if( BackLeftWheelMiddle ) {	
			BackLeftWheelMiddle.motorTorque = 0.0f;
			BackRightWheelMiddle.motorTorque = 0.0f;
		
			BackLeftWheelMiddle.brakeTorque=900000.0f;
			BackRightWheelMiddle.brakeTorque=900000.0f;
		}
	
		BackLeftWheel.brakeTorque=900000.0f;
		BackRightWheel.brakeTorque=900000.0f;
		
		rigidbody.isKinematic = true;
		audio.Stop();
	}
	
	/// <summary>
	/// Releases all rear brakes and motor torque, makes the body dynamic again at rest, and
	/// restarts the engine sound.
	/// </summary>
	public void StartTractor()
	{
		BackLeftWheel.motorTorque = 0.0f;
		BackRightWheel.motorTorque = 0.0f;
		
		if( BackLeftWheelMiddle ) {
			BackLeftWheelMiddle.motorTorque = 0.0f;
			BackRightWheelMiddle.motorTorque = 0.0f;
			
			BackLeftWheelMiddle.brakeTorque=0.0f;
			BackRightWheelMiddle.brakeTorque=0.0f;
		}
		
		BackLeftWheel.brakeTorque=0.0f;
		BackRightWheel.brakeTorque=0.0f;
		
		rigidbody.isKinematic = false;
		
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		
		audio.Play();
	}
	
	/// <summary>
	/// Upshift picks the lowest-index ratio that keeps wheel rpm × ratio under MaxEngineRPM. With
	/// wheels at 500 and ratios {4, 2, 1}, index 0 gives 2000 and index 1 gives 1000, so gear 1.
	/// Downshift scans from the last index for the first product above MinEngineRPM. If no entry
	/// qualifies, the gear is kept.
	/// </summary>
	public void ShiftGears() {
		
		
		if( EngineRPM >= MaxEngineRPM ) {
			int AppropriateGear = CurrentGear;
			
			for ( int i = 0; i < GearRatio.Length; i ++ ) {
				if ( Mathf.Abs((BackLeftWheel.rpm + BackRightWheel.rpm)/2)*GearRatio[i] < MaxEngineRPM ) {
					AppropriateGear = i;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
		
		if( EngineRPM <= MinEngineRPM) {
			int AppropriateGear = CurrentGear;
			
			for ( int j = GearRatio.Length-1; j >= 0; j -- ) {
				if ( Mathf.Abs((BackLeftWheel.rpm + BackRightWheel.rpm)/2)*GearRatio[j] > MinEngineRPM ) {
					AppropriateGear = j;
					break;
				}
			}
			CurrentGear = AppropriateGear;
		}
	}
	
	public void Brake() {
		bBrakePressed = true;
		bGasPressed = false;
	}
	
	/// <summary>
	/// The flag is only raised while EngineRPM is below the cut value for the current direction,
	/// which limits engine revs.
	/// </summary>
	public void Gas() {
		if( TorqueDir < 0 )
		{
			if( EngineRPM < revcutRpm )
			{
				bGasPressed = true;
				bBrakePressed = false;
			}
		}
		else
		{
			if( EngineRPM < cutRpm )
			{
				bGasPressed = true;
				bBrakePressed = false;
			}
		}
	}
	
	/// <summary>
	/// It is left unchanged by usePeadals only while the horizontal axis reads zero.
	/// </summary>
	public void GoLeft() {
		steerButtons = -1.0f;
	}
	
	public void GoRight() {
		steerButtons = 1.0f;
	}
}
