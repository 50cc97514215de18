// The rules, branches and error paths that the game rests on, related cases grouped.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapRules : Game
{
	[Fact]
	public void LevelSelectUnlocksEachLevelOnlyAfterTheOneBefore()
	{
		// Level buttons stay hidden while level 0 is saved at 5, and all three show once both
		// levels are saved at 9.
		foreach ((int level0, int level1, int shown) in new[] { (5, 9, 0), (9, 9, 3) }) {
			Host.Clear();
			PlayerPrefs.SetInt("CurrentStage0", level0);
			PlayerPrefs.SetInt("CurrentStage1", level1);
			Scene s = Scene.Build();
			Scene.Run(0.1f);
			Assert.Equal(shown, s.Levels.ButtonObj.Count(b => b.activeSelf));
		}
	}

	[Fact]
	public void LevelStaysAtLeastThreeAndTheLastStageGoesOnFromSeven()
	{
		Scene.Run(0.1f);
		// Level 2's button and then stage 9 set Level to 3.
		s.Levels.PushButton(2);
		s.Map.SetCurrentStage(9);
		Scene.Run(0.1f);
		Assert.Equal(3, s.Xevious.Level);
		// One second at 102.4 units carries the map a stage on, but after stage 9 play goes on at
		// stage 7 as a loop stage, with AirEnemySet[6] on and a loop count of 1 to save.
		s.Player.PlayerSpeed = 102.4f;
		Scene.Run(1);
		Assert.Equal("STAGE 7", s.Map.StageText.text);
		Assert.True(s.Map.isLoopStage && s.Map.AirEnemySet[6].activeSelf);
		Assert.Equal(1, s.Xevious.LoopDataForSave);
	}

	[Fact]
	public void FortressStageLengthensUntilTheFortressBreaks()
	{
		s.Map.isAndoreGenesis[1] = true;
		Play();
		// 2.2 s at 51.2 units a second covers 112.64 units, more than the 102.4 a stage takes, yet
		// the stage is still 1 while the fortress stands.
		s.Player.PlayerSpeed = 51.2f;
		Scene.Run(2.2f);
		Assert.Equal("STAGE 1", s.Map.StageText.text);
		// The active forest piece under MoriAndorRoot shows the first fortress forest material.
		Transform forest = s.Map.MoriAndorRoot.transform.Cast<Transform>().First(t => t.gameObject.activeSelf);
		Assert.Same(s.Map.MoriAndorMat[0], forest.FindChild("MoriAndor").gameObject.renderer.material);
		// Once the fortress is marked broken, the map reaches stage 2 by the next frame.
		s.Map.SetBreakAndor(false);
		Scene.Run(0.1f);
		Assert.Equal("STAGE 2", s.Map.StageText.text);
	}

	[Fact]
	public void SetStartAndSetResetEnemyPutTheMapBack()
	{
		AirEnemyScript e = s.AddAirEnemy(Air, "Enemy", new Vector3(0, 0, 9));
		Play();
		// 1.1 s at 102.4 units takes the map into stage 2 before the reset.
		s.Player.PlayerSpeed = 102.4f;
		Scene.Run(1.1f);
		s.Map.SetResetEnemy();
		Assert.All(s.Map.AirEnemySet.Concat(s.Map.GroundEnemySet), set => Assert.False(set.activeSelf));
		Assert.False(e.AirEnemyMesh.activeSelf);
		// The size is set to 3 first so the check shows SetStart putting it back to 8, along with
		// stage 0, MapPos 0 and the second map piece off.
		s.CameraObj.GetComponent<Camera>().orthographicSize = 3;
		s.Map.SetStart();
		Assert.Equal("STAGE 0", s.Map.StageText.text);
		Assert.Equal(0, s.Map.MapPos);
		Assert.False(s.Map.MapObj[1].activeSelf);
		Assert.Equal(8, s.CameraObj.GetComponent<Camera>().orthographicSize, 0);
	}
}

