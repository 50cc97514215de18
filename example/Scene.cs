// The host's part: the objects that the game's scene would hold, built in code with blank
// placeholder art. The tests build on the same scene.
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
	public const int GroundLayer = 8;
	public GameObject CameraObj, Ship, Bom;
	public XeviousScript Xevious;
	public PlayerScript Player;
	public EnemyScript Enemy;
	public MapScript Map;
	public SoundScript Sound;
	public LevelSelect Levels;
	public MainCam Cam;
	public Text ScoreText, HighScoreText, ZankiText;

	public static GameObject Make(string name, GameObject parent = null, Vector3 position = default)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		go.transform.localPosition = position;
		return go;
	}

	static GameObject Hidden(string name, GameObject parent = null)
	{
		GameObject go = Make(name, parent);
		go.SetActive(false);
		return go;
	}

	static T With<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();
	static AudioClip Clip(string name) => new AudioClip { name = name };
	static GameObject[] Many(int n, string name) { var a = new GameObject[n]; for (int i = 0; i < n; i++) a[i] = Hidden(name + i); return a; }

	// Seconds of frames at the given rate.
	public static void Run(float seconds, float fps = 60)
	{
		for (int i = 0; i < (int)(seconds * fps + 0.5f); i++) Host.RunFrame(1 / fps);
	}

	// The main camera with its scripts, the UI, the ground, the map, the ship and the bullet pools;
	// stage i's enemy sets are GroundEnemySet[i - 1] and AirEnemySet[i - 1]. Nine stages, so that
	// play past stage 8 saves the stage above 8 that unlocks the next level.
	public static Scene Build(int stages = 9)
	{
		var s = new Scene();
		s.CameraObj = Make("Main Camera", null, new Vector3(0, 20, 8));
		s.CameraObj.tag = "MainCamera";
		s.CameraObj.transform.eulerAngles = new Vector3(90, 0, 0);
		Camera camera = s.CameraObj.AddComponent<Camera>();
		// LevelSelect comes first so that CurrentLevel is set before the map reads it.
		s.Levels = s.CameraObj.AddComponent<LevelSelect>();
		s.Xevious = s.CameraObj.AddComponent<XeviousScript>();
		s.Player = s.CameraObj.AddComponent<PlayerScript>();
		s.Enemy = s.CameraObj.AddComponent<EnemyScript>();
		s.Map = s.CameraObj.AddComponent<MapScript>();
		s.Sound = s.CameraObj.AddComponent<SoundScript>();
		s.CameraObj.AddComponent<AudioSource>();
		s.Cam = s.CameraObj.AddComponent<MainCam>();

		GameObject ground = Make("Ground", null, new Vector3(0, -2.5f, 2000));
		ground.layer = GroundLayer;
		ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 5000);

		s.Ship = Make("Player", s.CameraObj);
		s.Ship.transform.position = new Vector3(0, 0, 3);
		s.Player.Player = s.Ship;
		s.Cam.Player = s.Ship;
		s.Player.BulletObj = new BulletMove[6];
		for (int i = 0; i < s.Player.BulletObj.Length; i++) {
			BulletMove b = Make("PlayerBullet").AddComponent<BulletMove>();
			b.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 1);
			b.GetComponent<BoxCollider>().enabled = false;
			b.BulletB = Hidden("BulletB", b.gameObject);
			s.Player.BulletObj[i] = b;
		}
		s.Bom = Hidden("PlayerBom");
		s.Bom.AddComponent<BoxCollider>().size = new Vector3(1.5f, 3, 1.5f);
		s.Player.BomObj = s.Bom;

		s.Enemy.EnemyBulletObj = Many(20, "EnemyBullet");
		foreach (GameObject b in s.Enemy.EnemyBulletObj) b.AddComponent<Renderer>();
		s.Enemy.BulletMat = new[] { new Material(), new Material() };

		Text text(string name) => With<Text>(name);
		s.Map.StageText = text("StageText");
		s.Map.LevelText = text("LevelText");
		s.Map.SindoText = text("SindoText");
		s.Xevious.ScoreText = s.ScoreText = text("ScoreText");
		s.Xevious.HighScoreText = s.HighScoreText = text("HighScoreText");
		s.Xevious.ZankiText = s.ZankiText = text("ZankiText");
		s.Xevious.StageButton = new GameObject[stages];
		for (int i = 0; i < stages; i++) s.Xevious.StageButton[i] = Make("Stage" + (i + 1) + "Button");

		s.Levels.ImageObj = new GameObject[3];
		for (int i = 0; i < 3; i++) (s.Levels.ImageObj[i] = Make("LevelImage" + i)).AddComponent<Image>();
		s.Levels.SankakuObj = Many(3, "LevelMark");
		s.Levels.ButtonObj = Many(3, "LevelButton");
		s.Levels.AreaLevelImage = Many(2, "AreaLevelImage");
		s.Levels.SankakuColor = new[] { new Color(1, 1, 0), new Color(0.5f, 0.5f, 0.5f) };

		MapScript map = s.Map;
		map.MoriMat = new Material();
		GameObject mapRoot = Make("MapRoot");
		GameObject piece = Make("MapPiece", mapRoot);
		piece.AddComponent<Renderer>().material = map.MoriMat;
		map.MapObj = new GameObject[] { piece, null };
		map.MoriAndorPrefab = Make("MoriAndorPiece");
		With<Renderer>("MoriAndor", map.MoriAndorPrefab);
		map.MoriAndorRoot = Make("MoriAndorRoot");
		map.MoriAndorMat = new[] { new Material(), new Material() };
		map.StageOffset = new float[stages];
		map.isAndoreGenesis = new bool[stages + 1];
		map.isStageSyokika = new bool[stages];
		map.isGroundSyokika = new bool[stages];
		map.GroundEnemySet = Many(stages, "GroundEnemySet");
		map.AirEnemySet = Many(stages, "AirEnemySet");
		map.AndorGenesisObj = new GameObject[stages];
		map.CameraObj = new[] { camera };

		SoundScript sound = s.Sound;
		foreach (var f in typeof(SoundScript).GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(sound, Clip(f.Name));
		sound.BGMSource = With<AudioSource>("BGM", s.CameraObj);
		sound.BossSource = With<AudioSource>("Boss", s.CameraObj);
		sound.LaserSource = With<AudioSource>("Laser", s.CameraObj);
		return s;
	}

	public GameObject Set(GameObject[] sets, int stage) => sets[stage - 1];

	// A plain air enemy: its collider and the "AirEnemy" tag on the object, the mesh as a child.
	public AirEnemyScript AddAirEnemy(GameObject set, string name, Vector3 position, int score = 100)
	{
		GameObject go = Make(name, set, position);
		go.tag = "AirEnemy";
		go.AddComponent<SphereCollider>();
		AirEnemyScript e = go.AddComponent<AirEnemyScript>();
		e.AirEnemyMesh = Make(name + "Mesh", go);
		e.AirEnemyParticle = With<ParticleSystem>(name + "Effect", go);
		e.Score = score;
		return e;
	}

	// A ground enemy on the ground, shooting from ShotPos when it is on screen.
	public GroundEnemy AddGroundEnemy(GameObject set, string name, Vector3 position, int score = 300)
	{
		GameObject go = Make(name, set, position);
		go.AddComponent<SphereCollider>();
		GroundEnemy e = go.AddComponent<GroundEnemy>();
		e.MeshObj = Make(name + "Mesh", go);
		e.EffObj = With<ParticleSystem>(name + "Effect", go);
		e.ShotPos = Make("ShotPos", go);
		e.CraterObj = Hidden(name + "Crater", go);
		e.mask = 1 << GroundLayer;
		e.ScorePoint = score;
		return e;
	}

	public GroundShot AddGroundShot(GameObject set, string name, Vector3 position)
	{
		GroundShot g = With<GroundShot>(name, set);
		g.transform.localPosition = position;
		g.mask = 1 << GroundLayer;
		return g;
	}

	// A Bacura: BacuraScript and AirEnemyScript on the object, its hit mesh a child named "Bacura".
	public BacuraScript AddBacura(GameObject set, Vector3 position)
	{
		GameObject go = Make("BacuraSet", set, position);
		GameObject mesh = Make("Bacura", go);
		mesh.tag = "AirEnemy";
		mesh.AddComponent<SphereCollider>();
		AirEnemyScript e = go.AddComponent<AirEnemyScript>();
		e.AirEnemyMesh = mesh;
		e.AirEnemyParticle = With<ParticleSystem>("BacuraEffect", go);
		BacuraScript b = go.AddComponent<BacuraScript>();
		b.PowObj = new GameObject[0];
		return b;
	}
}
