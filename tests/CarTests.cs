/*
 * Checks the car's Start, Steer, Accelerate and Brake, and the AITarget and PointAt behaviours, by
 * reading wheel, mesh and pointer fields after direct calls or after Program.Send and
 * Program.Step. xUnit builds a new instance for each test, so every test starts with a fresh scene
 * whose target is at (10, 20).
 */
using System;
using UnityEngine;
using Xunit;

// Each test builds the example's scene: a car at the origin facing +Z, a target, and a pointer.
public class CarTests
{
    GameObject[] scene = Program.Scene(10, 20);
    /// <summary>
    /// This is read again on each access, so tests that replace scene see the new car.
    /// </summary>
    CAR Car => scene[0].transform.GetComponent<CAR>();
    /// <summary>
    /// The order is lfw, rfw, lrw, rrw, which matches the expected array in the torque test.
    /// </summary>
    WheelCollider[] Wheels => new[] { Car.lfw, Car.rfw, Car.lrw, Car.rrw };

    [Fact]
    public void StartCopiesTheLeftFrontWheelAndLowersTheCentreOfMass()
    {
        Program.Send(scene, "Start");
        foreach (WheelCollider w in Wheels)
        {
            Assert.Equal((0.4f, 0.3f, 35000f, 20f, 1f, 2f),
                (w.radius, w.suspensionDistance, w.suspensionSpring.spring, w.mass, w.forwardFriction.stiffness, w.sidewaysFriction.stiffness));
        }
        // Comparing the two-decimal text avoids exact float equality.
        Assert.Equal("(0.00, -0.90, 0.00)", Car.transform.GetComponent<Rigidbody>().centerOfMass.ToString());
    }

    [Fact]
    public void WheelMeshesTurnWithTheirWheelsKeepingTheFraction()
    {
        for (int i = 0; i < 10; i++)
            Program.Step(scene);
        // 5 rpm is 30 degrees a second: 0.6 a frame, 6 after ten.
        foreach (var (wheel, mesh) in new[] { (Car.lfw, Car.lfwM), (Car.rfw, Car.rfwM), (Car.lrw, Car.lrwM), (Car.rrw, Car.rrwM) })
            Assert.Equal(Quaternion.Euler(6, wheel.steerAngle, 0).ToString(), mesh.localRotation.ToString());
    }

    [Fact]
    public void SteerRampsTheFrontWheelsAtSteerRateAndZeroHolds()
    {
        Car.Steer(1);
        // A zero input after one step at 1 is expected to leave 0.2 on both front wheels, so zero
        // holds the angle.
        Car.Steer(0);
        Assert.Equal(0.2f, Car.lfw.steerAngle, 4);
        Assert.Equal(Car.lfw.steerAngle, Car.rfw.steerAngle);
        Assert.Equal(0, Car.lrw.steerAngle);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(-1)]
    public void SteeringAndThrottleAreClampedBothWays(int dir)
    {
        for (int i = 0; i < 100; i++)
        {
            Car.Steer(dir);
            Car.Accelerate(dir);
        }
        // A hundred calls are enough to reach the expected limits of 10 degrees of steer and 15 of
        // torque, for either sign.
        Assert.Equal(10 * dir, Car.rfw.steerAngle);
        Assert.Equal(15 * dir, Car.rrw.motorTorque);
    }

    [Theory]
    [InlineData(true, true, 1, 1)]
    [InlineData(false, true, 0, 1)]
    [InlineData(false, false, 1, 0)]
    public void AccelerateRampsTheTorqueOntoTheDrivenWheels(bool is4WD, bool isRWD, int front, int rear)
    {
        Car.is4WD = is4WD;
        Car.isRWD = isRWD;
        Car.Accelerate(1);
        float[] expected = { 0.3f * front, 0.3f * front, 0.3f * rear, 0.3f * rear };
        for (int i = 0; i < 4; i++)
            Assert.Equal(expected[i], Wheels[i].motorTorque, 4);
    }

    [Theory]
    [InlineData(0.5f, 25)]
    [InlineData(0, 0)]
    public void BrakeScalesWithInputAndZeroReleases(float input, float torque)
    {
        // Braking at 1 first means the second call must replace the value: 0.5 is expected to give
        // 25, and 0 to give 0.
        Car.Brake(1);
        Car.Brake(input);
        foreach (WheelCollider w in Wheels)
            Assert.Equal(torque, w.brakeTorque);
    }

    [Theory]
    [InlineData(10, 20, 1, 0.6f, 0)]
    [InlineData(-3, 6, -1, 0, 0)]
    [InlineData(1, 2, 1, 0, 50)]
    public void AITargetSteersTowardTheTargetAndDrivesByDistance(float x, float z, int side, float torque, float brake)
    {
        // The car faces +Z from the origin, so (10, 20) lies to its right and (-3, 6) to its left.
        // The far target expects torque 0.6 after the step, the left one no torque, and (1, 2),
        // about 2.24 away, a brake of 50.
        scene = Program.Scene(x, z);
        Car.Accelerate(1);
        Car.Brake(1);
        Program.Step(scene);
        Assert.Equal(0.2f * side, Car.lfw.steerAngle, 4);
        Assert.Equal(torque, Car.rrw.motorTorque, 4);
        Assert.Equal(brake, Car.lrw.brakeTorque);
    }

    [Fact]
    public void AITargetDoesNothingWithNoTarget()
    {
        Car.transform.GetComponent<AITarget>().myTarget = null;
        scene[0].SendMessage("FixedUpdate");
        Assert.Equal(0, Car.lfw.steerAngle);
        Assert.Equal(0, Car.lfw.motorTorque);
    }

    [Theory]
    [InlineData(-10, -1)]
    [InlineData(0, 1)]
    public void PointAtTurnsTowardTheTargetAndRightWhenAhead(float x, int side)
    {
        // A target dead ahead (x = 0) is still expected to turn the pointer right.
        scene = Program.Scene(x, 20);
        Program.Step(scene);
        // 90 degrees a second for one 0.02 s step is 1.8 degrees.
        Assert.Equal(side * Math.Sin(1.8 * Math.PI / 180), scene[1].transform.forward.x, 4);
    }
}
