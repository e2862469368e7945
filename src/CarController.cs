/*
 * Drives a player car built on four wheel colliders, reading keyboard, on-screen button,
 * steering-wheel or tilt input in Update and turning it in FixedUpdate into rear-wheel motor
 * torque, a smoothed body yaw and roll with a sideways slide, wheel mesh spin, boost drain and
 * engine sound. Everything in the driving path is gated by the static canControl, which stays
 * false until the first gas press after spawn and is switched off by crashes, respawn or level
 * end, then restored by enableControl. Side raycasts and wall collisions set left and right
 * collision flags that block steering toward the obstacle. A traffic hit without a shield freezes
 * both bodies until enableMovement respawns the car, while a shielded hit launches the traffic car
 * with a per-step force. Camera field of view is eased by named InvokeRepeating callbacks acting
 * on the shared SmoothFollow instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CarController : MonoBehaviour
{
	/// <summary>
	/// Must be true for the first gas press to hand control over in FixedUpdate; Start resets it to
	/// false.
	/// </summary>
	public static bool GameStart = true;
	//DECLARATIONS
	//NOTE: Use float directly instead of int for not making stepped change in gas and steer

	[Space(5)]
	[Header("Center of Mass")]
	public Transform centreofmass;
	[Space(5)]
	[Header("Wheel Colliders")]
	public WheelCollider WheelFL;
	public WheelCollider WheelFR;
	public WheelCollider WheelRL;
	public WheelCollider WheelRR;
	
	[Space(5)]
	[Header("Wheel Model")]
	public Transform WheelFLtrans;
	public Transform WheelFRtrans;
	public Transform WheelRLtrans;
	public Transform WheelRRtrans;

	[Space(5)]
	[Header("SteeringWheel")]
	private SteeringWheelControllerUI _steeringWheel;

	[Header("Car Controller")]
	public float maxBrakeTorque = 5000;
	/// <summary>
	/// Scales gas torque, and speed + 43 (123 at the default) is the playerSpeed ceiling while NOS
	/// is not held.
	/// </summary>
	public float speed = 80;

	[Space(5)]
	[Header("Audio Clips")]
	public AudioClip engineStartClip;
	public AudioClip engineRunningClip;
	public AudioClip collisionClip;
	public AudioClip engineIdleClip;

	[Space(5)]
	[Header("Lights")]
	public GameObject lowBeamHeadLight;
	public GameObject highBeamHeadLight;
	public LensFlare[] brakeLights;

	/// <summary>
	/// Found in Start and used as the source of every button reference and of the contact particle
	/// prefab.
	/// </summary>
	MobileController mobile;

	[HideInInspector]
	public UIInput gasButton, brakeButton, leftNavigation, rightNavigation, NOSButton;
	private SteeringWheelControllerUI steeringWheel;

	/// <summary>
	/// Gas torque is applied only while the rear-right wheel turns slower than this; above it the
	/// rear wheels get just normalSpeed.
	/// </summary>
	[HideInInspector] public float maxRPM = 1400;
	[HideInInspector] public float normalSpeed, brakeInput, steerInput, gasInput, steeringWheelInput, gyroInput, boostInput;
	[HideInInspector] public float speedSave;
	[HideInInspector] public float maxRPMSave, carPositionSave;
	
	/// <summary>
	/// With these defaults applySteering derives zRotationSpeed = 0.5 + 0.05 * 0.5 = 0.525 and
	/// yRotationSpeed = 9 + 0.035 * 30 = 10.05, so full steer targets about 10 degrees of yaw and
	/// 0.26 degrees of roll.
	/// </summary>
	[HideInInspector] public float zRotationConstant = 0.5f;
	float zRotationFactor = 0.05f, yRotationConstant = 9, yRotationFactor = 0.035f, zRotation = 0.5f;
	/// <summary>
	/// Multiplies the whole torque term; FixedUpdate sets it to 0 while the brake button is held,
	/// so the rear wheels get no drive.
	/// </summary>
	float BrakePower = 1f;
	bool braked;
	float xRotationFactor = 3.15f, smoothness = 5;
	[HideInInspector] public float angleSpeed = 300;
	/// <summary>
	/// Re-armed on brake release so the heavy handbrake torque lands only on the first frame of
	/// each press.
	/// </summary>
	bool isBrakeOnce = true;
	
	float startVolume = 0.6f, runningVolume = 0.4f, collisionVolume = 0.6f;
	/// <summary>
	/// Engine pitch is lerped between these two values as engineRPM goes from 0 to 7000.
	/// </summary>
	[Range(0.25f, 1)] float minEngineSoundPitch = 0.75f;
	[Range(1.25f, 2)] float maxEngineSoundPitch = 1.75f;

	/// <summary>
	/// Set by the side raycasts and by wall collisions, cleared on trigger or collision exit and by
	/// enableControl; while set, steering toward that side is zeroed.
	/// </summary>
	bool isRightColliding, isLeftColliding;

	//car mechanics
	[HideInInspector] public float initialPush = 30.0f, maxTorque = 25;
	/// <summary>
	/// Set to +1 or -1 from the sign of keyboard gas; the mobile path leaves it unchanged.
	/// </summary>
	int direction = 1;
	public static bool isMobile;

	/// <summary>
	/// Boost reserve from 0 to 100; NOS drains it at 10 per second while boosting, so a full tank
	/// reaches the 5 cut-off in about 9.5 seconds.
	/// </summary>
	public float NOSValue;
	public bool canUseNos;
	public Rigidbody rb;
	[HideInInspector] public Image NosImage;


	/// <summary>
	/// Reset to 0 while boosting and counted up by frame time otherwise.
	/// </summary>
	[HideInInspector] public float NoSRegenerateTime = 10;

	/// <summary>
	/// Holds the torque-scale value from the last physics step; divided by 20 it is the target
	/// playerSpeed eases toward.
	/// </summary>
	[HideInInspector] public float currentSpeed;
	
	public ParticleSystem particles, wheelSmoke;
	int maximumContactSparkle = 2;

	/// <summary>
	/// Pool of maximumContactSparkle copies of the contact particle, filled by setParticles and
	/// reused at wall contacts.
	/// </summary>
	List<ParticleSystem> contactSparkleList = new List<ParticleSystem>();

	void Start()
	{
		ins = this;
		// Arms the level 11 shielded hit so the first collision can destroy a traffic car.
		ishit = true;
		// Control stays off after spawning. FixedUpdate turns it on at the first gas press once
		// GameStart is true, and gasControlOnce keeps that hand-off to a single time.
		GameStart=canControl = false;
		
		// Both start at 0, so the playerSpeed >= moveSpeedTemp test in FixedUpdate passes from the
		// first step.
		playerSpeed = 0;
		moveSpeedTemp = 0;
		carTransform = transform;

		rb = GetComponent<Rigidbody>();
		NOSValue = 100;
		// Values kept as saved copies of the starting speed, RPM limit and height.
		speedSave = speed;
		maxRPMSave = maxRPM;
		carPositionSave = transform.position.y;
		mobile = FindObjectOfType<MobileController>();

		if (mobile)
		{
			gasButton = mobile.gas;
			brakeButton = mobile.brake;
			steeringWheel = mobile.steering;
			leftNavigation = mobile.leftNavigation;
			rightNavigation = mobile.rightNavigation;
			_steeringWheel = mobile.steering;
			NOSButton = mobile.NosButton;
			// The NOS button's first child image is the boost gauge; getInput reads its fillAmount
			// and NOS writes it.
			NosImage = NOSButton.gameObject.transform.GetChild(0).gameObject.GetComponent<Image>();

		}

		leftNavigation = mobile.leftNavigation;
		rightNavigation = mobile.rightNavigation;

		// Any non-zero navigation or steering-wheel input is clamped to a magnitude between 0.75
		// and 4.75, and applySteering later clamps to ±1, so a light press of 0.2 still gives 0.75
		// steer and a press of 3 ends at full steer.
		minimumBtnSensitivity = 0.75f;
		maxBtnSensitivity = 4.75f;
		// An acceleration.x of 0.2 becomes a gyroInput of 0.6.
		tiltSensitivity = 3;

		_stats = gameObject.GetComponent<CarStats>();
		createAudioSource();

		// The contact particle prefab comes from the mobile controller's settings; without it no
		// spark pool is built and contacts show no sparks.
		particles = mobile.setting.contactParticles;
		if (particles)
		{
			setParticles();
		}
		
		checkHeadLights();
		
	}
	/// <summary>
	/// Adds 200 per second of frame time to the base torque, which FixedUpdate adds to the rear
	/// wheels whether or not gas is held.
	/// </summary>
	public void boostNormalSpeed()
	{
		normalSpeed += 200 * Time.deltaTime;
	}
	void FixedUpdate()
	{
		// Until control is granted, no torque, steering, wheel spin, boost or sound update runs.
		if (canControl)
		{
			// Brakes are cleared every step unless HandBrake flagged a press, so the first-frame
			// handbrake torque survives the step.
			if (!braked)
			{
				WheelFL.brakeTorque = 0;
				WheelFR.brakeTorque = 0;
				WheelRL.brakeTorque = 0;
				WheelRR.brakeTorque = 0;
			}

			if (brakeButton.pressing)
			{
				BrakePower = 0;
				wheelSmoke.gameObject.SetActive(true);
			}
			else
			{
				BrakePower = 1;
				wheelSmoke.gameObject.SetActive(false);
			}

			// Example: speed 80, maxTorque 25, gasInput 1, boostInput 0 and normalSpeed 0 give 80
			// * 25 * 1 = 2000 torque per rear wheel, and currentSpeed 2000 makes playerSpeed ease
			// toward 100.
			if (WheelRR.rpm < maxRPM)
			{
				WheelRR.motorTorque = ((speed * maxTorque * (gasInput + boostInput)) + normalSpeed) * BrakePower;
				WheelRL.motorTorque = ((speed * maxTorque * (gasInput + boostInput)) + normalSpeed) * BrakePower;
				
				currentSpeed = ((speed * maxTorque * (gasInput + boostInput)) + normalSpeed) * BrakePower;
				
				if (playerSpeed >= moveSpeedTemp)
				{
					// Slowing down without the brake eases at 0.1 per second; speeding up, or
					// braking, eases at 0.5 per second, so with a 0.02 step each call moves
					// playerSpeed 1 percent of the gap.
					if (playerSpeed > currentSpeed / 20 && !brakeButton.pressing)
					{
						playerSpeed = Mathf.Lerp(playerSpeed, currentSpeed / 20, 0.1f * Time.deltaTime);
					}
					else
					{
						playerSpeed = Mathf.Lerp(playerSpeed, currentSpeed / 20, 0.5f * Time.deltaTime);
						// Above speed + 43 without NOS held, 5 is taken off each step to pull
						// playerSpeed back under the ceiling.
						if (playerSpeed > speed + 43 && !NOSButton.pressing)
						{
							playerSpeed -= 5;
						}
					}
					// Tilt steering is unlocked once playerSpeed first passes 30.
					if (!TiltControlActive && playerSpeed>30)
					{
						TiltControlActive = true;
					}
				}
				
			}
			else
			{
				WheelRR.motorTorque = normalSpeed;
				WheelRL.motorTorque = normalSpeed;
				// At the RPM limit currentSpeed is the base torque times the step time, so with no
				// base torque playerSpeed's target drops to 0.
				currentSpeed = normalSpeed * Time.deltaTime;
			}

			applySteering();
			// rpm / 60 gives revolutions per second and * 360 turns it into degrees; 600 rpm over
			// a 0.02 step spins the mesh 72 degrees.
			WheelFLtrans.Rotate(WheelFL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
			WheelFRtrans.Rotate(WheelFR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
			WheelRLtrans.Rotate(WheelRL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
			WheelRRtrans.Rotate(WheelRR.rpm / 60 * 360 * Time.deltaTime, 0, 0);

			// Wheel Transform
			Vector3 leftWheelAngles = WheelFLtrans.localEulerAngles;
			Vector3 rightWheelAngles = WheelFRtrans.localEulerAngles;

			// At full steer the term is 1 * 0.525 * 0.5 * 2 = 0.525 degrees, well inside the ±10
			// clamp; the mesh's current z angle is then subtracted from it.
			leftWheelAngles.y = Mathf.Clamp((steerInput * zRotationSpeed * zRotation * 2), -10, 10) - WheelFLtrans.localEulerAngles.z; 
			WheelFLtrans.localEulerAngles = leftWheelAngles;
			rightWheelAngles.y = Mathf.Clamp((steerInput * zRotationSpeed * zRotation * 2), -10, 10) - WheelFRtrans.localEulerAngles.z;
			WheelFRtrans.localEulerAngles = rightWheelAngles;

			NOS();

			WheelHit hit;
			WheelFL.GetGroundHit(out hit);
			WheelHit hitR;
			WheelFR.GetGroundHit(out hitR);
			// Wheel rpm is turned into a speed estimate and reduced by up to 25 percent as forward
			// slip goes from 0 to 1, then scaled by the car's vertical scale.
			wheelRPMToSpeedFL = (WheelFL.rpm * WheelFL.radius / 2.8f) * Mathf.Lerp(1.0f, 0.75f, hit.forwardSlip) * rb.transform.lossyScale.y;
			wheelRPMToSpeedFR = (WheelFR.rpm * WheelFR.radius / 2.8f) * Mathf.Lerp(1.0f, 0.75f, hitR.forwardSlip) * rb.transform.lossyScale.y;

			// Lerp(0, 1, x) clamps x, so the target is maxTorque * 1.1 times a 0 to 1 load: wheel
			// speed when not braking, or _gasInput when the brake is fully held. The 100 per step
			// limit exceeds the 27.5 range, so the raw value jumps to its target in one step.
			rawEngineRPM = Mathf.Clamp(Mathf.MoveTowards(rawEngineRPM, maxTorque * 1.1f * Mathf.Clamp01(Mathf.Lerp(0.0f, 1.0f, (1.0f - brakeInput) * ((wheelRPMToSpeedFL + wheelRPMToSpeedFR) * direction / 2f)) + _gasInput * brakeInput), 100.0f), 0.0f, maxTorque * 1.1f);
			// The smoothing rate grows from 5 to 50 times the fixed step as rawEngineRPM
			// approaches maxTorque, so high RPM is followed faster.
			engineRPM = Mathf.Lerp(engineRPM, rawEngineRPM, Mathf.Lerp(Time.fixedDeltaTime * 5f, Time.fixedDeltaTime * 50f, rawEngineRPM / maxTorque));

			ApplyEngineSound(WheelFL.motorTorque);
		}

		else if (gasButton.pressing && GameStart && !gasControlOnce)
		{
			// gasControlOnce limits this hand-off to once, so a crash or respawn that clears
			// canControl is not undone by pressing gas; enableControl restores control instead.
			canControl = true;
			gasControlOnce=true;
			rb.drag = 0.05f;
		}

		// While a shielded hit is in progress, the struck traffic car is set to mass 1 and pushed
		// every step along right (0, 1, 0.3) at Forwarforce as acceleration, until enableControl
		// clears ForceAdd.
		if (ForceAdd)
		{
			rbTraffic.mass = 1;

				rbTraffic.AddForce(right *Forwarforce , ForceMode.Acceleration);
		 }


	}
	public float Forwarforce = 100;
	void Update()
	{
		// Three ray origins: the car's centre and two points shifted along world z by backhtDis
		// and FrontDis, so one side is covered along the car's length.
		LeftRayPos = new Vector3(transform.position.x, transform.position.y, transform.position.z + backhtDis);
		RightRayPos = new Vector3(transform.position.x, transform.position.y, transform.position.z + FrontDis);
		// A hit on any of the three rays toward transform.right sets isLeftColliding; on that
		// first detection the car is snapped straight if its rotation quaternion y exceeds 0.1,
		// roughly 11.5 degrees of yaw.
		if (Physics.Raycast(transform.position, transform.right, out HitR, RayRightDis, TrafficLayer) ||
				 Physics.Raycast(LeftRayPos, transform.right, out HitR, RayRightDis, TrafficLayer)||
				 Physics.Raycast(RightRayPos, transform.right, out HitR, RayRightDis, TrafficLayer))
		{
			print("Left" + HitR.collider.gameObject.name);
			if (!isLeftColliding)
			{
				isLeftColliding = true;

				if (transform.rotation.y > 0.1)
				{
					transform.eulerAngles = Vector3.zero;
				}
			}
		}
		// The debug rays appear only in the Scene view and have no effect on play.
		Debug.DrawRay(transform.position, -transform.right * RayRightDis, Color.green);
		Debug.DrawRay(RightRayPos, -transform.right * RayRightDis, Color.red);
		Debug.DrawRay(LeftRayPos, -transform.right * RayRightDis, Color.yellow);

		Debug.DrawRay(transform.position, transform.right * RayRightDis, Color.green);
		Debug.DrawRay(RightRayPos, transform.right * RayRightDis, Color.red);
		Debug.DrawRay(LeftRayPos, transform.right * RayRightDis, Color.yellow);

		// Mirror of the check above: rays toward -transform.right set isRightColliding and snap
		// the car straight if quaternion y is below -0.1.
		if (Physics.Raycast(transform.position, -transform.right, out HitL, RayRightDis, TrafficLayer) ||
				 Physics.Raycast(LeftRayPos, -transform.right, out HitL, RayRightDis, TrafficLayer) ||
				 Physics.Raycast(RightRayPos, -transform.right, out HitL, RayRightDis, TrafficLayer))

		{
			print("Right" + HitL.collider.gameObject.name);
			if (!isRightColliding)
			{
				isRightColliding = true;


				if (transform.rotation.y < -0.1)
				{
					transform.eulerAngles = Vector3.zero;
				}
			}
		}
		if (canControl)
		{
			getInput();
			HandBrake();
		}

		else
		{
			// Zeroing gas, boost and brake while out of control means FixedUpdate resumes from
			// rest; steerInput is left as it was.
			gasInput = 0;
			boostInput = 0;
			brakeInput = 0;
		}
	}
	void getInput()
	{
		if (!isMobile)
		{
			// Keyboard path: the Vertical axis can go negative, which makes direction -1, and the
			// Jump button is an all-or-nothing brake.
			gasInput = Input.GetAxis("Vertical");
			if (Input.GetButton("Jump"))
			{
				brakeInput = 1;
			}
			else
			{
				brakeInput = 0;
			}
			steerInput = Input.GetAxis("Horizontal");

			if (gasInput >= 0) { direction = 1; } else { direction = -1; }
		}
		else
		{
			gasInput = gasButton.input;
			brakeInput = brakeButton.input;

			if (_steeringWheel)
			{
				steeringWheelInput = getWheelInput(_steeringWheel);
			}

			// While colliding, tilt toward the obstacle is replaced by a small push of 0.05 away
			// from the left side or -0.05 away from the right side.
			if (CarControllerSettings.isTiltControl)
			{
				if (!isLeftColliding && !isRightColliding)
				{
					gyroInput = Input.acceleration.x * tiltSensitivity;
				}
				else if (isLeftColliding)
				{
					gyroInput = Input.acceleration.x * tiltSensitivity;
					if (gyroInput > 0)
					{
						gyroInput = 0.05f;
					}
				}
				else if (isRightColliding)
				{
					gyroInput = Input.acceleration.x * tiltSensitivity;
					if (gyroInput < 0)
					{
						gyroInput = -0.05f;
					}
				}
			}
			else
			{
				gyroInput = 0;
			}
			if (!TiltControlActive)
			{
				gyroInput = 0;
			}
			// Example: right button 0.3 becomes 0.75 after the sensitivity clamp, plus a gyroInput
			// of 0.6, gives 1.35, which applySteering clamps to 1.
			steerInput = -getNavigationInput(leftNavigation) + getNavigationInput(rightNavigation) + steeringWheelInput + gyroInput;
		}

		// Above 5 percent gauge fill the NOS button sets boost: an input of 0.4 gives 0.8, capped
		// at 2. Below that fill boostInput is set to 1, and NOS in the next physics step may zero
		// it again.
		if (NosImage.fillAmount > 0.05f)
		{
			boostInput = Mathf.Clamp((NOSButton.input * 2) , 0, 2);
		}
		else
		{
			boostInput = 1;
		}
		setLight();
		carDownForce();
	}

	/// <summary>
	/// Zero input passes through as 0; any other value is pushed to a magnitude between the two
	/// sensitivity limits, and the result is also kept in the static navigationValue.
	/// </summary>
	float getNavigationInput(UIInput button)
	{
		if (button == null)
		{
			return 0.0f;
		}
		else
		{
			if (button.input > 0.0f)
			{
				navigationValue = Mathf.Clamp(button.input, minimumBtnSensitivity, maxBtnSensitivity);
				return navigationValue;
			}
			else if (button.input < 0.0f)
			{
				navigationValue = Mathf.Clamp(button.input, -maxBtnSensitivity, -minimumBtnSensitivity);
				return navigationValue;
			}
			else
			{
				return button.input;
			}
		}
	}
	/// <summary>
	/// Same clamping as getNavigationInput, applied to the on-screen steering wheel without storing
	/// the result.
	/// </summary>
	float getWheelInput(SteeringWheelControllerUI button)
	{
		if (button == null)
		{
			return 0.0f;
		}
		else
		{
			if (button.input > 0.0f)
			{
				return Mathf.Clamp(button.input, minimumBtnSensitivity, maxBtnSensitivity);
			}
			else if (button.input < 0.0f)
			{
				return Mathf.Clamp(button.input, -maxBtnSensitivity, -minimumBtnSensitivity);
			}
			else
			{
				return button.input;
			}
		}
	}
	/// <summary>
	/// On the first frame of a brake press the rear wheels get 20 times maxBrakeTorque (100000 at
	/// the default), lose drive and the body drag jumps to 20. Every later frame of the same hold
	/// clears all brakes and restores drag 0.05, so the stop is a one-frame jolt.
	/// </summary>
	void HandBrake()
	{
		if (brakeInput > 0)
		{
			braked = true;
		}
		else
		{
			braked = false;
			isBrakeOnce = true;
		}

		if (braked)
		{
			if (isBrakeOnce)
			{
				WheelRL.brakeTorque = maxBrakeTorque * 20;
				WheelRR.brakeTorque = maxBrakeTorque * 20;

				WheelRL.motorTorque = 0;
				WheelRR.motorTorque = 0;
				rb.drag = 20;
				isBrakeOnce = false;
			}
			else
			{
				WheelFL.brakeTorque = 0;
				WheelFR.brakeTorque = 0;
				WheelRL.brakeTorque = 0;
				WheelRR.brakeTorque = 0;
				
				rb.drag = 0.05f;
			}
		}
	}
	public static float minimumBtnSensitivity, maxBtnSensitivity, navigationValue;
	float zRotationSpeed, yRotationSpeed, zRotationAngle, yRotationAngle, xRotationAngle, xRotationSpeed;
	Quaternion targetRotation;

	Transform carTransform;
	Quaternion UnPressState;
	/// <summary>
	/// Steering is ignored unless a navigation button, tilt or the wheel is active, then clamped to
	/// ±1 and zeroed toward a colliding side. The target rotation is absolute, not added to the
	/// current one, and is approached by Slerp at five times the frame time.
	/// </summary>
	void applySteering()
	{

		// Without a nav button held, tilt active or the steering wheel turned, steer input is dropped
		// here.
		if (!leftNavigation.pressing && !rightNavigation.pressing && gyroInput == 0 && steeringWheelInput == 0)
		{
			steerInput = 0;
		}
		if (steerInput < -1)
		{
			steerInput = -1;
		}
		if (steerInput > 1)
		{
			steerInput = 1;
		}
		if (isLeftColliding && steerInput > 0)
		{
			steerInput = 0;
		}
		if (isRightColliding && steerInput < 0)
		{
			steerInput = 0;
		}
		zRotationSpeed = (zRotationConstant + (zRotationFactor * 0.5f));
		yRotationSpeed = (yRotationConstant + (yRotationFactor * 30));

		zRotationAngle = ((steerInput * zRotationSpeed) * (zRotation));
		yRotationAngle = (steerInput * yRotationSpeed);
		xRotationAngle = xRotationSpeed * xRotationFactor;

		targetRotation = Quaternion.Euler(xRotationAngle, yRotationAngle, zRotationAngle);

		carTransform.rotation = Quaternion.Slerp(carTransform.rotation, targetRotation, Time.deltaTime * (smoothness));

		if (isRightColliding || isLeftColliding)
		{
			if (isRightColliding)
			{
				// While colliding, the car slides along its local x axis by the quaternion z of
				// its rotation times angleSpeed and frame time, halved.
				carTransform.Translate(new Vector3((carTransform.rotation.z * angleSpeed * Time.deltaTime) / 2, 0, 0));
			}
			else if (isLeftColliding)
			{
				carTransform.Translate(new Vector3((carTransform.rotation.z * angleSpeed * Time.deltaTime) / 2, 0, 0));
			}
		}	

		else if (leftNavigation.pressing || rightNavigation.pressing || gyroInput >0.1f || gyroInput < -0.1f)
		{
			// Example: about 10 degrees of yaw gives a quaternion y of about 0.087, so with
			// angleSpeed 300 and a 0.02 step the car slides 0.087 * 300 * 0.02 / 2, about 0.26
			// units sideways.
			carTransform.Translate(new Vector3((carTransform.rotation.y * angleSpeed * Time.deltaTime) / 2, 0, 0));
		}
	}

	/// <summary>
	/// Each call lowers both front suspensions by 0.01; once the left one is at or below 0.3, it
	/// cancels any repeating invoke of itself by name and freezes rotation about X and Z.
	/// </summary>
	void valuesuspensionDistance()
	{
		if (WheelFL.suspensionDistance > 0.3f)
		{
			WheelFL.suspensionDistance -= 0.01f;
			WheelFR.suspensionDistance -= 0.01f;
		}
		else
		{
			CancelInvoke("valuesuspensionDistance");
			rb.constraints = RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX;
		}
	}
	float CamDamp, CamDampFar;
	bool isDown, isUp, once;
	/// <summary>
	/// Edge detector for camera zoom. isDown starts false, so a gas or NOS press only widens the
	/// view after a frame without it; releasing after a press starts easing back to 65 after 0.2 s.
	/// Holding the brake eases to 59 quickly, and releasing the brake widens toward 65. The invoke
	/// strings must match the method names.
	/// </summary>
	void carDownForce()
	{
		if (gasButton.pressing || NOSButton.pressing)
		{
			if (isDown)
			{
				isDown = false;
				isUp = true;
				CancelInvoke("cameraDampingFar");
				CancelInvoke("cameraDampingNear");

				if (NOSButton.pressing && NOSValue > 5)
				{
					// With NOS held and more than 5 boost left, the view widens toward 71 at a
					// fast repeat rate; otherwise toward 66.
					CamDamp = 6;
					InvokeRepeating("cameraDampingNear", 0.002f, 0.002f);
				}
				else
				{
					CamDamp = 1f;
					InvokeRepeating("cameraDampingNear", 0.02f, 0.02f);
				}
			}
		}
		else
		{
			if (isUp)
			{

				isUp = false;
				CancelInvoke("cameraDampingFar");
				CancelInvoke("cameraDampingNear");
				CamDampFar = 0;
				InvokeRepeating("cameraDampingFar", 0.2f, 0.02f);
			}
			isDown = true;
		}
		if (brakeButton.pressing)
		{
			if (!once)
			{
				CancelInvoke("cameraDampingNear");
				CancelInvoke("cameraDampingFar");
				CamDampFar = 6;
				InvokeRepeating("cameraDampingFar", 0.002f, 0.002f);
				once = true;

			}
		}
		else
		{
			if (once)
			{
				CancelInvoke("cameraDampingFar");
				CancelInvoke("cameraDampingNear");
				CamDamp = 0;
				InvokeRepeating("cameraDampingNear", 0.02f, 0.02f);
				once = false;
			}
		}
	}

	/// <summary>
	/// Same sequence as the gas-release branch of carDownForce: cancel both zoom callbacks and ease
	/// back to 65 after 0.2 s.
	/// </summary>
	void GasCamDamp()
	{
		CancelInvoke("cameraDampingFar");
		CancelInvoke("cameraDampingNear");
		CamDampFar = 0;
		InvokeRepeating("cameraDampingFar", 0.2f, 0.02f);
	}

	/// <summary>
	/// Only widens, by 5 per second of frame time until 65 + CamDamp is reached, and never cancels
	/// itself; carDownForce stops it.
	/// </summary>
	void cameraDampingNear()
	{
		if (SmoothFollow.ins.FieldOfView < 65 + CamDamp)
		{
			SmoothFollow.ins.FieldOfView += 5 * Time.deltaTime;
		}
	}
	void cameraDampingFar()
	{
		// Each step stops at the target, so the view settles on it exactly.
		if (SmoothFollow.ins.FieldOfView > 65 - CamDampFar)
		{
			SmoothFollow.ins.FieldOfView = Mathf.MoveTowards(SmoothFollow.ins.FieldOfView, 65 - CamDampFar, 5 * Time.deltaTime);
		}
		else if (SmoothFollow.ins.FieldOfView < 65 - CamDampFar)
		{
			SmoothFollow.ins.FieldOfView = Mathf.MoveTowards(SmoothFollow.ins.FieldOfView, 65 - CamDampFar, 5 * Time.deltaTime);
		}
		else
		{
			// Once on target with the brake released, the camera distance is copied from
			// BrakeAnim, a camera change is flagged and this callback stops; while the brake is
			// held it keeps running at the target.
			if (!brakeButton.pressing)
			{
				SmoothFollow.ins.topDistance = BrakeAnim.instance.camDistance;
				SmoothFollow.ins.isChangeCamera = true;
				CancelInvoke("cameraDampingFar");
			}
		}
	}
	void NOS()
	{
		// Boost can't be used while gas or brake is pressed, and the gauge is not refreshed then.
		if (gasButton.pressing || brakeButton.pressing)
		{
			canUseNos = false;

		}
		else
		{
			canUseNos = true;
		}
		
		if (NosImage && canUseNos)
		{
			NosImage.fillAmount = NOSValue / 100;
			
			// Boosting needs input above 0.1 and more than 5 in the reserve; motion blur is on
			// only while it drains.
			if (NOSButton.input > 0.1f && NOSValue > 5f)
			{
				NOSValue -= Time.deltaTime * 10;
				HR_GamePlayHandler._instance.camera.GetComponent<MotionBlur>().enabled = true;
				NoSRegenerateTime = 0;
			}
			else
			{
				HR_GamePlayHandler._instance.camera.GetComponent<MotionBlur>().enabled = false;
				NoSRegenerateTime += Time.deltaTime;
				boostInput = 0;
			}
			// An input below 0.2 also zeroes boost, so a press between 0.1 and 0.2 drains the
			// reserve without adding boost.
			if (NOSButton.input < 0.2f)
			{
				boostInput = 0;
			}
		}
	}
	/// <summary>
	/// Forward driving reports gas clamped to 0 to 1, reverse reports the brake input instead; the
	/// setter writes gasInput directly.
	/// </summary>
	internal float _gasInput
	{
		get
		{
			if(direction==1)
			{
				return Mathf.Clamp01(gasInput);
			}
			else
			{
				return Mathf.Clamp01(brakeInput);
			}
		}
		set
		{
			gasInput = value;
		}
	}

	#region audio system
	bool engineRunning;
	AudioSource engineStartAudio, engineRunningAudio, collisionAudio, engineIdleAudio;
	bool isEngineSound;

	/// <summary>
	/// Each assigned clip gets its own AudioSource on this object; only the start sound is played
	/// here, and the running and idle sources are started by ApplyEngineSound.
	/// </summary>
	void createAudioSource()
	{
		//create the audioSource instance for the start engine sound
		if (engineStartClip)
		{
			engineStartAudio = gameObject.AddComponent<AudioSource>();
			engineStartAudio.clip = engineStartClip;
			engineStartAudio.volume = startVolume;
			engineStartAudio.playOnAwake = false;
			engineStartAudio.loop = false;
			StartCoroutine(playStartAudio());
		}

		//create the audioSource instance for the running engine sound
		if (engineRunningClip)
		{
			engineRunningAudio = gameObject.AddComponent<AudioSource>();
			engineRunningAudio.clip = engineRunningClip;
			engineRunningAudio.volume = runningVolume;
			engineRunningAudio.playOnAwake = true;
			engineRunningAudio.loop = true;
			isEngineSound = true;
		}

		//create an audioSource instance for the collision sound
		if (collisionClip)
		{
			collisionAudio = gameObject.AddComponent<AudioSource>();
			collisionAudio.clip = collisionClip;
			collisionAudio.volume = runningVolume;
			collisionAudio.playOnAwake = false;
			collisionAudio.loop = false;
		}

		//create an audioSource instance for the engine idle sound
		if (engineIdleClip)
		{
			engineIdleAudio = gameObject.AddComponent<AudioSource>();
			engineIdleAudio.clip = engineIdleClip;
			engineIdleAudio.volume = runningVolume;
			engineIdleAudio.playOnAwake = false;
			engineIdleAudio.loop = false;
		}
	}


	/// <summary>
	/// engineRunning turns true 1 second after the start sound begins, which lets ApplyEngineSound
	/// start the looping sources.
	/// </summary>
	IEnumerator playStartAudio()
	{
		//play the start engine sound
		engineStartAudio.Play();
		yield return new WaitForSeconds(1.0f);
		//when the starting sound is played, play the running engine sound in loop mode
		engineRunning = true;
	}

	/// <summary>
	/// Before the engine runs, both pitches fade toward 0 and the sources stop once both are at or
	/// below 0.1, skipping the volume and pitch update. Afterwards the pitch target is Lerp(0.75,
	/// 1.75, engineRPM / 7000); since engineRPM stays under 27.5 that target is about 0.754. At
	/// time scale 0 both volumes are muted.
	/// </summary>
	void ApplyEngineSound(float input)
	{
		if (Time.timeScale != 0)
		{
			if (!engineRunning)
			{
				engineRunningAudio.pitch = Mathf.Lerp(engineRunningAudio.pitch, 0, Time.deltaTime * 50);
				engineIdleAudio.pitch = Mathf.Lerp(engineIdleAudio.pitch, 0, Time.deltaTime * 50);

				if (engineRunningAudio.pitch <= 0.1f && engineIdleAudio.pitch <= 0.1f)
				{
					engineRunningAudio.Stop();
					engineIdleAudio.Stop();
					return;
				}
			}
			else
			{
				if (!engineRunningAudio.isPlaying)
				{
					engineRunningAudio.Play();
				}
				if (!engineIdleAudio.isPlaying)
				{
					engineIdleAudio.Play();
				}
			}

			if (engineRunningAudio)
			{
				// Running volume follows the gas but is capped at 0.5, while idle stays at a fixed
				// 0.3.
				engineRunningAudio.volume = Mathf.Clamp(_gasInput, 0, .5f);
				engineRunningAudio.pitch = Mathf.Lerp(engineRunningAudio.pitch, Mathf.Lerp(minEngineSoundPitch, maxEngineSoundPitch, engineRPM / 7000), Time.deltaTime * 50);
			}

			if (engineIdleAudio)
			{
				engineIdleAudio.volume = 0.3f;
				engineIdleAudio.pitch = Mathf.Lerp(engineIdleAudio.pitch, Mathf.Lerp(minEngineSoundPitch, maxEngineSoundPitch, engineRPM / 7000), Time.deltaTime * 50);
			}
		}

		else
		{
			engineRunningAudio.volume = 0;
			engineIdleAudio.volume = 0;
		}
	}

	void playCollisionSound()
	{
		if (collisionClip)
		{
			collisionAudio.Play();
		}
	}

	internal float engineRPM, rawEngineRPM;
	private float wheelRPMToSpeedFL;
	private float wheelRPMToSpeedFR;

	#endregion

	#region Lights
	/// <summary>
	/// Brake lights glow at 0.9 while braking and 0.25 otherwise, applied to the first two flares
	/// whenever the array has any entry.
	/// </summary>
	void setLight()
	{
		if (brakeLights.Length > 0)
		{
			if (brakeButton.pressing)
			{
				brakeLights[0].brightness = brakeLights[1].brightness = 0.9f;
			}
			else
			{
				brakeLights[0].brightness = brakeLights[1].brightness = 0.25f;
			}
		}
	}
	void setLowBeamHeadLight(bool isEnable)
	{
		if (lowBeamHeadLight)
		{
			lowBeamHeadLight.SetActive(isEnable);
		}
	}

	void setHighBeamHeadLight(bool isEnable)
	{
		if (highBeamHeadLight)
		{
			highBeamHeadLight.SetActive(isEnable);
		}
	}
	/// <summary>
	/// Both beams follow the gameplay handler's day or night setting, read once from Start.
	/// </summary>
	void checkHeadLights()
	{
		if (HR_GamePlayHandler.Instance.dayOrNight == HR_GamePlayHandler.DayOrNight.Night)
		{
			setLowBeamHeadLight(true);
			setHighBeamHeadLight(true);
		}
		else
		{
			setLowBeamHeadLight(false);
			setHighBeamHeadLight(false);
		}
	}
	#endregion
	GameObject _colliderTraffic;
	Vector3 Forcevector;
	public Vector3 right;
	/// <summary>
	/// The speed reset for a traffic volume lasts only until the next physics step recomputes
	/// currentSpeed.
	/// </summary>
	public void OnTriggerEnter(Collider col)
	{
		if (col.tag == "CurveControl")
		{
			UpdateCurve.move = true;
		}

		if (col.gameObject.layer == LayerMask.NameToLayer("TrafficCarVolume"))
		{
			if (currentSpeed > 50)
			{
				currentSpeed = 0;
			}
		}
	}
	public void OnTriggerExit(Collider col)
	{
		if (col.gameObject.layer == LayerMask.NameToLayer("TrafficCarVolume"))
		{
			isRightColliding = isLeftColliding = false;
		}
	}
	public void OnCollisionEnter(Collision col)
	{
		// Any wall hit snaps the car straight, plays the crash sound and sparks at the first
		// contact point.
		if (col.gameObject.tag == "RightWall" || col.gameObject.tag == "LeftWall")
		{

			transform.eulerAngles = Vector3.zero;
			playCollisionSound();
			if (particles)
			{
				enableParticle(col.contacts[0].point);
			}
		}
		if (col.gameObject.tag == "RightWall")
		{
			isRightColliding = true;
		}
		else if (col.gameObject.tag == "LeftWall")
		{
			isLeftColliding = true;
		}
		
		// Every traffic hit zeroes speed and shows the traffic car's first child. Without a
		// shield, hits under 15 relative speed or with no contacts stop there; otherwise the car
		// brakes, the traffic car's AI is disabled, the crash camera starts and both bodies are
		// frozen.
		if (col.gameObject.layer == LayerMask.NameToLayer("TrafficCarVolume"))
		{
			currentSpeed = 0;
			playerSpeed = 0;
			rbTraffic = col.rigidbody;
			col.transform.GetChild(0).gameObject.SetActive(true);
			playCollisionSound();
			if (!CollectableControl.isShield)
			{
				if (col.contacts.Length < 1 || col.relativeVelocity.magnitude < 15) { return; }
				WheelRL.brakeTorque = maxBrakeTorque * 20;
				WheelRR.brakeTorque = maxBrakeTorque * 20;

				WheelRL.motorTorque = 0;
				WheelRR.motorTorque = 0;
				col.gameObject.GetComponent<HR_TrafficCar>().enabled = false;
				
				SmoothFollow.instance.enableCollisionCamera();
				wheelSmoke.gameObject.SetActive(true);
				_colliderTraffic = col.gameObject;
				StartCoroutine(stopCollider(col.gameObject));
			}
			else
			{
				// With a shield, and when the booster truck is not active: level 11 destroys only
				// on the first hit while ishit is set, and only a traffic car whose second child
				// is tagged Destroycar; other levels launch the traffic car on every hit.
				if (!LevelChallange.instance.isBoosterTruck)
				{
					if (LevelChallange._level == 11)
					{
						if (ishit)
						{
							if (col.transform.GetChild(1).gameObject.tag == "Destroycar")
							{
								col.transform.GetChild(1).gameObject.SetActive(false);

								col.transform.GetChild(0).gameObject.SetActive(true);
								truckCollision(col.gameObject);
							}
							ishit = false;
						}

						else
						{
							return;
						}
					}
					else
					{
						truckCollision(col.gameObject);
					}
				}

			}
		}
	}

	/// <summary>
	/// Unfreezes the struck car and sets its drag and the player's angular drag to 0.02, then
	/// starts the FixedUpdate push. The car is hidden after 5 s and control returns after 1 s; a
	/// short slow motion starts 0.15 s after the hit and lasts 0.02 s of scaled time.
	/// </summary>
	IEnumerator TrafficHit(GameObject col)
	{
		if (col.gameObject.GetComponent<HR_TrafficCar>() != null)
		{
			col.gameObject.GetComponent<HR_TrafficCar>().isAnimating = true;
		}
		col.gameObject.GetComponent<HR_TrafficCar>().enabled = false;
		StartCoroutine(CollectableControl.instance.destroyedVehicle(col.gameObject));


		col.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		rbTraffic = col.gameObject.GetComponent<Rigidbody>();


		rbTraffic.drag = this.rb.angularDrag = 0.02f;
		right = new Vector3(0, 1, 0.3f);


		ForceAdd = true;

		StartCoroutine(rotatingCar(col.gameObject));
		Invoke("enableControl", 1f);

		yield return new WaitForSeconds(0.15f);
		TimeManager.ins.DoSlowmotion();
		yield return new WaitForSeconds(0.02f);
		TimeManager.ins.DoNormalmotion();
	}
	public void truckCollision(GameObject col)
	{
		StartCoroutine(TrafficHit(col));
	}
	IEnumerator rotatingCar(GameObject col)
	{
		yield return new WaitForSeconds(5);
		col.SetActive(false);
	}

	/// <summary>
	/// Control and boost are cut at once, and about a frame later both bodies go kinematic so they
	/// freeze in place until enableMovement.
	/// </summary>
	IEnumerator stopCollider(GameObject col)
	{
		canUseNos = false;
		canControl = false;
		yield return new WaitForSeconds(0.002f);
		col.GetComponent<Rigidbody>().isKinematic = true;
		rb.isKinematic = true;
	}

	/// <summary>
	/// Respawns after a crash: hides the crashed traffic car, restores physics and straightens the
	/// car, leaving control off while moveOnRespawn runs.
	/// </summary>
	public void enableMovement()
	{
		if (_colliderTraffic)
		{
			_colliderTraffic.SetActive(false);
		}

		rb.drag = 0.05f;
		wheelSmoke.gameObject.SetActive(false);
		rb.isKinematic = false;
		canControl = false;
		canUseNos = false;
		transform.eulerAngles = Vector3.zero;
		StartCoroutine(moveOnRespawn());
	}

	/// <summary>
	/// Applies an extreme rear brake and drag 2, picks the complete or fail camera from the game's
	/// end state and removes control.
	/// </summary>
	public void stopOnComplete()
	{
		WheelRL.brakeTorque = maxBrakeTorque * 20000;
		WheelRR.brakeTorque = maxBrakeTorque * 20000;

		WheelRL.motorTorque = 0;
		WheelRR.motorTorque = 0;
		if (General.levelComplete)
		{
			SmoothFollow.instance.enableCompleteCamera();
		}
		if (General.gameOver)
		{
			SmoothFollow.instance.enableFailCamera();
		}
		rb.drag = 2;
		wheelSmoke.gameObject.SetActive(true);
		canControl = false;
		canUseNos = false;
	}
	/// <summary>
	/// For about 1.5 s (15 steps of 0.1 s) the car is driven forward at 20 units per second while
	/// its meshes blink, then all meshes are shown and control returns 0.1 s later.
	/// </summary>
	IEnumerator moveOnRespawn()
	{
		for (int i = 0; i < 15; i++)
		{
			rb.velocity = new Vector3(0, 0, 20);
			foreach (GameObject g in _stats.deactiveMesh)
			{
				g.SetActive(!g.activeInHierarchy);
			}
			yield return new WaitForSeconds(0.1f);
		}
		foreach (GameObject g in _stats.deactiveMesh)
		{
			g.SetActive(true);
		}
		Invoke("enableControl", 0.1f);
	}
	void enableControl()
	{
		// Nothing is restored after a level is complete, so stopOnComplete's stop holds.
		if (!General.levelComplete)
		{
			if (rb.isKinematic)
				rb.isKinematic = false;

			ForceAdd = false;
			TimeManager.ins.DoNormalmotion();
			rb.drag = 0.05f;
			canControl = true;
			isRightColliding = isLeftColliding = false;
		}
	}
	/// <summary>
	/// Clears sparks and collision flags on leaving a wall or traffic car. &amp;&amp; binds tighter
	/// than ||, so the special case is a Destroycar-tagged car on level 11 or any traffic car on
	/// level 4. Every exit re-arms ishit 2 s later.
	/// </summary>
	public void OnCollisionExit(Collision col)
	{
		if (col.gameObject.tag == "RightWall" || col.gameObject.tag == "LeftWall")
		{
			if (particles)
			{
				disableParticle();
			}
		}
		if (col.gameObject.tag == "RightWall")
		{
			isRightColliding = false;
		}
		else if (col.gameObject.tag == "LeftWall")
		{
			isLeftColliding = false;
		}
		if (col.gameObject.layer == LayerMask.NameToLayer("TrafficCarVolume"))
		{
			isLeftColliding = isRightColliding = false;
			currentSpeed = 0;

			CurrentExit = col.gameObject;
			
			if (col.transform.GetChild(1).gameObject.tag == "Destroycar" && LevelChallange._level == 11 || LevelChallange._level == 4 )
			{
				if (CarStats.Instance.shieldTruck.activeSelf || CarStats.Instance.shieldParticle.activeSelf)
				{
					col.transform.GetChild(0).gameObject.SetActive(true);
				}
				else
				{
					// The hit effect is turned off after 1 s unless the shield truck or shield
					// particle is showing.
					Invoke("FalseSpark", 1f);
				}
			}
			else
			{
				Invoke("FalseSpark", 1f);
			}
		}
		Invoke("hitFalse", 2);
	}

	void FalseSpark()
	{
		// Acts on whatever CurrentExit holds when it runs, the most recent traffic car left.
		CurrentExit.transform.GetChild(0).gameObject.SetActive(false);
	}

	void hitFalse()
	{
		ishit = true;
	}

	GameObject CurrentExit;
	/// <summary>
	/// Walks the pool in order and stops at the first spark already active; each idle spark before
	/// it is moved to the contact point and played, so with both idle both fire at the same point.
	/// </summary>
	void enableParticle(Vector3 contactPoint)
	{
		for (int i = 0; i < contactSparkleList.Count; i++)
		{
			if (contactSparkleList[i].gameObject.activeInHierarchy)
			{
				return;
			}
			else
			{
				contactSparkleList[i].transform.position = contactPoint;
				contactSparkleList[i].gameObject.SetActive(true);
				contactSparkleList[i].Play();
			}
		}
	}

	void disableParticle()
	{

		for (int i = 0; i < contactSparkleList.Count; i++)
		{
			if (contactSparkleList[i].gameObject.activeInHierarchy)
			{
				contactSparkleList[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Builds maximumContactSparkle inactive copies parented to the car, so they follow it between
	/// contacts.
	/// </summary>
	void setParticles()
	{
		if (particles)
		{
			for(int i=0;i<maximumContactSparkle;i++)
			{
				GameObject spark = Instantiate(particles.gameObject, transform.position, Quaternion.identity);
				spark.transform.SetParent(gameObject.transform);
				spark.SetActive(false);
				contactSparkleList.Add(spark.GetComponent<ParticleSystem>());
			}
		}
	}
	/// <summary>
	/// Shared by every instance and read by the driving, input and respawn paths.
	/// </summary>
	public static bool canControl;
	public static float tiltSensitivity;
	bool TiltControlActive;
	public float moveSpeedTemp;
	public float playerSpeed;
	public bool ishit;
	CarStats _stats;
	public static CarController ins;
	public LayerMask TrafficLayer;
	/// <summary>
	/// RayRightDis is the side ray length; FrontDis and backhtDis shift the extra ray origins along
	/// world z.
	/// </summary>
	public float RayRightDis, FrontDis, backhtDis;
	Vector3 LeftRayPos, RightRayPos;
	RaycastHit HitL, HitR;
	bool ForceAdd;
	Rigidbody rbTraffic;
	bool gasControlOnce;
}
