/*
 * Spins the object around the world y axis at RotSpeed degrees per second.
 */
using UnityEngine;

public class MegaBacuraScript : MonoBehaviour
{
    public float RotSpeed = 50;
	void Start ()
    {
	
	}
	
	void Update ()
    {
        Vector3 Rot = transform.eulerAngles;
        Rot.y += Time.deltaTime * RotSpeed;
        transform.eulerAngles = Rot;
    }
}
