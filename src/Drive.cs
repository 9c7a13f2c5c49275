/*
 * Moves the object it is attached to at movementSpeed units per second once the public hit flag is
 * set. Most tags move forward along the object's own axis, "MovingUpHelicopter" moves upward, and
 * objects with any other tag never move. Something outside this class must set hit, since nothing
 * here does.
 */
using UnityEngine;

public class Drive : MonoBehaviour {
    public float movementSpeed;
    public bool hit;
    onTriger obj;
    int sceneNumber;

    void Update () {

        Debug.Log("Hit is : " + hit);
        if (this.gameObject.tag == "HelicopterTag")
        {
            if (hit == true)
            {
                // Scaling by Time.deltaTime makes the speed frame-rate independent: with
                // movementSpeed 10 and a 0.02-second frame, the object moves 0.2 units.
                transform.Translate(Vector3.forward * movementSpeed * Time.deltaTime);
            }
        }
        if (this.gameObject.tag == "Respawn")
        {
            if (hit == true)
            {
                transform.Translate(Vector3.forward * movementSpeed * Time.deltaTime);
            }
        }
        if (this.gameObject.tag == "MovingUpHelicopter")
        {
            if (hit == true)
            {
                transform.Translate(Vector3.up * movementSpeed * Time.deltaTime);
            }
        }
        if (this.gameObject.tag == "OpponentCar")
        {
            if (hit == true)
            {
                transform.Translate(Vector3.forward * movementSpeed * Time.deltaTime);
            }
        }
        if (this.gameObject.tag == "PinkyCar")
        {
            if (hit == true)
            {
                transform.Translate(Vector3.forward * movementSpeed * Time.deltaTime);
            }
        }
        if (this.gameObject.tag == "HelicopterTag1")
        {
            Debug.Log("Helicopter Tag 1 : " + hit);
            if (hit == true)
            {
                transform.Translate(Vector3.forward * movementSpeed * Time.deltaTime);
            }
        }


	}

	// Use this for initialization
	void Start () {
		
	}


}
