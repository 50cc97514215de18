/*
 * Rolls once per EnemyScript.GroundEnemyBulletSpeed interval, using the same Level chance as the
 * ground enemies. On success it casts a camera ray through its own screen position onto mask, and
 * EnemyScript starts a bullet at the hit point; a miss fires nothing.
 */
using UnityEngine;

public class GroundShot : MonoBehaviour {
	public LayerMask mask;
	EnemyScript LinkEnemyScript;
	XeviousScript LinkXeviousScript;
	float Timer;
	
	public bool isShot = true;
	public int levelOffset;
	
	// Use this for initialization
	void Start () {
		LinkEnemyScript = Camera.main.GetComponent<EnemyScript>();
		LinkXeviousScript = Camera.main.GetComponent<XeviousScript>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isShot)
		{
		Timer += Time.deltaTime;
		
		if(Timer > LinkEnemyScript.GroundEnemyBulletSpeed)
		{
			Timer = 0;
			
			int Level = LinkXeviousScript.Level;
			
			if(levelOffset != 0)
			{
				Level = levelOffset;
			}
			
			// Random.Range(1, Level) is integer and excludes Level, so the roll fires only on 1.
			// Level 3 therefore fires half the time.
			if(Level != 0 && Random.Range(1,Level) < 2)
			{
				SetShot();
			}
		}
		}
	}
	
	void SetShot()
	{
		Ray ray;
		RaycastHit hit;
		Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
		ray = Camera.main.ScreenPointToRay( pos );
		if(Physics.Raycast(ray, out hit,100f,mask))
		{
			LinkEnemyScript.SetStartEnemyBullet(hit.point);
		}
	}
}
