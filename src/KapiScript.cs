/*
 * Moves an object toward the player's horizontal position until its z is less than PlayerDist
 * ahead of MapPos, then turns it back, spinning and firing bullets while it turns. Once it has
 * been on screen and leaves again, the mesh and collider are hidden. Update does nothing while
 * ObjMesh is inactive, so hiding the mesh in SetInOut ends all movement until something
 * reactivates it. SetReset clears the state and picks a new turn distance for the next run.
 */
using UnityEngine;

public class KapiScript : MonoBehaviour
{
    private GameObject LinkPlayer;
    private EnemyScript LinkEnemyScript;
	private MapScript LinkMapScript;
	public GameObject ObjMesh;
    private bool isFrameIn;
    private bool isFrameOut;
    private bool isOut;
	private bool isMove;
    private bool isShot;
	private float Timer;
	private Vector3 PlayerVec = Vector3.zero;
	private Vector3 OutVec = Vector3.zero;
	private float PlayerDist = 4;
	void Start ()
    {
        LinkPlayer = Camera.main.GetComponent<PlayerScript>().Player;
        LinkEnemyScript = Camera.main.GetComponent<EnemyScript>();
		LinkMapScript = Camera.main.GetComponent<MapScript> ();
    }
	
	void Update ()
    {
        if (!ObjMesh.activeSelf) return;
		if (!isMove) {
			isMove = true;
			// The heading is fixed once, on the first active frame, from where the player is at
			// that moment; y is zeroed so travel stays horizontal.
			PlayerVec = LinkPlayer.transform.position - transform.position;
			PlayerVec.y = 0;
			PlayerVec = PlayerVec.normalized;
			OutVec = PlayerVec;
		} else {
        	SetInOut();

			//プレイヤー外し
			float PlayerMapDist = gameObject.transform.position.z - LinkMapScript.MapPos;
			// isOut latches: once set it is only cleared by SetReset.
			if (PlayerMapDist < PlayerDist) isOut = true;
			
			if (isOut) {
				Vector3 Rot = ObjMesh.transform.localEulerAngles;
				// Spinning only runs while the angle is in [180, 360). After passing 360 it wraps
				// to 0, which fails this check, so the mesh spins once and then stays at 0.
				if (Rot.y < 360 && Rot.y >= 180) {
					Rot.y += Time.deltaTime * 60 * 4;
					if (Rot.y > 360) Rot.y = 0;
					ObjMesh.transform.localEulerAngles = Rot;

					if(Rot.y > 180) {
						if (isShot) {
							Timer += Time.deltaTime;
							if (Timer > 0.3f) {
								Timer = 0;
								isShot = false;
							}
						} else {
							// Integer Random.Range excludes 3, so shotNum is 0, 1 or 2 and a
							// bullet fires two times in three, followed by a 0.3 second pause.
							int shotNum = Random.Range(0,3);
							if (shotNum <= 1) 
								Camera.main.GetComponent<EnemyScript>().SetStartEnemyBullet(transform.position);
							isShot = true;
						}
					}
				}
				Vector3 Pos = transform.position;
				// OutVec starts equal to PlayerVec and loses four of it per second, so it reaches
				// zero after 0.25 s and then points away from the player. The 0.1 step is applied
				// per frame.
				OutVec -= PlayerVec * Time.deltaTime * 4;
				Pos += OutVec * 0.1f;
				transform.position = Pos;
			} else {
				Vector3 Pos = transform.position;
				Pos += PlayerVec * Time.deltaTime * 8;
				transform.position = Pos;
			}
		}
    }

    private void SetInOut()
    {
        if (!LinkEnemyScript.isOutOfScreen(transform.position, 0.0f) && !isFrameIn && !isFrameOut) {
            isFrameIn = true;
        }

        if (LinkEnemyScript.isOutOfScreen(transform.position, 0.1f) && isFrameIn && !isFrameOut) {
            isFrameOut = true;
            ObjMesh.SetActive(false);
            GetComponent<SphereCollider>().enabled = false;
        }

    }

    public void SetReset()
    {
        isOut = false;
        isFrameIn = false;
        isFrameOut = false;
		isMove = false;
        isShot = false;
		Timer = 0.0f;
		// Float Random.Range gives a turn distance from -1 to 8, both ends included.
		PlayerDist = Random.Range (-1f,8f);
    }

}
