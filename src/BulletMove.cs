/*
 * Moves a bullet along +z at 30 units per second while isMove is set. It stops the bullet, hides
 * its visuals and turns off its collider when it leaves the screen or hits an AirEnemy. A hit
 * counts only while isOnce is false. Hits on "Bacura" raise the parent BacuraScript's BreakPoint
 * when that obstacle is breakable.
 */
using UnityEngine;

//弾の移動管理用スクリプト
public class BulletMove : MonoBehaviour
{
    //弾を動かす用のフラグ
    public bool isMove;
    //エフェクト用のオブジェクト
    public GameObject EffectObj;
	//赤色の弾
    public GameObject BulletR;
	//青色の弾
    public GameObject BulletB;
	//レーザーのパーティクル
    public ParticleSystem BulletRParticle;
	//弾のパーティクル
	public ParticleSystem BulletBParticle;
	//弾のコライダー
	public BoxCollider boxcol;
    //画面外に出たかの判定に使う
    private float positiveMargin;
	//レーザー弾を判別する奴
	public bool isLaser;
	//このスクリプトにスタートみたいな関数でアクセス出来るようにする為のもの
	private PlayerScript LinkPlayerScript;
	private XeviousScript LinkXeviousScript;
	//敵の弾かどうかのフラグ
	public bool isNpcBullet;
	//弾の速度
    private float Speed = 30f;
	//一度だけ当たるようにする用のフラグ
    public bool isOnce = true;
	//画面外判定の余白
    private float margin = -0.05f;
	
	
	void Start ()
	{
		LinkPlayerScript = Camera.main.GetComponent<PlayerScript>();
		LinkXeviousScript = Camera.main.GetComponent<XeviousScript>();
		boxcol = GetComponent<BoxCollider>();
		
		// With a margin of -0.05 this becomes 0.95 in viewport units.
		positiveMargin = 1.0f + margin;
	}

	void Update ()
	{
        if (isMove)
        {
			Vector3 pos = transform.position;
			pos.z += Time.deltaTime*Speed;
            if (LinkXeviousScript.PlayerNum == 1 && isNpcBullet == false && LinkXeviousScript.PlayerPowUp)
            {
                // For player 1 with PlayerPowUp, player bullets take the player's x every frame,
                // so they travel in line with the ship.
                pos.x = LinkPlayerScript.Player.transform.position.x;
            }
            transform.position = pos;

            if (isOutOfScreenBullet()) {
                SetOutOfScreen ();
            }
        }
    }
	
	void SetOutOfScreen(){
        if(BulletR != null){
			BulletR.gameObject.SetActive(false);
		}

        if (BulletB != null)
        {
			BulletB.gameObject.SetActive(false);
		}
		boxcol.enabled = false;
		isMove = false;
	}

	//弾が敵に当たった時に呼ばれる
    void OnTriggerEnter(Collider other)
    {
        // A laser that passes through an enemy leaves isOnce false, so it can go on to hit other
        // enemies.
        if (isOnce == false)
        {
            if (other.tag == "AirEnemy")
            {
				//レーザーはバキュラ以外の敵を貫通するので弾を止めない
				if(isLaser == false || other.name == "Bacura"){
                isOnce = true;
                isMove = false;

                if (BulletRParticle != null)
                {
                    BulletRParticle.Play();
                }
                if (BulletBParticle != null)
                {
                    BulletBParticle.Play();
                }
                if(BulletR != null){
					BulletR.gameObject.SetActive(false);
				}
                if (BulletB != null)
                {
					BulletB.gameObject.SetActive(false);
				}
			boxcol.enabled = false;
				}
			
			if(other.name == "Bacura"){
				if(other.transform.parent.gameObject.GetComponent<BacuraScript>().isBreak){
					other.transform.parent.gameObject.GetComponent<BacuraScript>().BreakPoint ++;
				}
				LinkXeviousScript.SetPlayBacuraSound();
			}else if(other.name == "MegaBacura"){
				LinkXeviousScript.SetPlayBacuraSound();
			}else{
				other.gameObject.GetComponent<AirEnemyScript>().AirEnemyBreak();
			}
            }
        }
    }

    bool isOutOfScreenBullet()
    {
        Vector3 posResult = Camera.main.WorldToViewportPoint (transform.position);
		posResult.z = transform.position.z;
		
		// Only the right and top edges are tested; the bullet counts as gone once x or y reaches
		// 0.95.
		return(posResult.x >= positiveMargin || posResult.y >= positiveMargin);
    }
}
