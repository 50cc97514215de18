/*
 * Moves the camera forward along z during play, and can put it back where it started.
 */
using UnityEngine;

public class MainCam : MonoBehaviour
{
    private PlayerScript LinkPlayer;
    public GameObject Player;
    private Vector3 OldPos;
    private Vector3 Offs;
	private Vector3 CamOrignalPos;
	void Start ()
    {
        LinkPlayer = Camera.main.GetComponent<PlayerScript>();
        Offs = Player.transform.position - transform.position;
        OldPos = transform.position;
		CamOrignalPos = transform.position;
	}
	
	void LateUpdate ()
    {
        if (LinkPlayer.isGamestart && LinkPlayer.isMapMove)
        {
            SetMove();
        }
    }

    private void SetMove()
    {
        float speed = LinkPlayer.PlayerSpeed;
        Vector3 camPos = transform.position;
        // Uses the same PlayerSpeed * deltaTime step that MapScript adds to MapPos, so the camera
        // and MapPos advance together.
        camPos.z += Time.deltaTime * speed;
        transform.position = camPos;

    }
    private void SetMoveX()
    {
        Vector3 camPos = transform.position;
        float lerp = 1;
        camPos.x = Mathf.Lerp(OldPos.x, Player.transform.position.x - Offs.x, Time.deltaTime * lerp);
        transform.position = camPos;
        OldPos = transform.position;
    }
	public void SetCamOriginalPos()
	{
		// Restores the position recorded in Start, before any forward movement.
		transform.position = CamOrignalPos;
	}
}
