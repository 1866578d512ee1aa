/*
 * Drives a wheeled vehicle through Unity WheelColliders and keeps its visible wheel meshes in step
 * with them. Each physics step, FixedUpdate reads throttle, brake and steering from GetSpeed,
 * GetBrake and GetInputLR. These come from the keyboard in the editor and from a direksiyon_v1
 * component elsewhere. FixedUpdate then sets motor and brake torque, caps speed, drives the engine
 * sound, and spins and re-seats the wheel meshes. Start holds the car on its brakes and schedules
 * StartCar one second later, which unlocks driving and schedules OnSound. Once onfinish sets
 * gameover, drive is cut and the engine fades.
 */
using System;
using UnityEngine;

public class car : MonoBehaviour
{
    public GameObject arka_sag;
    public GameObject arka_sol;
    public GameObject on_sag;
    public GameObject on_sol;
    public GameObject arka_sag_extra;
    public GameObject arka_sol_extra;

    /// <summary>
    /// Colliders for the wheel meshes above. The _extra pair is only touched when _6Wheel is set.
    /// </summary>
    public WheelCollider wArka_sag;
    public WheelCollider wArka_sol;
    public WheelCollider wOn_sag;
    public WheelCollider wOn_sol;

    public WheelCollider wArka_sag_extra;
    public WheelCollider wArka_sol_extra;

    public float MaxSteeringAngle = 25;
    public float MaxEngineSpeed = 15;

    /// <summary>
    /// Top speed in the units of cSpeed. Start replaces any Inspector value with 40.
    /// </summary>
    public float speedLimit;
    public GameObject direksiyon;
    public AudioSource motor;
    public Vector3 centerOfMass;
    /// <summary>
    /// The body drifts toward breakOfMass while braking and back toward centerOfMass when driving.
    /// </summary>
    public Vector3 breakOfMass;
    public GameObject far, backlight;
    private GameObject camkit;

    /// <summary>
    /// Accumulated front-wheel roll angles in degrees, fed into the absolute front mesh rotations
    /// each step.
    /// </summary>
    private float RotationValueFL;
    private float RotationValueFR;
    private float cSpeed;
    private bool gameover;
    private bool isStart;
    private CarPlay CPlay;

    private Vector3 ColliderCenterPointFL;
    private Vector3 ColliderCenterPointFR;
    private Vector3 ColliderCenterPointRL;
    private Vector3 ColliderCenterPointRR;
    private Vector3 susOnSol, susOnSag, susArkaSol, susArkaSag;

    private bool isValid;
    public bool isSport;

    [Serializable]
    public enum wheel_type
    {
        vw,
        hotroad,
        truck,
        wheel6
    }

    public wheel_type wheelType;

    /// <summary>
    /// pitch scales engine pitch per 15 speed units; pitchMin and pitchMax clamp the result.
    /// </summary>
    public float pitch;
    public float pitchMax;
    public float pitchMin;

    public bool _6Wheel;

    void ResetCenterOfMass()
    {
        GetComponent<Rigidbody>().centerOfMass = centerOfMass;
    }

    void Start()
    {
        speedLimit = 40f;
        CPlay = GetComponent<CarPlay>();
        GetComponent<Rigidbody>().centerOfMass = centerOfMass;
        backlight.SetActive(false);
        far.SetActive(false);
        direksiyon = GameObject.Find("direksiyonControl");
        ResetCenterOfMass();
        // StartCar runs one second after Start. Until then FixedUpdate keeps every wheel braked
        // and skips steering and mesh updates.
        Invoke("StartCar", 1f);
        ColliderCenterPointFL = wOn_sol.transform.TransformPoint(wOn_sol.center);
        ColliderCenterPointFR = wOn_sag.transform.TransformPoint(wOn_sag.center);
        ColliderCenterPointRR = wArka_sag.transform.TransformPoint(wArka_sag.center);
        ColliderCenterPointRL = wArka_sol.transform.TransformPoint(wArka_sol.center);
    }

