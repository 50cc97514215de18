/*
 * Plays the game's sound effects and music from one component: one-shot effects go through the
 * component's own audio source, while music, the boss loop and the laser loop each use a dedicated
 * looping AudioSource. Every volume is a fixed per-sound base plus a shared offset. Frequently
 * triggered effects are throttled: a flag blocks repeats and a coroutine reopens it 0.1 seconds
 * later, so a burst of calls plays once. PlayStartSound arms a timer that Update uses to start the
 * looping music seven seconds later.
 */
using UnityEngine;
using System.Collections;

public class SoundScript : MonoBehaviour {
	/// <summary>
	/// Looping music source, started by PlayBGMSoundSound and stopped only by StopBGM; StopSound
	/// does not touch it.
	/// </summary>
	public AudioSource BGMSource;// BGM
	public AudioClip StartSound;
	public AudioClip BreakPlayerSound;
	public AudioClip PlayerBulletSound;
	public AudioClip CreditSound;
	public AudioClip ExtendSound;
	public AudioClip AirEnemyBreakSound;
	public AudioClip BacuraSound;
	public AudioClip BomSound;
	public AudioClip GroundEnemyBreakSound;
	public AudioClip SpecialFlagSound;
	public AudioClip SheoniteSound;
	public AudioClip ZakatoOutSound;
	public AudioClip ZakatoSound;
	public AudioClip AndorGenesisBreakSound;
	public AudioClip ItemSound;
	public AudioClip BulletBreakSound;
	public AudioClip GampBreakSound;

	public AudioSource BossSource;// BOSS
	public AudioSource LaserSource;// LaserSound
	
	/// <summary>
	/// Seconds counted by Update since PlayStartSound while isBGMTimer is set; cleared when the
	/// music starts.
	/// </summary>
	public float BGMTimer = 0f;
	public bool isBGMTimer = false;

	/// <summary>
	/// Private and assigned nowhere in this class, so it stays 0 and each sound plays at its listed
	/// base volume.
	/// </summary>
	private float VolumeOffset = 0f;

	/// <summary>
	/// One gate per throttled effect: true means it may play; its Play method clears the gate and
	/// its coroutine sets it back after 0.1 s.
	/// </summary>
	private bool isAirEnemyBreakSound = true;
	private bool isGroundEnemyBreakSound = true;
	private bool isBacuraSound = true;
	private bool isBreakPlayerSound = true;
	private bool isPlayerBulletSound = true;
	private bool isZakatoOutSound = true;
	private bool isZakatoSound = true;
	private bool isBreakNpcSound = true;
	private bool isBulletBreakSound = true;


	/// <summary>
	/// Base volumes on AudioSource's 0 to 1 scale; each Play method adds VolumeOffset to its own
	/// value.
	/// </summary>
	private float StartVolume = 0.1f;
	private float BGMVolume = 0.03f;
	private float BreakPlayerVolume =0.3f;
	private float PlayerBulletVolume =0.03f;
	private float CreditVolume = 0.3f;
	private float ExtendVolume = 0.3f;
	private float AirEnemyBreakVolume = 0.2f;
	private float BacuraVolume = 0.1f;
	private float BomVolume = 0.2f;
	private float GroundEnemyBreakVolume = 0.1f;
	private float SpecialFlagVolume = 0.3f;
	private float SheoniteVolume = 0.5f;
	private float ZakatoOutVolume = 0.2f;
	private float ZakatoVolume = 0.5f;
	private float AndorGenesisBreakVolume = 0.3f;
	private float ItemVolume = 0.8f;
	private float BossVolume = 0.3f;
	private float BulletBreakVolume = 0.5f;
	private float GampBreakVolume = 0.3f;
	private float LaserVolume = 0.2f;


	void Start () {
	
	}
	