public class FortressRules : Game
{
	readonly Fortress f;

	public FortressRules()
	{
		// Each test here has a fortress 11 units ahead, handed to the map with isAndoreGenesis[1]
		// set and the ship held still.
		f = new Fortress(new Vector3(0, 0, 11));
		s.Map.AndorGenesisObj[0] = f.Root;
		s.Map.isAndoreGenesis[1] = true;
		s.Player.PlayerSpeed = 0;
	}

	[Fact]
	public void ThreeOuterCoresLeaveTheCentreAndAStandingFortressStopsItsDaiba()
	{
		Animator daiba = f.Root.AddComponent<Animator>();
		f.Root.AddComponent<DaibaScript>();
		// With isDontMove set and a DaibaScript on the root, the fortress stays after it breaks.
		f.Andor.isDontMove = true;
		Play();
		// The three outer cores after the first score 1000 each, 3000 in all, and leave the centre
		// standing; bombing the centre then adds 4000, for 7000.
		foreach (GameObject core in f.Outer.Skip(1)) Bomb(core.transform.position);
		Assert.True(f.Andor.CoreC.activeSelf);
		Assert.Equal(3000, s.Xevious.Score);
		Bomb(f.Andor.CoreC.transform.position);
		Scene.Run(0.5f);
		Assert.Equal(7000, s.Xevious.Score);
		// The broken fortress stops its daiba animator and keeps isAndoreGenesis[1] set, unlike
		// the moving one in PlayTests, which clears it.
		Assert.Equal(0, daiba.speed);
		Assert.True(s.Map.isAndoreGenesis[1]);
	}

	[Fact]
	public void LeavesAtItsAnimationsEndAndANextSetOneComesBack()
	{
		// With a 2 s animation and isNextSet, the fortress has left after 3 s.
		f.Andor.anim.length = 2;
		f.Andor.isNextSet = true;
		Play();
		// Another fortress still on screen keeps the boss sound going.
		s.Xevious.AndorSound++;
		Scene.Run(3);
		Assert.False(f.Andor.BodyObj.activeSelf);
		// AndorSound falls from 2 to 1 when it leaves, and the boss sound still plays.
		Assert.True(s.Sound.BossSource.isPlaying);
		Assert.Equal(1, s.Xevious.AndorSound);
		Assert.False(s.Map.isAndoreGenesis[1]);
		// With MapPos set to 63, the fortress comes back on the next frame, its parent at local z
		// 85 and the flag set again.
		s.Map.MapPos = 63;
		Scene.Run(0.1f);
		Assert.Equal(85, f.Andor.transform.parent.localPosition.z);
		Assert.True(s.Map.isAndoreGenesis[1]);
	}
}

public class GroundRules : Game
{
	GroundEnemy Sol(string name, Vector3 at)
	{
		// A ground enemy that fires nothing, with a sol part one unit below it, a shadow renderer
		// and twenty shadow textures.
		GroundEnemy e = s.AddGroundEnemy(Ground, name, at);
		e.isShotbullet = false;
		e.SolObj = Scene.Make(name + "Sol", e.gameObject, new Vector3(0, -1, 0));
		e.SolKageObj = Scene.Make(name + "Kage", e.gameObject);
		e.SolKageObj.AddComponent<Renderer>().material = new Material();
		e.SolKageTex = Enumerable.Range(0, 20).Select(i => new Texture()).ToArray();
		return e;
	}

	[Fact]
	public void FirstBombRaisesTheSolAndTheNextBreaksIt()
	{
		GroundEnemy e = Sol("Sol", new Vector3(0, -2, 9));
		s.Player.PlayerSpeed = 0;
		Play();
		// The first bomb leaves the mesh in place and raises the sol: within 1.5 s it reaches y 0,
		// the shadow shows the last of its twenty textures, and 2000 is scored.
		Bomb(e.transform.position);
		Assert.True(e.MeshObj.activeSelf);
		Scene.Run(1.5f);
		Assert.Equal(0, e.SolObj.transform.position.y, 1);
		Assert.Same(e.SolKageTex[19], e.SolKageObj.renderer.material.mainTexture);
		Assert.Equal(2000, s.Xevious.Score);
		// The second bomb breaks it for the usual 300, 2000 + 300 = 2300.
		Bomb(e.transform.position);
		Assert.False(e.MeshObj.activeSelf);
		Assert.Equal(2300, s.Xevious.Score);
	}