    /// <summary>
    /// Reapplies the configured centre of mass whenever the object is re-enabled.
    /// </summary>
    void OnEnable()
    {
        ResetCenterOfMass();
    }

    public void resetCenter()
    {
        GetComponent<Rigidbody>().centerOfMass = centerOfMass;
    }

    public void StartCar()
    {
        isValid = true;
        isStart = true;
        Invoke("OnSound", 1f);
    }


    void Update()
    {
        // Rear lights follow gearStatus, which GetSpeed treats as reverse.
        if (isStart)
        {
            if (direksiyon != null)
                backlight.SetActive(direksiyon.GetComponent<direksiyon_v1>().gearStatus);

        }
    }



    void FixedUpdate()
    {
        // After onfinish, drive is cut, a light brake of 20 is held and engine volume eases toward
        // zero. With a 0.02 second step the factor is 0.1, so about a tenth of the remaining
        // volume goes each step.
        if (gameover)
        {
            motor.volume = Mathf.Lerp(motor.volume, 0, Time.deltaTime * 5);
            wArka_sag.motorTorque = 0f;
            wArka_sol.motorTorque = 0f;
            wOn_sag.motorTorque = 0f;
            wOn_sol.motorTorque = 0f;

            if (_6Wheel)
            {
                wArka_sag_extra.motorTorque = 0f;
                wArka_sol_extra.motorTorque = 0f;
            }

            wArka_sag.brakeTorque = 20f;
            wArka_sol.brakeTorque = 20f;
            wOn_sag.brakeTorque = 20f;
            wOn_sol.brakeTorque = 20f;
            if (_6Wheel)
            {
                wArka_sag_extra.brakeTorque = 20f;
                wArka_sol_extra.brakeTorque = 20f;
            }

            far.SetActive(true);
        }
        else
        {
            // The return skips speed, sound, steering and mesh work until StartCar has run.
            if (!isStart)
            {
                wArka_sag.brakeTorque = 30f;
                wArka_sol.brakeTorque = 30f;
                wOn_sag.brakeTorque = 30f;
                wOn_sol.brakeTorque = 30f;

                if (_6Wheel)
                {
                    wArka_sag_extra.brakeTorque = 30f;
                    wArka_sol_extra.brakeTorque = 30f;
                }

                return;
            }
            // Wheel surface speed: circumference 2πr times rpm gives distance per minute, times 60
            // per hour, divided by 1000. With r in metres that is km/h. For r = 0.4 and 300 rpm it
            // is about 45.2, over the 40 limit.
            cSpeed = (2 * Mathf.PI * wOn_sag.radius * wOn_sol.rpm * 60) / 1000;
            cSpeed = Math.Abs(cSpeed);
            if (isValid)
            {
                if (CPlay.getSFX())
                {
                    if (!motor.isPlaying)
                        motor.Play();
                    // Volume rises linearly to full at 100 speed units. Pitch is (cSpeed / 15) *
                    // pitch, held between pitchMin and pitchMax, so at 45 with pitch 1 it is 3
                    // before clamping.
                    motor.volume = Mathf.Clamp(cSpeed * 0.01f, 0f, 1f);
                    motor.pitch = Mathf.Clamp((cSpeed / 15) * pitch, pitchMin, pitchMax);
                }
                else
                {
                    motor.Stop();
                }
            }

            // Throttle applies only while the brake is released. Above speedLimit, torque drops to
            // zero until speed falls back, which holds the car around the limit.
            if (!GetBrake())
            {
                if (cSpeed > speedLimit)
                {
                    wArka_sag.motorTorque = 0f;
                    wArka_sol.motorTorque = 0f;
                    wOn_sag.motorTorque = 0f;
                    wOn_sol.motorTorque = 0f;

                    if (_6Wheel)
                    {
                        wArka_sag_extra.motorTorque = 0f;
                        wArka_sol_extra.motorTorque = 0f;
                    }
                }
                else
                {


                    // Every driven wheel gets MaxEngineSpeed times the throttle. That throttle is
                    // -1, 0 or 1 on device, or the analogue axis in the editor.
                    wArka_sag.motorTorque = MaxEngineSpeed * GetSpeed();
                    wArka_sol.motorTorque = MaxEngineSpeed * GetSpeed();
                    wOn_sag.motorTorque = MaxEngineSpeed * GetSpeed();
                    wOn_sol.motorTorque = MaxEngineSpeed * GetSpeed();

                    if (_6Wheel)
                    {
                        wArka_sag_extra.motorTorque = MaxEngineSpeed * GetSpeed();
                        wArka_sol_extra.motorTorque = MaxEngineSpeed * GetSpeed();
                    }

                }

                wArka_sag.brakeTorque = 0f;
                wArka_sol.brakeTorque = 0f;
                wOn_sag.brakeTorque = 0f;
                wOn_sol.brakeTorque = 0f;

                if (_6Wheel)
                    {
                        wArka_sag_extra.brakeTorque = 0f;
                    wArka_sol_extra.brakeTorque = 0f;
                }
                

                
               


                far.SetActive(false);
                
                // While driving, a centre of mass with z above 0.2 is eased back toward
                // centerOfMass, undoing the shift made while braking.
                if (GetComponent<Rigidbody>().centerOfMass.z > 0.2f)
                {
                    GetComponent<Rigidbody>().centerOfMass = Vector3.Lerp(GetComponent<Rigidbody>().centerOfMass, centerOfMass, Time.deltaTime * 10);
                    
                }

            }
            else
            {
                // Braking cuts drive, applies brake 30, turns on far and eases the centre of mass
                // toward breakOfMass at a rate of deltaTime * 10.
                wArka_sag.motorTorque = 0f;
                wArka_sol.motorTorque = 0f;
                wOn_sag.motorTorque = 0f;
                wOn_sol.motorTorque = 0f;
                if (_6Wheel)
                {
                    wArka_sag_extra.motorTorque = 0f;
                    wArka_sol_extra.motorTorque = 0f;
                }
                
                wArka_sag.brakeTorque = 30f;
                wArka_sol.brakeTorque = 30f;
                wOn_sag.brakeTorque = 30f;
                wOn_sol.brakeTorque = 30f;

                if (_6Wheel)
                {
                    wArka_sag_extra.brakeTorque = 30f;
                    wArka_sol_extra.brakeTorque = 30f;
                }

                    far.SetActive(true);
                GetComponent<Rigidbody>().centerOfMass = Vector3.Lerp(GetComponent<Rigidbody>().centerOfMass, breakOfMass, Time.deltaTime * 10);
            }

            // Both front colliders take the same angle. Outside the editor it is difAngle, not
            // scaled by MaxSteeringAngle.
            wOn_sol.steerAngle = GetInputLR();
            wOn_sag.steerAngle = GetInputLR();

            // The truck type has no branch here, so its meshes are repositioned below but not
            // spun.
            if (wheelType == wheel_type.vw)
            {
                meshApp_vw();
            }
            else if (wheelType == wheel_type.hotroad)
            {
                meshApp_hotroad();
            }
            else if (wheelType == wheel_type.wheel6)
            {
                meshApp_wheel6();
            }


            // Centres are recomputed every step because the body has moved, and susTest casts from
            // them to seat each mesh on the ground.
            ColliderCenterPointFL = wOn_sol.transform.TransformPoint(wOn_sol.center);
            ColliderCenterPointFR = wOn_sag.transform.TransformPoint(wOn_sag.center);
            ColliderCenterPointRR = wArka_sag.transform.TransformPoint(wArka_sag.center);
            ColliderCenterPointRL = wArka_sol.transform.TransformPoint(wArka_sol.center);

            susOnSol = susTest(wOn_sol, on_sol.transform, ColliderCenterPointFL);
            susOnSag = susTest(wOn_sag, on_sag.transform, ColliderCenterPointFR);
            susArkaSag = susTest(wArka_sag, arka_sag.transform, ColliderCenterPointRR);
            susArkaSol = susTest(wArka_sol, arka_sol.transform, ColliderCenterPointRL);

            on_sol.transform.position = susOnSol;
            on_sag.transform.position = susOnSag;
            arka_sag.transform.position = susArkaSag;
            arka_sol.transform.position = susArkaSol;


        }


    }



