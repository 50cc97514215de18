// A fortress as a scene would hold it: Root/AndorGenesisObj/AndorGenesisSet with its centre and
// four outer cores (each with a ShotPos turret) and MoveObj beside the set.
using UnityEngine;

public class Fortress
{
	public GameObject Root;
	public AndorGenesis Andor;
	public GameObject[] Outer;

	/// <summary>
	/// Builds the fortress under Root at the given point and leaves Root inactive; the tests hand
	/// Root to the map through AndorGenesisObj and find the body active after Play.
	/// </summary>
	public Fortress(Vector3 at)
	{
		Root = Scene.Make("Fortress");
		GameObject obj = Scene.Make("AndorGenesisObj", Root, at);
		GameObject set = Scene.Make("AndorGenesisSet", obj);
		Andor = set.AddComponent<AndorGenesis>();
		Andor.MoveObj = Scene.Make("Move", obj);
		Andor.anim = obj.AddComponent<Animator>();
		Andor.anim.length = 20;
		Andor.BodyObj = Scene.Make("Body", set);
		Andor.ColorChangeMat = new Material();
		Andor.ChangeColorA = new Color(1, 0, 0);
		Andor.ChangeColorB = new Color(0, 0, 1);
		Andor.CrystalEffObj = Effect();
		// One particle system serves all five core effect fields.
		Andor.CEffObj = Andor.LBEffObj = Andor.LFEffObj = Andor.RBEffObj = Andor.RFEffObj = Effect();
		Andor.isBreakEff = true;
		Andor.BreakEffObj = new[] { Effect() };
		Andor.CoreC = Core("CCore", set, 0, 0);
		// The outer cores sit at x and z of ±2 around the centre, all at y -2 in the set, so Bomb
		// can aim at each one's position.
		Outer = new[] {
			Andor.CoreLB = Core("LBCore", set, -2, -2), Andor.CoreLF = Core("LFCore", set, -2, 2),
			Andor.CoreRB = Core("RBCore", set, 2, -2), Andor.CoreRF = Core("RFCore", set, 2, 2) };
		Root.SetActive(false);
	}

	ParticleSystem Effect() => Scene.Make("Effect", Root).AddComponent<ParticleSystem>();

	static GameObject Core(string name, GameObject set, float x, float z)
	{
		GameObject core = Scene.Make(name, set, new Vector3(x, -2, z));
		core.AddComponent<SphereCollider>();
		core.AddComponent<ColHitScript>();
		// The turret's mask holds only the ground layer's bit.
		Scene.Make("ShotPos", core).AddComponent<GroundShot>().mask = 1 << Scene.GroundLayer;
		return core;
	}
}