	[Fact]
	public void SolTypesAnimatorsAndMoversWaitForTheirSindo()
	{
		GroundEnemy sol = Sol("SolType", new Vector3(-3, -2, 9));
		sol.SolTypeEnemy = true;
		sol.SolTime = 1;
		GroundEnemy anim = s.AddGroundEnemy(Ground, "Anim", new Vector3(0, -2, 30));
		anim.gameObject.AddComponent<Animator>();
		anim.isAminAll = true;
		anim.AnimSindo = 1;
		GroundEnemy mover = s.AddGroundEnemy(Ground, "Mover", new Vector3(3, -2, 30));
		mover.isMoveSindo = true;
		mover.MoveSindo = 1.5f;
		Play();
		// Nothing has started at first: the sol sits at -3 (the enemy's -2 less 1), the animator
		// at speed 0 and the mover hidden; half a second later all three have started.
		Assert.Equal(-3, sol.SolObj.transform.position.y);
		Assert.Equal(0, anim.GetComponent<Animator>().speed);
		Assert.False(mover.MeshObj.activeSelf);
		Scene.Run(0.5f);
		Assert.True(sol.SolObj.transform.position.y > -3);
		Assert.Equal(1, anim.GetComponent<Animator>().speed);
		Assert.True(mover.MeshObj.activeSelf);
	}

	[Fact]
	public void BombRevealsASpecialFlagAndGrobdaScoresItsOwnPoints()
	{
		GroundEnemy flag = s.AddGroundEnemy(Ground, "Hidden", new Vector3(0, -2, 9));
		flag.isShotbullet = false;
		// The hidden flag is an air enemy named SpecialFlagMesh, kept off until a bomb lands on
		// the enemy holding it.
		flag.SpecialFlag = s.AddAirEnemy(Ground, "SpecialFlagMesh", Vector3.zero).gameObject;
		GroundEnemy grobda = s.AddGroundEnemy(Ground, "Grobda", new Vector3(0, -2, 13));
		grobda.isShotbullet = false;
		GrobdaScript g = grobda.gameObject.AddComponent<GrobdaScript>();
		g.Score = 1500;
		s.Player.PlayerSpeed = 0;
		Play();
		Assert.False(flag.SpecialFlag.activeSelf);
		Bomb(flag.transform.position);
		// It appears at the holder's x, on the ground at y -2.
		Assert.True(flag.SpecialFlag.activeSelf);
		Assert.Equal(flag.transform.position.x, flag.SpecialFlag.transform.position.x, 3);
		Assert.Equal(-2, flag.SpecialFlag.transform.position.y, 3);
		// A Grobda scores its own 1500 in place of the usual 300, and ResetEnemy clears isBreak.
		Bomb(grobda.transform.position);
		Assert.True(g.isBreak);
		Assert.Equal(1500, s.Xevious.Score);
		grobda.ResetEnemy();
		Assert.False(g.isBreak);
	}

