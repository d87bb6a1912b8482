using UnityEngine;

public class CAR : MonoBehaviour
{
    public WheelCollider lfw;   // Left front wheel
    public WheelCollider rfw;   // Right front wheel
    public WheelCollider lrw;   // Left rear wheel
    public WheelCollider rrw;   // Right rear wheel
    public Transform lfwM;      // Left front wheel mesh
    public Transform rfwM;      // Right front wheel mesh
    public Transform lrwM;      // Left rear wheel mesh
    public Transform rrwM;      // Right rear wheel mesh
    private float lfwRot = 0;   // X axis rotation of the wheel mesh
    private float rfwRot = 0;   // X axis rotation of the wheel mesh
    private float lrwRot = 0;   // X axis rotation of the wheel mesh
    private float rrwRot = 0;   // X axis rotation of the wheel mesh
    public int steerMax = 10;   // Maximum Steering Angle
    public int steerRate = 10;  // Rate Of Steering
    public int engineMax = 15;  // Max amount of torque the motor is generating
    public int engineAcc = 15;  // Rate the motor spins up and slows down
    private float engineCur = 0;// Current Engine Torque
    public int brakeMax = 50;   // Maximum torque by breaking
    public bool is4WD = true;   // Is drive shaft connected to all the wheels
    public bool isRWD = true;   // Is drive shaft connected to just the rear

    void Start()       // Copy wheel collider settings to reduce setup time
    {
        rfw.radius = lfw.radius;
        lrw.radius = lfw.radius;
        rrw.radius = lfw.radius;

        rfw.suspensionDistance = lfw.suspensionDistance;
        lrw.suspensionDistance = lfw.suspensionDistance;
        rrw.suspensionDistance = lfw.suspensionDistance;

        rfw.suspensionSpring = lfw.suspensionSpring;
        lrw.suspensionSpring = lfw.suspensionSpring;
        rrw.suspensionSpring = lfw.suspensionSpring;

        rfw.mass = lfw.mass;
        lrw.mass = lfw.mass;
        rrw.mass = lfw.mass;

        rfw.forwardFriction = lfw.forwardFriction;
        lrw.forwardFriction = lfw.forwardFriction;
        rrw.forwardFriction = lfw.forwardFriction;

        rfw.sidewaysFriction = lfw.sidewaysFriction;
        lrw.sidewaysFriction = lfw.sidewaysFriction;
        rrw.sidewaysFriction = lfw.sidewaysFriction;

        // A low centre of mass, 0.9 below the rigidbody origin, resists rolling over in turns.
        transform.GetComponentInChildren<Rigidbody>().centerOfMass = new Vector3(0, -0.9f, 0);
    }

    void Update()
    {
        // rpm to degrees per second is rpm * 360 / 60; at 60 rpm and 0.02 s per frame that adds
        // 7.2 degrees.
        lfwRot = Mathf.Repeat(lfwRot + Time.deltaTime * lfw.rpm * 360 / 60, 360);
        lfwM.localRotation = Quaternion.Euler(lfwRot, lfw.steerAngle, 0);
        rfwRot = Mathf.Repeat(rfwRot + Time.deltaTime * rfw.rpm * 360 / 60, 360);
        rfwM.localRotation = Quaternion.Euler(rfwRot, rfw.steerAngle, 0);
        lrwRot = Mathf.Repeat(lrwRot + Time.deltaTime * lrw.rpm * 360 / 60, 360);
        lrwM.localRotation = Quaternion.Euler(lrwRot, lrw.steerAngle, 0);
        rrwRot = Mathf.Repeat(rrwRot + Time.deltaTime * rrw.rpm * 360 / 60, 360);
        rrwM.localRotation = Quaternion.Euler(rrwRot, rrw.steerAngle, 0);
    }

    public void Steer(float dir)    // Steers the car
    {
        // Steering accumulates at steerRate degrees per second; passing 0 holds the current angle
        // instead of recentring.
        if (dir != 0)
            lfw.steerAngle += dir * steerRate * Time.fixedDeltaTime;
        // Angle is clamped to ±steerMax, and only the front wheels steer.
        if (lfw.steerAngle > steerMax)
            lfw.steerAngle = steerMax;
        if (lfw.steerAngle < steerMax * -1)
            lfw.steerAngle = steerMax * -1;
        rfw.steerAngle = lfw.steerAngle;
    }

    public void Accelerate(float spd)   // Accelerates the car
    {
        // Throttle integrates engineCur at engineAcc per second up to ±engineMax; 0 cuts the
        // torque so the car coasts, and negative input reverses it.
        if (spd != 0)
            engineCur += spd * engineAcc * Time.fixedDeltaTime;
        else
            engineCur = 0;
        if (engineCur > engineMax)
            engineCur = engineMax;
        if (engineCur < engineMax * -1)
            engineCur = engineMax * -1;

        // is4WD takes priority over isRWD; with both false only the front wheels are driven.
        if (is4WD)
        {
            lfw.motorTorque = engineCur;
            rfw.motorTorque = engineCur;
            lrw.motorTorque = engineCur;
            rrw.motorTorque = engineCur;
        }
        else if (isRWD)
        {
            lrw.motorTorque = engineCur;
            rrw.motorTorque = engineCur;
        }
        else
        {
            lfw.motorTorque = engineCur;
            rfw.motorTorque = engineCur;
        }
    }

    public void Brake(float spd)    // Slowing the car
    {
        // Brake torque scales linearly with spd; zero or negative input releases all four brakes.
        if (spd > 0)
        {
            lfw.brakeTorque = brakeMax * spd;
            rfw.brakeTorque = brakeMax * spd;
            rrw.brakeTorque = brakeMax * spd;
            lrw.brakeTorque = brakeMax * spd;
        }
        else
        {
            lfw.brakeTorque = 0;
            rfw.brakeTorque = 0;
            rrw.brakeTorque = 0;
            lrw.brakeTorque = 0;
        }
    }
}
