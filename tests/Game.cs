// Each test builds the example's scene in code and drives it with the stand-in's frame loop; the
// engine is one static scene, so tests run one at a time.
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game
{
	protected readonly Scene s;
	protected Game() { Host.Clear(); s = Scene.Build(); }
	protected GameObject Air => s.Map.AirEnemySet[0];
	protected GameObject Ground => s.Map.GroundEnemySet[0];
	protected int Bullets => s.Enemy.EnemyBulletObj.Count(b => b.activeSelf);
	protected int Shots(AudioClip clip) => s.CameraObj.GetComponent<AudioSource>().oneShots.Count(o => o.clip == clip);

	// Taps the stage button as a player would, with a moment before and after.
	protected void Play(int stage = 1)
	{
		Scene.Run(0.1f);
		s.Map.SetCurrentStage(stage);
		Scene.Run(0.1f);
	}

	// Drops the bomb so that it lands on the given point.
	protected void Bomb(Vector3 at)
	{
		s.Player.BomOffset = at - s.Ship.transform.position;
		s.Player.SetBom();
		Scene.Run(0.2f);
	}

	protected static T Add<T>(string name, GameObject parent, Vector3 position) where T : Component, new()
		=> Scene.Make(name, parent, position).AddComponent<T>();
}