	void Update () {

		// Example: PlayStartSound at time 0 sets the flag; the first frame whose summed deltaTime
		// passes 7 seconds starts the music, then flag and counter are cleared so it fires once.
		if(this.isBGMTimer == true){
			this.BGMTimer += Time.deltaTime;
			if(this.BGMTimer > 7f){
				this.PlayBGMSoundSound ();
				this.isBGMTimer = false;
				this.BGMTimer = 0f;
			}
		}
	}
	public void PlayBGMSoundSound(){
		// Volume and loop are set on every call, so any new offset applies the next time the music
		// starts.
		this.BGMSource.volume = this.BGMVolume + this.VolumeOffset;
		this.BGMSource.loop = true;
		this.BGMSource.Play ();
	}
	public void PlayStartSound(){
		// PlayOneShot lets overlapping effects mix on the same source instead of cutting each
		// other off.
		this.audio.PlayOneShot (this.StartSound,this.StartVolume + this.VolumeOffset );
		// Arming here delays the music by 7 s so it follows the start sound; calling again
		// restarts the count.
		this.isBGMTimer = true;
		this.BGMTimer = 0f;
	}
	public void StopSound(){
		// Stops the component's own source, cutting one-shot effects in progress; the music, boss
		// and laser sources keep playing.
		this.audio.Stop ();
	}
	public void StopBGM(){
		this.BGMSource.Stop ();
	}
	public void PlayBreakPlayerSound(){
		// While the gate is closed, calls are dropped, not queued, so many hits within 0.1 s yield
		// one sound.
		if(this.isBreakPlayerSound == true){
			this.audio.PlayOneShot (this.BreakPlayerSound,this.BreakPlayerVolume + this.VolumeOffset );
			this.isBreakPlayerSound = false;
			StartCoroutine(CoPlayBreakPlayerSound());
		}
	}
	IEnumerator CoPlayBreakPlayerSound()
	{
		yield return new WaitForSeconds(0.1f);
		this.isBreakPlayerSound = true;
	}
	public void PlayBreakNpcSound(){
		if(this.isBreakNpcSound == true){
			// Reuses the player break clip more quietly, 0.3 - 0.2 = 0.1 plus offset, with its own
			// gate so NPC and player breaks throttle separately.
			this.audio.PlayOneShot (this.BreakPlayerSound,this.BreakPlayerVolume - 0.2f + this.VolumeOffset );
			this.isBreakNpcSound = false;
			StartCoroutine(CoPlayBreakNpcSound());
		}
	}
	IEnumerator CoPlayBreakNpcSound()
	{
		yield return new WaitForSeconds(0.1f);
		this.isBreakNpcSound = true;
	}

	public void PlayPlayerBulletSound(){
		if(this.isPlayerBulletSound == true){
			this.audio.PlayOneShot (this.PlayerBulletSound,this.PlayerBulletVolume + this.VolumeOffset);
			this.isPlayerBulletSound = false;
			StartCoroutine(CoPlayerBulletSound());
		}
	}
	IEnumerator CoPlayerBulletSound()
	{
		yield return new WaitForSeconds(0.1f);
		this.isPlayerBulletSound = true;
	}


