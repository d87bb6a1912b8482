/*
 * Drives this object's CAR toward myTarget each physics step, doing nothing without a target: it
 * steers toward the target's side, then accelerates beyond closeSlow, coasts with no torque down
 * to closeEnough, and brakes fully when nearer.
 */
using UnityEngine;

public class AITarget : MonoBehaviour
{
    public Transform myTarget;
    public float closeSlow = 10f;
    public float closeEnough = 5f;

    public float lastDistance = -1f;
    public float dist = -2f;
    public float whichWay;

    void FixedUpdate()
    {
        if (myTarget)
        {
            SteerTowardsTarget(myTarget);
            dist = Vector3.Distance(myTarget.transform.position, transform.position);

            // With the defaults, a distance of 12 accelerates, 7 coasts and 3 brakes.
            if(dist > closeSlow)
            {
                transform.GetComponent<CAR>().Accelerate(1);
                transform.GetComponent<CAR>().Brake(0);
            }
            else if (dist > closeEnough && dist <= closeSlow)
            {
                transform.GetComponent<CAR>().Accelerate(0);
                transform.GetComponent<CAR>().Brake(0);
            }
            else
            {
                transform.GetComponent<CAR>().Accelerate(0);
                transform.GetComponent<CAR>().Brake(1);
            }


            lastDistance = dist;
        }
    }

    public void SteerTowardsTarget(Transform tar)
    {
        // The y of this cross product is positive when the target lies right of forward; only its
        // sign matters, and zero steers left.
        whichWay = Vector3.Cross(transform.forward, tar.position - transform.position).y;
        if (whichWay > 0)
        {
            transform.GetComponent<CAR>().Steer(1);
        }
        else
        {
            transform.GetComponent<CAR>().Steer(-1);
        }
    }

}
