/*
 * Each physics step, yaws this object toward myTarget at rotationSpeed degrees per second, turning
 * left when the cross product's y is negative.
 */
using UnityEngine;

public class PointAt : MonoBehaviour
{
    public float rotationSpeed = 90f;
    public Transform myTarget;
    public float whichWay;
    public float diagnostics;

    void FixedUpdate()
    {
        whichWay = Vector3.Cross(transform.forward, myTarget.position - transform.position).y;

        if (whichWay < 0)
        {
            transform.Rotate(0, -rotationSpeed * Time.fixedDeltaTime, 0);
        }

        // Zero counts as right, so exactly one turn runs every step.
        if (!(whichWay < 0))
        {
            transform.Rotate(0, rotationSpeed * Time.fixedDeltaTime, 0);
        }

        diagnostics = whichWay * Mathf.Rad2Deg;

    }
}
