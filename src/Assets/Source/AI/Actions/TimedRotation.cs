/*
 * Rotates a GameObject about its Z axis by angle degrees, spread evenly over time seconds with one
 * fixed step per Execute call, then trims any overshoot, resets and returns true.
 */
using Assets.Source.AI.Core;
using UnityEngine;

namespace Assets.Source.AI.Actions
{
    public class TimedRotation : IAction
    {
        public float time;
        public float angle;

        float timer;
        float anglePassed;

        public bool Execute(GameObject go)
        {
            timer += Time.fixedDeltaTime;
            // Each call adds angle*dt/time, e.g. angle 90, time 2, dt 0.02 gives 0.9 degrees.
            anglePassed += angle * (Time.fixedDeltaTime / time);

            go.transform.Rotate(new Vector3(0, 0, angle * (Time.fixedDeltaTime / time)));

            if (timer >= time)
            {
                if (Mathf.Abs(anglePassed) > Mathf.Abs(angle))
                {
                    // For angles of at least one degree, k is minus the sign of angle, undoing the
                    // excess.
                    var k = Mathf.Clamp(angle, -1, 1) * -1;
                    go.transform.Rotate(new Vector3(0, 0, (Mathf.Abs(anglePassed) - Mathf.Abs(angle)) * k));
                }
                anglePassed = 0;
                timer = 0;
                return true;
            }

            return false;
        }
    }
}
