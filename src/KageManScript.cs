/*
 * Drives a background figure's Animator only while MeshObj is visible. For AniName "Takaashi",
 * every frame copies the active state of the F, M, B, R and L objects into the MoveF, Idle, MoveB,
 * MoveR and MoveL bools, and takes the playback speed from SpeedObj's local y. On the first
 * visible frame, isMove latches and the named state starts once. When the mesh hides, the latch
 * clears, so the next showing starts it again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

//=========================================================================================
public class KageManScript : MonoBehaviour {
	//-----------------------------------------------
	public string AniName = "Run";
	public GameObject MeshObj;
	public Animator anim;
	//-----------------------------------------------
	bool isMove;
	public GameObject FObj;
	public GameObject MObj;
	public GameObject BObj;
	public GameObject LObj;
	public GameObject RObj;
	public GameObject SpeedObj;
	//-----------------------------------------------
	public bool isMotMove;
	public GameObject TueObj;
	public bool isTueNashi;
	//-----------------------------------------------
	void Start () {
		// The figure stays frozen until the first Update that finds MeshObj active gives it a
		// speed.
		anim.speed = 0;
	}
	//-----------------------------------------------
	void Update () {
		if(MeshObj.activeSelf){
			if(AniName == "Takaashi"){
				if(FObj.activeSelf){
					anim.SetBool("MoveF", true);
				}else{
					anim.SetBool("MoveF", false);
				}
				
				if(MObj.activeSelf){
					anim.SetBool("Idle", true);
				}else{
					anim.SetBool("Idle", false);
				}
				if(BObj.activeSelf){
					anim.SetBool("MoveB", true);
				}else{
					anim.SetBool("MoveB", false);
				}
				
				if(RObj.activeSelf){
					anim.SetBool("MoveR", true);
				}else{
					anim.SetBool("MoveR", false);
				}
				
				if(LObj.activeSelf){
					anim.SetBool("MoveL", true);
				}else{
					anim.SetBool("MoveL", false);
				}
				// This runs every frame, so for this state SpeedObj's local y is the playback
				// rate; for example, y 0.5 plays at half speed.
				anim.speed = SpeedObj.transform.localPosition.y;
			}
			
			if(!isMove){
				if(AniName == "Takaashi"){
					// The clip starts at a random point in its first half; for example, f 0.3
					// begins 30% of the way in.
					float f = UnityEngine.Random.Range(0f, 0.5f);
					anim.Play(AniName, -1, f);
					float s = UnityEngine.Random.Range(0.9f, 1f);
					s = 1f;
					anim.speed = s;
					isMove = true;
				}else{
					// With isMotMove set, the current animation is left alone, and only TueObj is
					// shown, unless isTueNashi is set.
					if(isMotMove){
						isMove = true;
						if(!isTueNashi){
							TueObj.SetActive(true);
						}
					}else{
						float f = UnityEngine.Random.Range(0f, 0.5f);
						anim.Play(AniName, -1, f);
						float s = UnityEngine.Random.Range(0.9f, 1f);
						s = 1f;
						anim.speed = s;
						isMove = true;
					}
				}
			}
		}else{
			isMove = false; 
			if(isMotMove){
				TueObj.SetActive(false);
			}
		}
	}
}