	/// <summary>
	/// Unthrottled: every call plays, so repeated calls overlap.
	/// </summary>
	public void PlayCreditSound(){
		this.audio.PlayOneShot (this.CreditSound,this.CreditVolume + this.VolumeOffset);
	}
	public void PlayExtendSound(){
		this.audio.PlayOneShot (this.ExtendSound,this.ExtendVolume + this.VolumeOffset);
	}
	public void PlayAirEnemyBreakSound(){
		if(this.isAirEnemyBreakSound == true){
			this.audio.PlayOneShot (this.AirEnemyBreakSound,this.AirEnemyBreakVolume + this.VolumeOffset);
			this.isAirEnemyBreakSound = false;
			StartCoroutine(CoPlayAirEnemyBreakSound());
		}
	}
	IEnumerator CoPlayAirEnemyBreakSound(){
		yield return new WaitForSeconds(0.1f);
		this.isAirEnemyBreakSound = true;
	}
	public void PlayBacuraSound () {
		if(this.isBacuraSound == true){
			this.audio.PlayOneShot (this.BacuraSound,this.BacuraVolume + this.VolumeOffset);
			this.isBacuraSound = false;
			StartCoroutine(CoPlayBacuraSound());
		}
	}
	IEnumerator CoPlayBacuraSound () {
		yield return new WaitForSeconds(0.1f);
		this.isBacuraSound = true;
	}
	public void PlayBomSound () {
		this.audio.PlayOneShot (this.BomSound,this.BomVolume + this.VolumeOffset);
	}
	public void PlayGroundEnemyBreakSound () {
		if(this.isGroundEnemyBreakSound == true){
			this.audio.PlayOneShot (this.GroundEnemyBreakSound,this.GroundEnemyBreakVolume + this.VolumeOffset);
			this.isGroundEnemyBreakSound = false;
			StartCoroutine(CoGroundEnemyBreakSound());
		}
	}
	IEnumerator CoGroundEnemyBreakSound () {
		yield return new WaitForSeconds(0.1f);
		this.isGroundEnemyBreakSound = true;
	}
	public void PlaySpecialFlagSound(){
		this.audio.PlayOneShot(this.SpecialFlagSound,this.SpecialFlagVolume + this.VolumeOffset);
	}
	public void PlaySheoniteSound(){
		this.audio.PlayOneShot(this.SheoniteSound,this.SheoniteVolume + this.VolumeOffset);
	}
	public void PlayZakatoOutSound(){
		if(this.isZakatoOutSound == true){
			this.audio.PlayOneShot(this.ZakatoOutSound,this.ZakatoOutVolume + this.VolumeOffset);
			this.isZakatoOutSound = false;
			StartCoroutine(CoZakatoOutSound());
		}
	}
	IEnumerator CoZakatoOutSound () {
		yield return new WaitForSeconds(0.1f);
		this.isZakatoOutSound = true;
	}
	public void PlayZakatoSound(){
		if(this.isZakatoSound == true){
			this.audio.PlayOneShot(this.ZakatoSound,this.ZakatoVolume + this.VolumeOffset);
			this.isZakatoSound = false;
			StartCoroutine(CoZakatoSound());
		}
	}
	IEnumerator CoZakatoSound () {
		yield return new WaitForSeconds(0.1f);
		this.isZakatoSound = true;
	}
	public void PlayBulletBreakSound(){
		if(this.isBulletBreakSound == true){
			this.audio.PlayOneShot (this.BulletBreakSound,this.BulletBreakVolume + this.VolumeOffset);
			this.isBulletBreakSound = false;
			StartCoroutine(CoBulletBreakSound());
		}
	}
	IEnumerator CoBulletBreakSound () {
		yield return new WaitForSeconds(0.1f);
		this.isBulletBreakSound = true;
	}
	public void PlayItemSound(){
		this.audio.PlayOneShot (this.ItemSound,this.ItemVolume + this.VolumeOffset);
	}
	public void PlayGampBreakSound(){
		this.audio.PlayOneShot (this.GampBreakSound,this.GampBreakVolume + this.VolumeOffset);
	}
	public void PlayAndorGenesisBreakSound(){
		this.audio.PlayOneShot (this.AndorGenesisBreakSound,this.AndorGenesisBreakVolume + this.VolumeOffset);
	}
	public void PlayBossSound(){
		// Looping keeps the boss track going until StopBossSound; calling Play again restarts it
		// from the beginning.
		this.BossSource.volume = this.BossVolume + this.VolumeOffset;
		this.BossSource.loop = true;
		this.BossSource.Play ();
	}
	public void StopBossSound(){
		this.BossSource.Stop ();
	}
	public void PlayLaserSound(){
		// Repeated calls restart the looping clip, so it is started once and ended with
		// StopLaserSound.
		this.LaserSource.volume = this.LaserVolume + this.VolumeOffset;
		this.LaserSource.loop = true;
		this.LaserSource.Play ();
	}
	public void StopLaserSound(){
		this.LaserSource.Stop ();
	}
}
