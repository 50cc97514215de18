// The start: the scene is built in code, stage 1 is tapped, and some seconds of play run at 60 fps,
// firing and bombing now and then; once a second it prints what the game shows.
using System;
using System.Linq;
using UnityEngine;

Host.Clear();
Scene s = Scene.Build();
GameObject ground = s.Set(s.Map.GroundEnemySet, 1), air = s.Set(s.Map.AirEnemySet, 1);
s.AddAirEnemy(air, "AirEnemy", new Vector3(0, 0, 22)).isFrontMove = true;
s.AddGroundEnemy(ground, "GroundEnemy", new Vector3(0, -2, 20));
s.AddGroundShot(ground, "GroundShot", new Vector3(3, -2, 30));
s.AddBacura(air, new Vector3(-2, 0, 26));
Scene.Run(0.1f);

s.Map.SetCurrentStage(1);
for (int second = 1; second <= 12; second++) {
	for (int f = 0; f < 60; f++) {
		if (f % 10 == 0) s.Player.SetShot();
		if (f == 30) s.Player.SetBom();
		Host.RunFrame(1 / 60f);
	}
	int inFlight = s.Enemy.EnemyBulletObj.Count(b => b.activeSelf);
	Console.WriteLine($"{second,2}s  {s.Map.StageText.text}  Sindo {s.Map.SindoText.text}  Level {s.Map.LevelText.text}  Score {s.ScoreText.text}  enemy bullets {inFlight}");
}