    /// <summary>
    /// One rpm is 360 degrees per 60 seconds, so rpm * 6 * deltaTime is this step's roll: 100 rpm
    /// over 0.02 seconds gives 12 degrees. Both rear meshes use the right rear collider's rpm.
    /// </summary>
    private void meshApp_vw()
    {
        arka_sag.transform.Rotate(0, 0, -(wArka_sag.rpm * 6 * Time.deltaTime));
        arka_sol.transform.Rotate(0, 0, -(wArka_sag.rpm * 6 * Time.deltaTime));
        on_sag.transform.Rotate(0, 0, (wOn_sag.rpm * 6 * Time.deltaTime));
        on_sol.transform.Rotate(0, 0, (wOn_sol.rpm * 6 * Time.deltaTime));
        // The absolute rotation overwrites the incremental Rotate above for the front wheels. The
        // extra 270 degrees and negative z match this mesh's axes.
        on_sol.transform.rotation = wOn_sol.transform.rotation * Quaternion.Euler(0, wOn_sol.steerAngle + 270, -RotationValueFL);
        on_sag.transform.rotation = wOn_sag.transform.rotation * Quaternion.Euler(0, wOn_sag.steerAngle + 270, -RotationValueFR);
        RotationValueFL += wOn_sol.rpm * 6 * Time.deltaTime;
        RotationValueFR += wOn_sag.rpm * 6 * Time.deltaTime;
    }