	[Fact]
	public void BozaLogramBreaksItsPartsAtOnceOrOneByOne()
	{
		GroundEnemy boza = s.AddGroundEnemy(Ground, "Boza", new Vector3(-2, -2, 9));
		BozaLogramScript b = boza.gameObject.AddComponent<BozaLogramScript>();
		b.KoObjA = s.AddGroundEnemy(Ground, "A", new Vector3(-4, -2, 12)).gameObject;
		b.KoObjB = s.AddGroundEnemy(Ground, "B", new Vector3(-4, -2, 14)).gameObject;
		GroundEnemy chain = s.AddGroundEnemy(Ground, "Chain", new Vector3(2, -2, 9));
		BozaLogramScript c = chain.gameObject.AddComponent<BozaLogramScript>();
		c.isRensa = true;
		GroundEnemy[] links = Enumerable.Range(0, 3).Select(i => s.AddGroundEnemy(Ground, "Link" + i, new Vector3(4, -2, 11 + 2 * i))).ToArray();
		c.RensaObj = links.Select(l => l.gameObject).ToArray();
		foreach (GroundEnemy e in new[] { boza, chain, b.KoObjA.GetComponent<GroundEnemy>(), b.KoObjB.GetComponent<GroundEnemy>() }.Concat(links)) e.isShotbullet = false;
		s.Player.PlayerSpeed = 0;
		Play();
		// Bombing the Boza breaks its two parts along with it.
		Bomb(boza.transform.position);
		Assert.False(b.KoObjA.GetComponent<GroundEnemy>().MeshObj.activeSelf || b.KoObjB.GetComponent<GroundEnemy>().MeshObj.activeSelf);
		// A chain breaks its first link at once and the other links within 0.3 s.
		Bomb(chain.transform.position);
		Assert.Equal(new[] { false, true, true }, links.Select(l => l.MeshObj.activeSelf));
		Scene.Run(0.3f);
		Assert.All(links, l => Assert.False(l.MeshObj.activeSelf));
	}

	[Fact]
	public void GroundShotsHoldOffNearTheShipAndBurstWithAttackTextures()
	{
		// The enemy at z 4, close to the ship, holds its fire: no bullet within a second.
		GroundEnemy near = s.AddGroundEnemy(Ground, "Near", new Vector3(0, -2, 4));
		near.levelOffset = 2;
		GroundEnemy burst = s.AddGroundEnemy(Ground, "Burst", new Vector3(3, -2, 12));
		burst.isShotbullet = false;
		burst.levelOffset = 2;
		burst.AttackMatObj = Scene.Make("BurstFace", burst.gameObject);
		burst.AttackMatObj.AddComponent<Renderer>().material = new Material();
		burst.AttackTex = Enumerable.Range(0, 4).Select(i => new Texture()).ToArray();
		burst.isDanmaku = true;
		burst.DanmakuBullet = 3;
		burst.DanmakuTime = 0.3f;
		s.Player.PlayerSpeed = 0;
		Play();
		Scene.Run(1);
		Assert.Equal(0, Bullets);
		burst.isShotbullet = true;
		var seen = new HashSet<Texture>();
		// Over 50 frames of 1/60 s the burst shows all four attack textures and fires exactly its
		// three bullets.
		for (int i = 0; i < 50; i++) {
			Host.RunFrame(1 / 60f);
			seen.Add(burst.AttackMatObj.renderer.material.mainTexture);
		}
		Assert.Equal(4, seen.Count);
		Assert.Equal(3, Bullets);
		burst.isShotbullet = false;
		burst.isHomingBullet = true;
		// SetShotRot with homing on fires one more bullet at once, making four.
		burst.SetShotRot(90, s.Ship.transform.position);
		Assert.Equal(4, Bullets);
	}
}

public class AirRules : Game
{
	BacuraScript Breakable(Vector3 at)
	{
		// A breakable Bacura with two power-up children.
		BacuraScript b = s.AddBacura(Air, at);
		b.isBreak = true;
		b.isOriPos = true;
		b.BreakSpeed = 0;
		b.PowObj = new[] { Scene.Make("Pow0", b.gameObject), Scene.Make("Pow1", b.gameObject) };
		return b;
	}

