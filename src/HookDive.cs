using UnityEngine;

/// <summary>
/// The hook on its dive; saved characters hang from its body.
/// </summary>
public class HookDive : MonoBehaviour
{
    public Rigidbody2D GetRigidBody()
    {
        return GetComponent<Rigidbody2D>();
    }
}
