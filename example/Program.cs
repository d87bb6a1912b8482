/*
 * Reads the target's X and Z from the command line, builds the scene with Scene, sends Start once,
 * then runs 100 steps through Step and prints the wheels, torques and pointer state every 25
 * steps. Scene returns the car at index 0 and the pointer at index 1, and Main, Step and the tests
 * all rely on that order. Step sends FixedUpdate, sets every wheel's rpm to 5, then sends Update,
 * so only Update handlers see this step's rpm.
 */
using System;
using UnityEngine;

// Does the engine's part: builds what a scene would hold, sends Start once, then FixedUpdate and
// Update each fixed step.
public static class Program
{
    public static int Main(string[] args)
    {
        // float.TryParse here uses the current culture. Anything other than two parseable numbers
        // prints the usage line and returns exit code 1.
        if (args.Length != 2 || !float.TryParse(args[0], out float x) || !float.TryParse(args[1], out float z))
        {
            Console.WriteLine("usage: dotnet run --project example -- X Z   (the target's position)");
            return 1;
        }
        GameObject[] scene = Scene(x, z);
        CAR car = scene[0].transform.GetComponent<CAR>();
        PointAt pointer = scene[1].transform.GetComponent<PointAt>();
        // Scene sets only lfw, so the values printed next for rfw, lrw and rrw come from what
        // Start does to them.
        Send(scene, "Start");
        foreach (WheelCollider w in new[] { car.rfw, car.lrw, car.rrw })
            Console.WriteLine($"Start copied: radius {w.radius}, suspension {w.suspensionDistance}, spring {w.suspensionSpring.spring}, mass {w.mass}, friction {w.forwardFriction.stiffness}/{w.sidewaysFriction.stiffness}");
        Console.WriteLine($"centre of mass {car.transform.GetComponent<Rigidbody>().centerOfMass}");
        for (int step = 1; step <= 100; step++)
        {
            Step(scene);
            // This prints at steps 25, 50, 75 and 100.
            if (step % 25 == 0)
                Console.WriteLine($"step {step}: distance {car.transform.GetComponent<AITarget>().dist:F2}, steer {car.lfw.steerAngle:F2}/{car.rfw.steerAngle:F2}, " +
                    $"motor {car.lfw.motorTorque:F2} {car.rfw.motorTorque:F2} {car.lrw.motorTorque:F2} {car.rrw.motorTorque:F2}, brake {car.lfw.brakeTorque:F2}, " +
                    $"mesh {car.lfwM.localRotation}, pointer forward {pointer.transform.forward} whichWay {pointer.whichWay:F2}");
        }
        return 0;
    }

    // A car at the origin facing +Z, a target at (x, 0, z), and a pointer at the origin aimed at it.
    public static GameObject[] Scene(float x, float z)
    {
        // The target is not in the returned array, so it never receives messages and stays where
        // it was placed.
        var target = new GameObject();
        target.transform.position = new Vector3(x, 0, z);

        var carObject = new GameObject();
        CAR car = carObject.AddComponent<CAR>();
        car.lfw = carObject.AddComponent<WheelCollider>();
        car.rfw = carObject.AddComponent<WheelCollider>();
        car.lrw = carObject.AddComponent<WheelCollider>();
        car.rrw = carObject.AddComponent<WheelCollider>();
        car.lfw.radius = 0.4f;
        car.lfw.suspensionDistance = 0.3f;
        car.lfw.suspensionSpring = new JointSpring { spring = 35000 };
        car.lfw.mass = 20;
        car.lfw.forwardFriction = new WheelFrictionCurve { stiffness = 1 };
        car.lfw.sidewaysFriction = new WheelFrictionCurve { stiffness = 2 };
        // The mesh transforms belong to objects outside the array, so they only move when the
        // car's code rotates them.
        car.lfwM = new GameObject().transform;
        car.rfwM = new GameObject().transform;
        car.lrwM = new GameObject().transform;
        car.rrwM = new GameObject().transform;
        carObject.AddComponent<Rigidbody>();
        // The AITarget and the pointer share one target transform, so moving it affects both.
        carObject.AddComponent<AITarget>().myTarget = target.transform;

        var pointer = new GameObject();
        pointer.AddComponent<PointAt>().myTarget = target.transform;
        return new[] { carObject, pointer };
    }

    public static void Send(GameObject[] scene, string message)
    {
        // The array order sets the handler order: each step's messages reach the car's components
        // before the pointer's.
        foreach (GameObject o in scene)
            o.SendMessage(message);
    }

    // One fixed step; the physics, which would run between the two, is a slow 5 rpm on each wheel.
    public static void Step(GameObject[] scene)
    {
        Send(scene, "FixedUpdate");
        CAR car = scene[0].transform.GetComponent<CAR>();
        // This runs after FixedUpdate, so on the first step FixedUpdate sees the default rpm of 0.
        car.lfw.rpm = car.rfw.rpm = car.lrw.rpm = car.rrw.rpm = 5;
        Send(scene, "Update");
    }
}
