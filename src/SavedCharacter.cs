/*
 * Hangs a character from a hook on a hinge, then throws it free when it is saved. AttachToHook
 * must come before Saved, because Saved reads the character's client ID that AttachToHook stores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Core.Utils;

public class SavedCharacter : MonoBehaviour
{
    private const float CHAR_SPAWN_Y_OFFSET = 10f;
    Vector2 SAVED_FORCE = new Vector2(-200f, 700f);

    private HingeJoint2D m_hinge;
    private Rigidbody2D m_body;
    private Character m_character;

    void Awake()
    {
        m_body = GetComponent<Rigidbody2D>();
        m_hinge = GetComponent<HingeJoint2D>();
        // The body stays kinematic and unhinged until it is attached, so it does not fall before
        // then.
        m_hinge.enabled = false;
        m_body.isKinematic = true;
    }

    public void AttachToHook(HookDive hook, Character character)
    {
        transform.SetParent(hook.transform, worldPositionStays:true);
        // Lowers the character 10 local units below the hook's origin.
        transform.localPosition = transform.localPosition - new Vector3(0, CHAR_SPAWN_Y_OFFSET, 0);
        m_hinge.enabled = true;
        m_body.isKinematic = false;
        m_hinge.connectedBody = hook.GetRigidBody();
        m_character = character;
    }

    public void Saved()
    {
        SaveDataManager.SetBool("unlocked_char_", m_character.m_clientID, true);
        m_hinge.enabled = false;
        m_body.AddTorque(75f);
        // A fixed push up and to the left, plus spin, throws the released body clear.
        m_body.AddForce(SAVED_FORCE);
        GameEvents.SendFinishedCountingFishEvent(0);
        StartCoroutine(DelayToDestroy());
    }

    IEnumerator DelayToDestroy()
    {
        // The object is destroyed five seconds after release.
        yield return new WaitForSeconds(5);
        Destroy(gameObject);
    }
}
