/*
 * Moves a collider whose object is named PlayerParent to TeleportPos when it enters this trigger.
 */
using UnityEngine;
public class Teleport : MonoBehaviour
{
    public Transform TeleportPos;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerParent")
        {
            other.transform.position = TeleportPos.transform.position;
        }
    }
}
