/*
 * Breaks child ground enemies on demand. When isBreak is set, the next Update either triggers the
 * four KoObj slots together or, with isRensa, starts a coroutine that breaks the RensaObj entries
 * one after another. Clearing isBreak makes each request fire once.
 */
using System.Collections;
using UnityEngine;

//ボザロジラムを制御する用のスクリプト
public class BozaLogramScript : MonoBehaviour
{
    public GameObject OyaObj;	//子モデルにしているボージロガム本体にアクセス用
	public GameObject KoObjA;	//A機にアクセス用
	public GameObject KoObjB;	//B機にアクセス用
	public GameObject KoObjC;	//C機にアクセス用
	public GameObject KoObjD;	//D機にアクセス用
	public bool isBreak;		//ボザロガムが砕けたフラグ(子機に伝えたら戻す)
    public bool isRensa;        //RensaObjを順番に連鎖して破壊する用のフラグ
	public GameObject[] RensaObj;
	
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
        if (isBreak)
        {
            if (isRensa)
            {
                StartCoroutine(CoSetRensa());
            }
            else
            {
                if (KoObjA != null)
                {
                    KoObjA.GetComponent<GroundEnemy>().SetBreakTrigger();
                }

                if (KoObjB != null)
                {
                    KoObjB.GetComponent<GroundEnemy>().SetBreakTrigger();
                }

                if (KoObjC != null)
                {
                    KoObjC.GetComponent<GroundEnemy>().SetBreakTrigger();
                }

                if (KoObjD != null)
                {
                    KoObjD.GetComponent<GroundEnemy>().SetBreakTrigger();
                }
            }
            // This is cleared in the same frame, so the chain coroutine starts only once per
            // request.
            isBreak = false;
        }
	}

    private IEnumerator CoSetRensa()
    {
        for (int i = 0; i < RensaObj.Length; i++)
        {
            // The wait comes before each break, so n entries finish after about n*0.1 seconds.
            yield return new WaitForSeconds(0.1f);
            RensaObj[i].GetComponent<GroundEnemy>().SetBreakTrigger();
        }
    }
}
