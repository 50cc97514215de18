/*
 * While MeshObj is active, spins it about z at 800 degrees per second and moves backward at 10·t²,
 * where t is the time it has been active. Hiding the mesh resets t and the speed.
 */
using UnityEngine;

public class JaraBlackScript : MonoBehaviour {
	public GameObject MeshObj;
	
	float MoveSpeed;
	
	float TimeX;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!MeshObj.activeSelf)
		{
			MoveSpeed = 0;
			TimeX = 0;
			return;
		}
		
		TimeX += Time.deltaTime;
		
		Vector3 Rot = MeshObj.transform.localEulerAngles;
		
		Rot.z += Time.deltaTime * 800f;
		
		MeshObj.transform.localEulerAngles = Rot;
		
		MoveSpeed = TimeX * TimeX * 10f;
		
		Vector3 Pos = transform.position;
		
		Pos += - transform.forward * Time.deltaTime * MoveSpeed;
		
		transform.position = Pos;
	}
}
