using UnityEngine;

//台座のアニメーションを止める用のスクリプト
public class DaibaScript : MonoBehaviour {
	public void StopAnimSpeed () {
		GetComponent<Animator>().speed = 0;
	}
}
