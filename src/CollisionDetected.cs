/*
 * Trigger callback with an empty body, so entering this collider's trigger has no effect.
 */
using UnityEngine;

public class CollisionDetected : MonoBehaviour {

    void OnTriggerEnter (Collider col)
    {
        
    }
}
