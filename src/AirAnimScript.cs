/*
 * Plays the Animator only while MeshObj is shown, and hides the mesh once it has been visible for
 * more than 10 seconds in total; with no Animator on the object, every method does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

//=========================================================================================
public class AirAnimScript : MonoBehaviour {
	//-----------------------------------------------
	public GameObject MeshObj;
	private Animator anim;
	private float ActiveTimer;
	public string AnimName = "AirEnemy";
	//-----------------------------------------------
	void Awake () {
		if(GetComponent<Animator>()){
			anim = GetComponent<Animator>();
		}
	}
	//-----------------------------------------------
	void Start () {
		if(GetComponent<Animator>()){
			anim.speed = 0;
		}
	}
	//-----------------------------------------------
	void Update () {
		if(GetComponent<Animator>()){
			if(MeshObj.activeSelf){
				ActiveTimer += Time.deltaTime;
				anim.speed = 1;
			}else{
				anim.speed = 0;
			}
			// The timer only grows while the mesh is visible and is cleared only by SetReset, so 6
			// s visible, then hidden, then 5 s visible again also hides it.
			if(ActiveTimer > 10){
				MeshObj.SetActive(false);
			}
		}
	}
	//-----------------------------------------------
	public void SetReset () {
		if(GetComponent<Animator>()){
			ActiveTimer = 0;
			if(anim != null){
				anim.speed = 0;
				anim.Play(AnimName, -1, 0f);
			}
		}
	}
}