	[Fact]
	public void LaserPassesEnemiesButStopsOnABacuraAndAFlagGivesAZanki()
	{
		AirEnemyScript e = s.AddAirEnemy(Air, "Enemy", new Vector3(0, 0, 7));
		BacuraScript b = Breakable(new Vector3(0, 0, 11));
		AirEnemyScript flag = s.AddAirEnemy(Air, "SpecialFlagMesh", new Vector3(3, 0, 9));
		s.Player.PlayerSpeed = 0;
		Play();
		BulletMove laser = s.Player.BulletObj[0];
		// With isLaser the first bullet passes through and breaks the enemy at z 7, then stops on
		// the Bacura at z 11, which takes one hit and plays its sound once.
		laser.isLaser = true;
		s.Player.SetShot();
		Scene.Run(0.5f);
		Assert.False(e.AirEnemyMesh.activeSelf);
		Assert.Equal(1, b.BreakPoint);
		Assert.False(laser.isMove);
		Assert.Equal(1, Shots(s.Sound.BacuraSound));
		// With the ship moved 3 to the right, the shot meets the flag at x 3, which raises the
		// lives from 3 to 4, hides the flag and plays its sound.
		s.Ship.transform.position += new Vector3(3, 0, 0);
		s.Player.SetShot();
		Scene.Run(0.5f);
		Assert.Equal(4, s.Xevious.Zanki);
		Assert.False(flag.gameObject.activeSelf);
		Assert.Equal(1, Shots(s.Sound.SpecialFlagSound));
	}

	[Fact]
	public void BacurasSpinHideAndABreakableOneBreaksAfterSixteenHits()
	{
		BacuraScript b = Breakable(new Vector3(0, 0, 11));
		BacuraScript spinner = s.AddBacura(Air, new Vector3(3, 0, 11));
		spinner.isOriPos = true;
		GameObject mesh = spinner.transform.FindChild("Bacura").gameObject;
		s.Player.PlayerSpeed = 0;
		Play();
		float x = mesh.transform.eulerAngles.x;
		// Sixteen shots 0.25 s apart break the breakable Bacura, show its power-up and score 1000;
		// the spinner's x angle has changed meanwhile.
		for (int i = 0; i < 16; i++) {
			s.Player.SetShot();
			Scene.Run(0.25f);
		}
		Assert.NotEqual(x, mesh.transform.eulerAngles.x);
		Assert.False(b.transform.FindChild("Bacura").gameObject.activeSelf);
		Assert.True(b.PowObj[0].activeSelf);
		Assert.Equal(1000, s.Xevious.Score);
		// Taking the power-up hides it and adds 500, 1000 + 500 = 1500; 11.5 s later the spinner's
		// mesh is hidden too.
		b.GetPowUp();
		Assert.False(b.PowObj[0].activeSelf);
		Assert.Equal(1500, s.Xevious.Score);
		Scene.Run(11.5f);
		Assert.False(mesh.activeSelf);
	}

	[Fact]
	public void ZakatosChooseTheirMoveAndSindoEnemiesWait()
	{
		AirEnemyScript chaser = s.AddAirEnemy(Air, "Chaser", new Vector3(-3, 0, 12));
		AirEnemyScript runner = s.AddAirEnemy(Air, "Runner", new Vector3(3, 0, 12));
		foreach (AirEnemyScript z in new[] { chaser, runner }) {
			z.isZakatoType = true;
			z.gameObject.AddComponent<ZakatoScript>();
		}
		chaser.GetComponent<ZakatoScript>().isToPlayer = true;
		runner.GetComponent<ZakatoScript>().isFrontMove = true;
		AirEnemyScript late = s.AddAirEnemy(Air, "Late", new Vector3(0, 0, 12));
		late.isAnimSindo = true;
		late.AnimSindo = 2;
		Play();
		// isToPlayer sets the chaser's isMoveToPlayer, isFrontMove moves the runner 6 units down z
		// in one second, and the enemy with AnimSindo 2 shows only after that second.
		Assert.True(chaser.AirEnemyMesh.activeSelf && chaser.isMoveToPlayer);
		Assert.False(late.AirEnemyMesh.activeSelf);
		Vector3 from = runner.transform.position;
		Scene.Run(1);
		Assert.Equal(from.z - 6, runner.transform.position.z, 1);
		Assert.True(chaser.transform.position.x > -3);
		Assert.True(late.AirEnemyMesh.activeSelf);
	}

