/*
 * Quaternion blending helpers: Lerp mixes the components by weight, and Slerp weights each end by
 * the sine of its share of the angle between them. Both can flip p to take the shorter arc.
 */
using UnityEngine;

public static class QuaternionExtension
{
    public static Quaternion Lerp(Quaternion p, Quaternion q, float t, bool shortWay)
    {
        if (shortWay) {
            float dot = Quaternion.Dot(p, q);
            // Negating p keeps the same rotation but turns the dot positive, so the call recurses
            // only once.
            if (dot < 0.0f) return Lerp(ScalarMultiply(p, -1.0f), q, t, true);
        }

        Quaternion l = Quaternion.identity;

        // At t = 0.25, each component is 0.75 of p's plus 0.25 of q's.
        l.x = p.x * (1.0f - t) + q.x * (t);
        l.y = p.y * (1.0f - t) + q.y * (t);
        l.z = p.z * (1.0f - t) + q.z * (t);
        l.w = p.w * (1.0f - t) + q.w * (t);

        return l;
    }
    public static Quaternion Slerp(Quaternion p, Quaternion q, float t, bool shortWay)
    {
        float dot = Quaternion.Dot(p, q);
        if (shortWay && dot < 0.0f) return Slerp(ScalarMultiply(p, -1.0f), q, t, true);
        // Equal rotations leave no angle to divide by, so they blend linearly.
        if (dot >= 1.0f) return Lerp(p, q, t, false);

        float theta = Mathf.Acos(dot);

        // With a dot of 0, theta is pi/2; at t = 0.5 both weights are sin(pi/4), about 0.707, and
        // dividing by sin(theta) = 1 leaves them unchanged.
        Quaternion s1 = ScalarMultiply(p, Mathf.Sin((1.0f - t)*theta));
        Quaternion s2 = ScalarMultiply(q, Mathf.Sin(t*theta));

        // When p and q are opposite, sin(theta) is all but zero.
        float s3 = 1/Mathf.Sin(theta);

        return ScalarMultiply(Add(s1, s2), s3);
    }
    public static Quaternion ScalarMultiply(Quaternion input, float scalar)
    {
        return new Quaternion(input.x*scalar, input.y*scalar, input.z*scalar, input.w*scalar);
    }

    public static Quaternion Add(Quaternion p, Quaternion q)
    {
        return new Quaternion(p.x+q.x, p.y+q.y, p.z+q.z, p.w+q.w);
    }
}