    /// <summary>
    /// Uses the same roll rule as meshApp_vw, but rolls about local x, and the extra rear meshes
    /// also follow the right rear rpm. The front meshes are then set absolutely from collider
    /// rotation, accumulated roll and steer angle.
    /// </summary>
    private void meshApp_wheel6()
    {
        arka_sag.transform.Rotate((wArka_sag.rpm * 6 * Time.deltaTime), 0, 0);
        arka_sol.transform.Rotate((wArka_sag.rpm * 6 * Time.deltaTime), 0, 0);
        on_sag.transform.Rotate((wOn_sag.rpm * 6 * Time.deltaTime), 0, 0);
        on_sol.transform.Rotate((wOn_sol.rpm * 6 * Time.deltaTime), 0, 0);

        arka_sag_extra.transform.Rotate((wArka_sag.rpm * 6 * Time.deltaTime), 0, 0);
        arka_sol_extra.transform.Rotate((wArka_sag.rpm * 6 * Time.deltaTime), 0, 0);

        on_sol.transform.rotation = wOn_sol.transform.rotation * Quaternion.Euler(RotationValueFL, wOn_sol.steerAngle, 0);
        on_sag.transform.rotation = wOn_sag.transform.rotation * Quaternion.Euler(RotationValueFR, wOn_sag.steerAngle, 0);
        RotationValueFL += wOn_sol.rpm * 6 * Time.deltaTime;
        RotationValueFR += wOn_sag.rpm * 6 * Time.deltaTime;
    }

