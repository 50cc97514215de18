// One short test for each thing the game does, through its own scripts as the example joins them.
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class PlayTests : Game
{
	/// <summary>
	/// Play(3) starts at stage 3 with one start sound; the music is still off at that point, and 7
	/// s later it is playing and looping.
	/// </summary>
	[Fact]
	public void StartsAGameAtTheTappedStage()
	{
		Play(3);
		Assert.Equal("STAGE 3", s.Map.StageText.text);
		Assert.Equal(1, Shots(s.Sound.StartSound));
		Assert.False(s.Sound.BGMSource.isPlaying);
		Scene.Run(7);
		Assert.True(s.Sound.BGMSource.isPlaying && s.Sound.BGMSource.loop);
		// A second tap during play changes nothing: the stage stays 3 and the start sound does not
		// play again.
		s.Map.SetCurrentStage(1);
		Scene.Run(0.1f);
		Assert.Equal(3, s.Map.CurrentStage);
		Assert.Equal(1, Shots(s.Sound.StartSound));
	}

	[Fact]
	public void ChoosesADifficulty()
	{
		// Clears the scene the constructor built, so the saves set next are read by the scene
		// built after them.
		Host.Clear();
		PlayerPrefs.SetInt("CurrentStage0", 8);
		PlayerPrefs.SetInt("CurrentStage1", 3);
		PlayerPrefs.SetInt("HighScore1", 5000);
		Scene first = Scene.Build();
		Scene.Run(0.1f);
		Assert.All(first.Levels.ButtonObj, b => Assert.False(b.activeSelf));
		first.Map.SetCurrentStage(8);
		Scene.Run(0.1f);
		// At 102.4 units a second, one second carries the map a whole stage, from 8 to 9.
		first.Player.PlayerSpeed = 102.4f;
		Scene.Run(1);
		Assert.Equal("STAGE 9", first.Map.StageText.text);
		Host.Clear(keepSaves: true);
		Scene s = Scene.Build();
		Scene.Run(0.1f);
		// Reaching stage 9 on level 0 makes the level buttons show; the third stays hidden while
		// level 1 is saved at stage 3.
		Assert.Equal(new[] { true, true, false }, s.Levels.ButtonObj.Select(b => b.activeSelf));
		s.Levels.PushButton(1);
		Assert.True(s.Levels.SankakuObj[1].activeSelf && !s.Levels.SankakuObj[0].activeSelf);
		Assert.Equal(s.Levels.SankakuColor[0], s.Levels.ImageObj[1].GetComponent<UnityEngine.UI.Image>().color);
		// Level 1's own saves come back: the high score of 5000 and stage buttons up to its saved
		// stage 3.
		Assert.Equal(5000, s.Xevious.HighScore);
		Assert.Equal(new[] { true, true, true, false }, s.Xevious.StageButton.Take(4).Select(b => b.activeSelf));
		s.Map.SetCurrentStage(2);
		Scene.Run(0.1f);
		// Starting a stage hides every level and stage button and puts level 1's settings in
		// place.
		Assert.All(s.Levels.ButtonObj.Concat(s.Xevious.StageButton), b => Assert.False(b.activeSelf));
		Assert.Equal(1, s.Xevious.CurrentLevel);
		Assert.Equal(0.4f, s.Enemy.GroundEnemyBulletSpeed);
		Assert.True(s.Levels.AreaLevelImage[0].activeSelf);
		Assert.Equal("6", s.Map.LevelText.text);
	}

	[Fact]
	public void ShowsAndKeepsTheScoreAndTheStageReached()
	{
		// The 700-point enemy goes in AirEnemySet[1], the set that is turned on when stage 2
		// begins.
		s.AddAirEnemy(s.Map.AirEnemySet[1], "Enemy", new Vector3(0, 0, 9), 700);
		Play(2);
		s.Player.SetShot();
		Scene.Run(0.5f);
		Assert.Equal(new[] { "700", "700", "3" }, new[] { s.ScoreText.text, s.HighScoreText.text, s.ZankiText.text });
		// After a rebuild that keeps the saves, the high score and level 0's stage reached come
		// back, and stage buttons show up to stage 2 only.
		Host.Clear(keepSaves: true);
		Scene next = Scene.Build();
		Scene.Run(0.1f);
		Assert.Equal(700, next.Xevious.HighScore);
		Assert.Equal(2, next.Xevious.CurrentStageSaveData[0]);
		Assert.True(next.Xevious.StageButton[1].activeSelf && !next.Xevious.StageButton[2].activeSelf);
	}

	[Fact]
	public void ScrollsTheMapThroughTheStages()
	{
		// Before a stage is chosen the forest texture already scrolls, by 0.08 in the first
		// second.
		s.AddAirEnemy(Air, "Enemy", new Vector3(0, 0, 60));
		Scene.Run(1);
		Assert.Equal(0.08f, s.Map.MoriMat.mainTextureOffset.y, 3);
		s.Map.SetCurrentStage(1);
		Scene.Run(1);
		Assert.Equal(new[] { "STAGE 1", "2%", "10" }, new[] { s.Map.StageText.text, s.Map.SindoText.text, s.Map.LevelText.text });
		Assert.True(Air.activeSelf && Ground.activeSelf && s.Map.MapObj[0].activeSelf);
		// One second at 102.4 units moves a whole stage: the second map piece sits at z 102.4 and
		// stage 2's air set is on.
		s.Player.PlayerSpeed = 102.4f;
		Scene.Run(1);
		s.Player.PlayerSpeed = 0;
		Assert.Equal("STAGE 2", s.Map.StageText.text);
		Assert.Equal(102.4f, s.Map.MapObj[1].transform.position.z, 3);
		Assert.True(s.Map.AirEnemySet[1].activeSelf);
		// With the scroll stopped, stage 1's air set goes off within ten more seconds and its
		// ground set within fifteen.
		Scene.Run(10);
		Assert.False(Air.activeSelf);
		Assert.True(Ground.activeSelf);
		Scene.Run(5);
		Assert.False(Ground.activeSelf);
	}

	[Fact]
	public void CameraFollowsTheScroll()
	{
		// The camera moves 3 units a second with the map, stays put once isMapMove is cleared, and
		// SetCamOriginalPos returns it to z 8.
		Play();
		float z = s.CameraObj.transform.position.z;
		Scene.Run(1);
		Assert.Equal(z + 3, s.CameraObj.transform.position.z, 2);
		s.Player.isMapMove = false;
		Scene.Run(1);
		Assert.Equal(z + 3, s.CameraObj.transform.position.z, 2);
		s.Cam.SetCamOriginalPos();
		Assert.Equal(8, s.CameraObj.transform.position.z);
	}

	[Fact]
	public void ShootsAirEnemies()
	{
		AirEnemyScript e = s.AddAirEnemy(Air, "Enemy", new Vector3(0, 0, 9));
		Play();
		Assert.True(e.AirEnemyMesh.activeSelf);
		// The shot uses the first pooled bullet, which stops and hides its second part after the
		// hit.
		BulletMove bullet = s.Player.BulletObj[0];
		s.Player.SetShot();
		Scene.Run(0.5f);
		Assert.False(e.AirEnemyMesh.activeSelf || e.GetComponent<SphereCollider>().enabled);
		Assert.True(e.AirEnemyParticle.isPlaying);
		Assert.Equal(100, s.Xevious.Score);
		Assert.Equal(1, Shots(s.Sound.AirEnemyBreakSound));
		Assert.False(bullet.isMove || bullet.BulletB.activeSelf);
		// The next shot reuses that same bullet; with nothing to hit, it stops within a second and
		// its collider is off.
		s.Player.SetShot();
		Scene.Run(0.1f);
		Assert.True(bullet.isMove);
		Scene.Run(1);
		Assert.False(bullet.isMove || bullet.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void BombsGroundTargets()
	{
		GroundEnemy e = s.AddGroundEnemy(Ground, "Enemy", new Vector3(0, -2, 9));
		// isShotbullet is off so the target fires nothing; one bomb on it leaves the crater and
		// effect and scores 300.
		e.isShotbullet = false;
		Play();
		Assert.True(e.MeshObj.activeSelf);
		Bomb(e.transform.position);
		Assert.False(e.MeshObj.activeSelf);
		Assert.True(e.CraterObj.activeSelf && e.EffObj.isPlaying);
		Assert.Equal(0.01f, s.Enemy.CraterOffSetY);
		Assert.Equal(300, s.Xevious.Score);
		Assert.Equal(1, Shots(s.Sound.GroundEnemyBreakSound));
	}

	[Fact]
	public void AirEnemiesAppearAndMove()
	{
		// The drifter at z 22 is hidden when play starts and shows, moving forward, within 2.5 s;
		// the diver at z 12 shows at once.
		AirEnemyScript drifter = s.AddAirEnemy(Air, "Drifter", new Vector3(2, 0, 22));
		drifter.isFrontMove = true;
		AirEnemyScript diver = s.AddAirEnemy(Air, "Diver", new Vector3(-3, 0, 12));
		diver.isMoveToPlayer = true;
		diver.MoveSpeed = 4;
		Play();
		Assert.False(drifter.AirEnemyMesh.activeSelf);
		Assert.True(diver.AirEnemyMesh.activeSelf);
		Vector3 from = diver.transform.position;
		Scene.Run(1);
		// MoveSpeed 4 covers 4 units in one second, with x rising.
		Assert.Equal(4, Vector3.Distance(from, diver.transform.position), 2);
		Assert.True(diver.transform.position.x > from.x);
		Scene.Run(1.5f);
		Assert.True(drifter.AirEnemyMesh.activeSelf);
		Assert.True(drifter.transform.position.z < 22);
		// ResetEnemy puts it back at its local z of 22 and hides the mesh.
		drifter.ResetEnemy();
		Assert.Equal(22, drifter.transform.localPosition.z);
		Assert.False(drifter.AirEnemyMesh.activeSelf);
	}

	[Fact]
	public void GroundEnemiesAppearAndShoot()
	{
		// The enemy at z 12 shows at once and the one at z 40 does not; the turret is held quiet
		// until later.
		GroundEnemy e = s.AddGroundEnemy(Ground, "Enemy", new Vector3(0, -2, 12));
		e.levelOffset = 2;
		e.isBossMask = true;
		GroundEnemy far = s.AddGroundEnemy(Ground, "Far", new Vector3(0, -2, 40));
		GroundShot turret = s.AddGroundShot(Ground, "Turret", new Vector3(3, -2, 14));
		turret.levelOffset = 2;
		turret.isShot = false;
		s.Player.PlayerSpeed = 0;
		Play();
		Assert.True(e.MeshObj.activeSelf);
		Assert.False(far.MeshObj.activeSelf);
		Scene.Run(0.6f);
		Assert.True(Bullets > 0);
		Assert.True(s.Enemy.EnemyBulletObj.First(b => b.activeSelf).transform.position.y < -1);
		// Within eighteen more seconds the enemy's mesh goes off, and four seconds after that
		// every bullet has been taken back.
		Scene.Run(18);
		Assert.False(e.MeshObj.activeSelf);
		Scene.Run(4);
		Assert.Equal(0, Bullets);
		// Once allowed to shoot, the turret's bullet starts near its own x of 3, low on the
		// ground.
		turret.isShot = true;
		Scene.Run(0.6f);
		Vector3 shot = s.Enemy.EnemyBulletObj.First(b => b.activeSelf).transform.position;
		Assert.True(shot.x > 2 && shot.y < -1.5f);
	}

	[Fact]
	public void EnemyBulletsFlyAndAreTakenBack()
	{
		Play();
		Vector3 from = s.Ship.transform.position + new Vector3(0, 0, 8);
		// The last argument sets the bullet's scale, 0.8 here.
		s.Enemy.ShotEnemyBullet(from, s.Ship.transform.position, 1, 0, false, 0.8f);
		GameObject b = s.Enemy.EnemyBulletObj[0];
		Assert.True(b.activeSelf);
		Assert.Equal(0.8f, b.transform.localScale.x);
		Scene.Run(1);
		// After one second it has moved BulletSpeed units towards the ship; three seconds later it
		// has been taken back.
		Assert.Equal(from.z - s.Enemy.BulletSpeed, b.transform.position.z, 2);
		Scene.Run(3);
		Assert.False(b.activeSelf);
		// SetStartEnemyBullet reuses the same pooled bullet and aims it at the ship from 3 units
		// to the right, so x falls below 3.
		s.Enemy.SetStartEnemyBullet(from + new Vector3(3, 0, 0));
		Scene.Run(0.5f);
		Assert.True(b.transform.position.x < 3);
	}

	[Fact]
	public void FortressAppearsBreaksAndLeaves()
	{
		// A fortress 11 units ahead is handed to the map, with isAndoreGenesis[1] set and the ship
		// held still.
		Fortress f = new Fortress(new Vector3(0, 0, 11));
		s.Map.AndorGenesisObj[0] = f.Root;
		s.Map.isAndoreGenesis[1] = true;
		s.Player.PlayerSpeed = 0;
		Play();
		Assert.True(f.Andor.BodyObj.activeSelf && f.Andor.CoreC.activeSelf);
		Assert.True(f.Andor.anim.GetCurrentAnimatorStateInfo(0).IsName("Move00"));
		Assert.True(s.Sound.BossSource.isPlaying);
		Assert.Equal(1, s.Xevious.AndorSound);
		Color before = f.Andor.ColorChangeMat.color;
		Scene.Run(0.3f);
		Assert.NotEqual(before, f.Andor.ColorChangeMat.color);
		// Bombing all four outer cores takes the centre too: 4 × 1000 for the cores plus 4000 for
		// the centre gives 8000, which matches FortressRules (3000 after three cores, 7000 once
		// the centre is bombed).
		foreach (GameObject core in f.Outer) Bomb(core.transform.position);
		Assert.False(f.Andor.CoreC.activeSelf);
		Assert.Equal(8000, s.Xevious.Score);
		Assert.False(s.Sound.BossSource.isPlaying);
		Assert.False(f.Outer[0].transform.FindChild("ShotPos").GetComponent<GroundShot>().isShot);
		// Within half a second the crystal effect plays and the map's flag clears; three seconds
		// later the body is hidden and the break effect plays.
		Scene.Run(0.5f);
		Assert.True(f.Andor.CrystalEffObj.isPlaying);
		Assert.False(s.Map.isAndoreGenesis[1]);
		Scene.Run(3);
		Assert.False(f.Andor.BodyObj.activeSelf);
		Assert.True(f.Andor.BreakEffObj[0].isPlaying);
	}

	[Fact]
	public void PlaysSounds()
	{
		// The Bacura sound plays once for two calls in one frame and plays again 0.15 s later; the
		// bomb sound plays for both calls, the last one at volume 0.2.
		Scene.Run(0.1f);
		s.Sound.PlayBacuraSound();
		s.Sound.PlayBacuraSound();
		Assert.Equal(1, Shots(s.Sound.BacuraSound));
		Scene.Run(0.15f);
		s.Sound.PlayBacuraSound();
		s.Sound.PlayBomSound();
		s.Sound.PlayBomSound();
		Assert.Equal(2, Shots(s.Sound.BacuraSound));
		Assert.Equal(2, Shots(s.Sound.BomSound));
		Assert.Equal(0.2f, s.CameraObj.GetComponent<AudioSource>().oneShots.Last().volume);
		s.Sound.PlayLaserSound();
		Assert.True(s.Sound.LaserSource.isPlaying && s.Sound.LaserSource.loop);
		s.Sound.StopLaserSound();
		Assert.False(s.Sound.LaserSource.isPlaying);
	}

	[Fact]
	public void ShowsAds()
	{
		// Ads are not ready before the first frame and are initialised and ready after it.
		UnityAdsScript ads = Add<UnityAdsScript>("Ads", null, Vector3.zero);
		Assert.False(ads.AdvertisementisReady());
		Scene.Run(0.1f);
		Assert.True(ads.AdvertisementisInitialized() && ads.AdvertisementisReady());
		// With the default result the ad finishes at once, with neither playing nor failed set; a
		// Skipped result sets isFailed.
		ads.ShowUnityAds();
		Assert.True(ads.isFinished);
		Assert.False(ads.isAdsPlay || ads.isFailed);
		Advertisement.result = ShowResult.Skipped;
		ads.ShowUnityAds();
		Assert.True(ads.isFailed);
	}

	[Fact]
	public void AnimatesMaterialsAndTextures()
	{
		MaterialChange change = Add<MaterialChange>("Blink", null, Vector3.zero);
		change.gameObject.AddComponent<Renderer>();
		change.materials = new[] { new Material(), new Material() };
		TextureUVSet uv = Add<TextureUVSet>("Water", null, Vector3.zero);
		uv.UVSetMat = new Material();
		uv.SetTiling = new Vector2(2, 2);
		uv.SetOffset = new[] { new Vector2(0, 0.5f), new Vector2(0, 0.25f) };
		uv.Speed = 3;
		var seen = new System.Collections.Generic.List<(Material, float)>();
		// Over seven frames of 1/60 s the material changes every two frames and the texture offset
		// every three, cycling through SetOffset, with the tiling of 2 applied.
		for (int i = 0; i < 7; i++) {
			Host.RunFrame(1 / 60f);
			seen.Add((change.gameObject.renderer.material, uv.UVSetMat.mainTextureOffset.y));
		}
		Material[] m = change.materials;
		Assert.Equal(new[] { m[0], m[0], m[1], m[1], m[0], m[0], m[1] }, seen.Select(x => x.Item1));
		Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 0.25f, 0.25f, 0.25f, 0.5f }, seen.Select(x => x.Item2));
		Assert.Equal(2, uv.UVSetMat.mainTextureScale.x);
	}

	[Fact]
	public void AnimatorHelpersFollowTheMesh()
	{
		AirAnimScript air = Add<AirAnimScript>("Flyer", null, Vector3.zero);
		Animator anim = air.gameObject.AddComponent<Animator>();
		air.MeshObj = Scene.Make("FlyerMesh", air.gameObject);
		air.MeshObj.SetActive(false);
		// The animator's speed follows the mesh: 0 while it is hidden, 1 once it shows; the mesh
		// hides again about ten seconds after showing, and SetReset returns the animator to the
		// AirEnemy state.
		Scene.Run(1);
		Assert.Equal(0, anim.speed);
		air.MeshObj.SetActive(true);
		Scene.Run(1);
		Assert.Equal(1, anim.speed);
		Scene.Run(9.1f);
		Assert.False(air.MeshObj.activeSelf);
		air.SetReset();
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("AirEnemy"));

		KageManScript man = Add<KageManScript>("Man", null, Vector3.zero);
		man.anim = man.gameObject.AddComponent<Animator>();
		man.AniName = "Takaashi";
		man.MeshObj = Scene.Make("ManMesh", man.gameObject);
		// Sets FObj, MObj, BObj, LObj, RObj and SpeedObj by reflection, each to a new child.
		foreach (string n in new[] { "F", "M", "B", "L", "R", "Speed" }) typeof(KageManScript).GetField(n == "Speed" ? "SpeedObj" : n + "Obj").SetValue(man, Scene.Make(n, man.gameObject));
		man.MObj.SetActive(false);
		man.SpeedObj.transform.localPosition = new Vector3(0, 0.5f, 0);
		// With FObj active and MObj hidden, the animator gets MoveF and not Idle, SpeedObj's local
		// y of 0.5 becomes its speed, and it plays the AniName state.
		Scene.Run(0.1f);
		Assert.True(man.anim.GetBool("MoveF") && !man.anim.GetBool("Idle"));
		Assert.Equal(0.5f, man.anim.speed);
		Assert.True(man.anim.GetCurrentAnimatorStateInfo(0).IsName("Takaashi"));
	}
}