	[Fact]
	public void FlyersTurnShootAndLeave()
	{
		ToroidScript toroid = Add<ToroidScript>("Toroid", Air, new Vector3(3, 0, 10));
		Scene.Make("ToroidMesh", toroid.gameObject);
		TorkanScript torkan = Add<TorkanScript>("Torkan", Air, new Vector3(-3, 0, 14));
		torkan.ObjMesh = Scene.Make("TorkanMesh", torkan.gameObject);
		torkan.ObjRot = Scene.Make("TorkanRot", torkan.gameObject);
		TerraziScript terrazi = Add<TerraziScript>("Terrazi", Air, new Vector3(0, 0, 12));
		KapiScript kapi = Add<KapiScript>("Kapi", Air, new Vector3(-1, 0, 13));
		terrazi.ObjMesh = Scene.Make("TerraziMesh", terrazi.gameObject);
		kapi.ObjMesh = Scene.Make("KapiMesh", kapi.gameObject);
		foreach (GameObject m in new[] { terrazi.ObjMesh, kapi.ObjMesh }) m.transform.localEulerAngles = new Vector3(0, 180, 0);
		foreach (Component c in new Component[] { toroid, torkan, terrazi, kapi }) c.gameObject.AddComponent<SphereCollider>();
		JaraBlackScript jara = Add<JaraBlackScript>("JaraBlack", Air, new Vector3(0, 0, 20));
		jara.MeshObj = Scene.Make("JaraMesh", jara.gameObject);
		MegaBacuraScript mega = Add<MegaBacuraScript>("MegaBacura", Air, new Vector3(0, 0, 20));
		Play();
		s.Xevious.Level = 1;
		float turn = mega.transform.eulerAngles.y;
		// After one second, Torkan's ObjRot has turned to 180, the Toroid has moved left, the Jara
		// Black has moved forward with its mesh tilted, the Mega Bacura has turned 50 degrees, and
		// at least three enemy bullets fly; four seconds later the four smaller flyers' meshes are
		// hidden.
		Scene.Run(1);
		Assert.Equal(180, torkan.ObjRot.transform.localEulerAngles.y);
		Assert.True(toroid.transform.position.x < 3);
		Assert.True(jara.transform.position.z < 20 && jara.MeshObj.transform.localEulerAngles.z > 0);
		Assert.Equal(turn + 50, mega.transform.eulerAngles.y, 0);
		Assert.True(Bullets >= 3);
		Scene.Run(4);
		Assert.All(new[] { toroid.transform.FindChild("ToroidMesh").gameObject, torkan.ObjMesh, terrazi.ObjMesh, kapi.ObjMesh },
			m => Assert.False(m.activeSelf));
	}
}

public class EnemyBulletRules : Game
{
	[Fact]
	public void HomingBulletsTurnAndTheMarginWidensTheScreen()
	{
		Play();
		Vector3 ship = s.Ship.transform.position;
		// The fourth argument picks BulletMat[1] and true makes the bullet home: fired straight
		// along x + 4, within a second it has turned inward past x + 3.9.
		s.Enemy.ShotEnemyBullet(ship + new Vector3(4, 0, 8), ship + new Vector3(4, 0, 0), 1, 1, true, 1);
		GameObject b = s.Enemy.EnemyBulletObj[0];
		Assert.Same(s.Enemy.BulletMat[1], b.renderer.material);
		Scene.Run(1);
		Assert.True(b.transform.position.x < ship.x + 3.9f);
		Vector3 left = s.CameraObj.transform.position + new Vector3(-4.9f, -20, 0);
		// A point 4.9 units left of the camera is out of screen with no margin, but inside with a
		// margin of 0.1.
		Assert.True(s.Enemy.isOutOfScreen(left, 0));
		Assert.False(s.Enemy.isOutOfScreen(left, 0.1f));
	}
}