    /// <summary>
    /// Same as meshApp_wheel6, without the extra pair.
    /// </summary>
    private void meshApp_hotroad()
    {
        arka_sag.transform.Rotate((wArka_sag.rpm * 6 * Time.deltaTime), 0, 0);
        arka_sol.transform.Rotate((wArka_sag.rpm * 6 * Time.deltaTime), 0, 0);
        on_sag.transform.Rotate((wOn_sag.rpm * 6 * Time.deltaTime), 0, 0);
        on_sol.transform.Rotate((wOn_sol.rpm * 6 * Time.deltaTime), 0, 0);
        on_sol.transform.rotation = wOn_sol.transform.rotation * Quaternion.Euler(RotationValueFL, wOn_sol.steerAngle, 0);
        on_sag.transform.rotation = wOn_sag.transform.rotation * Quaternion.Euler(RotationValueFR, wOn_sag.steerAngle, 0);
        RotationValueFL += wOn_sol.rpm * 6 * Time.deltaTime;
        RotationValueFR += wOn_sag.rpm * 6 * Time.deltaTime;
    }


    /// <summary>
    /// In the Windows or macOS editor, steering is the Horizontal axis scaled to ±MaxSteeringAngle.
    /// On other platforms it is difAngle read from direksiyon_v1.
    /// </summary>
    public float GetInputLR()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return MaxSteeringAngle * Input.GetAxis("Horizontal");
        }
        return direksiyon.GetComponent<direksiyon_v1>().difAngle;
    }

    /// <summary>
    /// Returns the throttle. In the editor it is the Vertical axis. Otherwise it is 1 for gas in
    /// forward, -1 for gas with gearStatus set, and 0 without gas.
    /// </summary>
    public float GetSpeed()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return Input.GetAxis("Vertical");
        }
        else
        {
            float temp = 0;
            //GAZ
            if (direksiyon.GetComponent<direksiyon_v1>().gearStatus)
            { //GAZ = REVERSE
                if (direksiyon.GetComponent<direksiyon_v1>().gazStatus)
                {
                    temp = -1;
                }
            }
            else
            {
                if (direksiyon.GetComponent<direksiyon_v1>().gazStatus)  //HAREKET ILERI
                {
                    temp = 1;
                }

            }
            return temp;
        }
    }

    public bool GetBrake()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            if (Input.GetKey(KeyCode.Space))
                return true;
            else
                return false;
        }
        return direksiyon.GetComponent<direksiyon_v1>().frenStatus;
    }

    /// <summary>
    /// Sets a brake of 70 on the four main wheels only.
    /// </summary>
    void HardBreak()
    {
        wArka_sag.brakeTorque = 70f;
        wArka_sol.brakeTorque = 70f;
        wOn_sag.brakeTorque = 70f;
        wOn_sol.brakeTorque = 70f;
    }

    private void playCont()
    {
    }

    private void onPause()
    {
    }

    /// <summary>
    /// Switches FixedUpdate into its game-over branch from the next step on.
    /// </summary>
    public void onfinish()
    {
        gameover = true;


    }

    /// <summary>
    /// Called one second after StartCar. FixedUpdate then resets the volume every step from speed.
    /// </summary>
    private void OnSound()
    {
        if (CPlay.getSFX())
        {
            motor.volume = 1f;
            motor.Play();
        }
        else
        {
            motor.Stop();
            motor.volume = 0f;
        }
    }

    /// <summary>
    /// Casts down the wheel's up axis for suspensionDistance + radius. On a hit, the mesh centre
    /// sits one radius above the hit point; otherwise it hangs at full extension. Example: with
    /// radius 0.4 and suspension 0.3, ground 0.5 below gives a centre 0.1 below the collider
    /// centre, and no ground within 0.7 gives 0.3 below.
    /// </summary>
    public Vector3 susTest(WheelCollider Wheel, Transform WheelMesh, Vector3 coll)
    {
        RaycastHit ray;


        if (Physics.Raycast(coll, -Wheel.transform.up, out ray, Wheel.suspensionDistance + Wheel.radius))
        {
            Vector3 temp = ray.point + Wheel.transform.up * Wheel.radius;
            return temp;
        }
        else
        {
            Vector3 temp = coll - Wheel.transform.up * Wheel.suspensionDistance;
            return temp;
        }

    }

}
