using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>Each scene in code, minimal: the objects and components the scripts find or are wired with.</summary>
	public static partial class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene("Menu", Menu);
			Engine.RegisterScene("Traffic", Traffic);
			Engine.RegisterScene("Garage", Garage);
			Engine.RegisterScene("Wreck", Wreck);
			Engine.RegisterScene("Wolves", Wolves);
			Engine.RegisterScene("Canadair", Canadair);
			Engine.RegisterScene("Boat", Boat);
			Engine.RegisterScene("Storm", Storm);
			Engine.RegisterScene("TerrainComposer", TerrainComposer);
			Engine.RegisterScene("FreeFlight", FreeFlight);
			Engine.RegisterScene("FreeFlight1", FreeFlight);
			Engine.RegisterScene("FreeFlight2", FreeFlight);
		}

		public static GameObject Make(string name, Transform parent = null, params Type[] components)
		{
			GameObject o = new GameObject(name);
			if (parent != null) o.transform.parent = parent;
			foreach (Type t in components) o.AddComponent(t);
			return o;
		}

		/// <summary>Fills a script's unset public UI fields with child objects named after the fields.</summary>
		public static T Fill<T>(T script) where T : Component
		{
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(script) == null || f.GetValue(script).Equals(null)))
			{
				if (f.FieldType == typeof(GameObject)) f.SetValue(script, Make(f.Name, script.transform));
				else if (f.FieldType == typeof(Sprite) || f.FieldType == typeof(AudioClip)) f.SetValue(script, Asset(f.FieldType, f.Name));
				else if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly == typeof(GameObject).Assembly)
					f.SetValue(script, Make(f.Name, script.transform, f.FieldType).GetComponent(f.FieldType));
			}
			return script;
		}

		private static UnityEngine.Object Asset(Type type, string name)
		{
			UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}

		/// <summary>The main menu: its panels, the option toggles wired to their handlers, the menu model "Player", the click sound and the consent panel.</summary>
		private static void Menu()
		{
			GameObject menu = Make("Menu", null, typeof(AudioSource), typeof(menuawake), typeof(Menu46));
			Menu46 script = menu.GetComponent<Menu46>();
			script.IASi6 = Make("IASi6", menu.transform, typeof(GUITexture));
			Fill(script);
			script.selectlevelPanel.SetActive(false);
			script.chooseUI.SetActive(false);
			script.optSound.onValueChanged.AddListener(on => script.onClickOptionSound());
			script.optLefthand.onValueChanged.AddListener(on => script.onClickOptionLefthand());
			Make("Player");
			Make("ClicButton", null, typeof(AudioSource));
			PersonalisationManager consent = Fill(Make("Personalisation", null, typeof(PersonalisationManager)).GetComponent<PersonalisationManager>());
			consent.toggleObj.SetActive(false);
			consent.toggleDisabledLabel.SetActive(false);
			consent.continueDeclineLabel.SetActive(false);
		}

		/// <summary>
		/// The garage: the orbiting camera with CamGarage, five models with their unlock rules (free,
		/// 10 stars, one time-lock day, map 1 complete, a date), their page dots, the stat bars, the
		/// colour wheel (a blank placeholder texture), the star button inside the lock panel and the toast.
		/// </summary>
		private static void Garage()
		{
			CamGarage garage = Make("Garage", null, typeof(AudioSource), typeof(CamGarage)).GetComponent<CamGarage>();
			Make("ClicButton", null, typeof(AudioSource));
			garage.allCars = new System.Collections.Generic.List<GameObject>();
			garage.allPoints = new System.Collections.Generic.List<Image>();
			string[] ids = { "scout", "ranger", "lifter", "thunder", "storm" };
			for (int i = 0; i < ids.Length; i++)
			{
				CarInfo car = Make("Heli" + (i + 1), null, typeof(CarInfo)).GetComponent<CarInfo>();
				car.ID = ids[i];
				car.MainTexture = new Material { name = ids[i] };
				car.defaultColor = new Color(0.2f * i, 0.5f, 1f);
				car.canColor = i != 4;
				car.Acc100 = 40 + 10 * i;
				car.Speed100 = 50 + 10 * i;
				car.Hand100 = 60 - 10 * i;
				car.StarToUnlock = i == 0 ? 0 : 10;
				car.TimeToUnlock = i == 2;
				car.TimeToUnlockDay = 1;
				car.CompleteMapUnlock = i == 3;
				car.mapNubmerUnlock = 1;
				car.DateToUnlock = i == 4;
				garage.allCars.Add(car.gameObject);
				garage.allPoints.Add(Make("Point" + (i + 1), garage.transform, typeof(Image)).GetComponent<Image>());
			}
			garage.myIap = Make("Iap", null, typeof(Iap)).GetComponent<Iap>();
			garage.progressAcc = Bar("progressAcc", garage.transform);
			garage.progressSpeed = Bar("progressSpeed", garage.transform);
			garage.progressHand = Bar("progressHand", garage.transform);
			garage.txtColorPick = new Texture2D(281, 281) { name = "ColorWheel" };
			garage.gameobjectLock = Make("gameobjectLock", garage.transform);
			garage.starUnlock = Make("starUnlock", garage.gameobjectLock.transform);
			Fill(garage);
			Fill(Make("Toast", null, typeof(Toast)).GetComponent<Toast>());
		}

		private static ProgressBar.ProgressBarBehaviour Bar(string name, Transform parent)
		{
			ProgressBar.ProgressBarBehaviour bar = Make(name, parent, typeof(ProgressBar.ProgressBarBehaviour)).GetComponent<ProgressBar.ProgressBarBehaviour>();
			bar.m_Fill = Make("Fill", bar.transform, typeof(Image)).GetComponent<Image>();
			return bar;
		}

		private static Mission StandIn(int type, int id)
		{
			if (Config.currentMISSION == null || Config.currentMISSION.Type != type) Config.currentMISSION = Config.AllMissions.Find(m => m.Id == id);
			return Config.currentMISSION;
		}

		private static Transform At(GameObject o, float x, float y, float z)
		{
			o.transform.position = new Vector3(x, y, z);
			return o.transform;
		}

		/// <summary>
		/// The magnet mission on top of the flight scene (mission 8 stands in unless a Type 40 mission is
		/// set): stars, the grab and yard slow zones, the yard, two wrecks under "AllMagnet", and the
		/// landing pad "EndMission".
		/// </summary>
		private static void Wreck()
		{
			FreeFlight();
			StandIn(40, 8);
			WreckMain wreck = Make("Mission", null, typeof(AudioSource), typeof(WreckMain)).GetComponent<WreckMain>();
			wreck.myAimant = Engine.FindAny("Player/Magnet").GetComponent<Aimant>();
			wreck.CameraFirstPos = At(Make("CameraFirstPos", wreck.transform), 0f, 20f, -30f);
			wreck.beaconPos2 = At(Make("BeaconPos2", wreck.transform), 200f, 0f, 0f);
			wreck.ForcePosHeli = At(Make("ForcePosHeli", wreck.transform), 0f, 1f, 100f);
			wreck.myBeacon = Make("Beacon", wreck.transform);
			for (int i = 1; i <= 3; i++) Make("Star" + i, wreck.transform, typeof(WreckStar), typeof(Collider));
			wreck.SlowModeGrab = Make("SlowGrab", wreck.transform, typeof(WreckSlowmode), typeof(Collider));
			Make("SlowYard", wreck.transform, typeof(WreckSlowmode), typeof(Collider)).GetComponent<WreckSlowmode>().ID = 1;
			Make("Yard", wreck.transform, typeof(WreckEnd), typeof(Collider));
			Fill(wreck);
			GameObject magnets = Make("AllMagnet");
			for (int i = 1; i <= 2; i++)
			{
				GameObject load = Make("Wreck" + i, magnets.transform, typeof(CanMagnet), typeof(Collider));
				At(load, 40f + 10f * i, 0f, 50f);
				load.layer = 11;
				load.tag = "Aimant";
			}
			Clignote pad = Make("EndMission", null, typeof(Clignote)).GetComponent<Clignote>();
			At(pad.gameObject, 0f, 0f, 100f);
			pad.warningLight = Make("warningLight", pad.transform);
			pad.warningLight.SetActive(false);
		}

		/// <summary>
		/// The herding mission (mission 3, wolves, unless a Type 19 mission is set): the mission counter
		/// "Mission", a chain of three checkpoints and one animal at the start.
		/// </summary>
		private static void Wolves()
		{
			FreeFlight();
			StandIn(19, 3);
			Make("Mission", null, typeof(BirdExt));
			WolfCheck next = null;
			for (int i = 3; i >= 1; i--)
			{
				WolfCheck check = Make("Check" + i, null, typeof(WolfCheck)).GetComponent<WolfCheck>();
				At(check.gameObject, 0f, 0f, 20f * i);
				check.minDistanceOK = 2f;
				check.nextId = next;
				next = check;
			}
			Make("Wolf", null, typeof(Animation), typeof(Rigidbody), typeof(AudioSource), typeof(Collider), typeof(WolfOne)).GetComponent<WolfOne>().firstCheck = next;
		}

		/// <summary>The water bomber mission: the plane's mission object, one fire with its trigger child and emitters, and the water (layer 14).</summary>
		private static void Canadair()
		{
			FreeFlight();
			GameObject plane = Make("Canadair", null, typeof(AudioSource), typeof(CanadairMain));
			CanadairFire fire = Make("Fire1", Make("Fires", plane.transform).transform, typeof(CanadairFire)).GetComponent<CanadairFire>();
			Make("ColFire", fire.transform, typeof(Collider));
			fire.effect1 = Make("effect1", fire.transform, typeof(ParticleEmitter)).GetComponent<ParticleEmitter>();
			fire.effect2 = Make("effect2", fire.transform, typeof(ParticleEmitter)).GetComponent<ParticleEmitter>();
			Make("Water", null, typeof(Collider)).layer = 14;
		}

		/// <summary>The boat mission: its water trigger that loses the mission, and a demolition obstacle.</summary>
		private static void Boat()
		{
			FreeFlight();
			DockerBoat boat = Make("Boat", null, typeof(DockerBoat)).GetComponent<DockerBoat>();
			boat.lostGui = Engine.FindAny("GUI/Lost").GetComponent<LostGui>();
			Make("WaterZone", null, typeof(loseWater), typeof(Collider)).GetComponent<loseWater>().mission = boat;
			GameObject obstacle = Make("Obstacle", null, typeof(loseMission), typeof(Collider));
			obstacle.tag = "obs";
			obstacle.GetComponent<loseMission>().mission = Make("Demolition", null, typeof(DemolitionHeli)).GetComponent<DemolitionHeli>();
		}

		/// <summary>The storm: the lightning with its sounds, the sun's light and the sky material.</summary>
		private static void Storm()
		{
			FreeFlight();
			RenderSettings.skybox = new Material { name = "Sky" };
			LightningStrike strike = Make("Lightning", null, typeof(Animation), typeof(AudioSource), typeof(LightningStrike)).GetComponent<LightningStrike>();
			strike.mainLight = Make("Sun", null, typeof(Animation));
			Fill(strike);
		}

		/// <summary>
		/// TerrainComposer: two 100 x 100 terrains side by side (heights rising along x, two splats, one
		/// grass, one tree prototype), a rock prefab, and the composer with one prelayer of six layers:
		/// height (current height plus 0.1), splat (low and high by height), colour, tree (by slope),
		/// grass (random) and rock objects (random, 0 to 0.2); prelayer 1 is a child area the rock can start.
		/// </summary>
		private static void TerrainComposer()
		{
			terraincomposer_save composer = Make("Composer", null, typeof(terraincomposer_save), typeof(TerrainDriver)).GetComponent<terraincomposer_save>();
			composer.GetComponent<TerrainDriver>().composer = composer;
			composer.script_base = composer;
			for (int i = 0; i < 2; i++)
			{
				Terrain terrain = Make("Terrain" + (i + 1), null, typeof(Terrain)).GetComponent<Terrain>();
				terrain.transform.position = new Vector3(100f * i, 0f, 0f);
				TerrainData data = terrain.terrainData = new TerrainData { name = "TerrainData" + (i + 1) };
				data.splatPrototypes = new[] { new SplatPrototype(), new SplatPrototype() };
				data.detailPrototypes = new[] { new DetailPrototype() };
				data.treePrototypes = new[] { new TreePrototype() };
				float[,] ramp = new float[33, 33];
				for (int y = 0; y < 33; y++) for (int x = 0; x < 33; x++) ramp[y, x] = (x + 32f * i) / 64f * 0.5f;
				data.SetHeights(0, 0, ramp);
				composer.terrains.Add(new terrain_class { terrain = terrain, name = terrain.name });
				composer.terrains[i].prearea.area = new Rect(0f, 0f, 100f, 100f);
			}
			GameObject rock = Make("Rock", null, typeof(MeshRenderer));
			Engine.MakePrefab(rock);
			composer.Combine_Children = Make("Combine_Children");
			Engine.MakePrefab(composer.Combine_Children);

			composer.filter.Add(new filter_class { type = condition_type_enum.Height, output_index = 0, curve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.5f, 0f)) });
			composer.filter.Add(new filter_class { type = condition_type_enum.Height, output_index = 1 });
			composer.filter.Add(new filter_class { type = condition_type_enum.Always, color = new Color(0.2f, 0.6f, 0.2f) });
			composer.filter.Add(new filter_class { type = condition_type_enum.Steepness, curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.1f, 1f)) });
			composer.filter.Add(new filter_class { type = condition_type_enum.Random, output_index = 0, curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 8f)) });
			composer.filter.Add(new filter_class { type = condition_type_enum.RandomRange, range_end = 0.2f });
			composer.filter.Add(new filter_class { type = condition_type_enum.Current });
			composer.filter.Add(new filter_class { type = condition_type_enum.Always, strength = 0.1f });

			prelayer_class prelayer = new prelayer_class();
			layer_output_enum[] outputs = { layer_output_enum.height, layer_output_enum.splat, layer_output_enum.color, layer_output_enum.tree, layer_output_enum.grass, layer_output_enum.@object };
			int[][] filters = { new[] { 6, 7 }, new[] { 0, 1 }, new[] { 2 }, new[] { 3 }, new[] { 4 }, new[] { 5 } };
			for (int i = 0; i < outputs.Length; i++)
			{
				layer_class layer = new layer_class { output = outputs[i] };
				layer.prefilter.filter_index.AddRange(filters[i]);
				prelayer.layer.Add(layer);
			}
			prelayer.layer[3].tree_output.tree.Add(new tree_class());
			prelayer.layer[5].object_output.@object.Add(new object_class { object1 = rock, prelayer_index = 1, prelayer_created = true });
			composer.prelayers.Add(prelayer);

			prelayer_class child = new prelayer_class();
			child.prearea.active = true;
			child.prearea.area = new Rect(-2f, -2f, 4f, 4f);
			child.prearea.step = new Vector2(2f, 2f);
			layer_class pebbles = new layer_class { output = layer_output_enum.@object };
			pebbles.prefilter.filter_index.Add(7);
			pebbles.object_output.@object.Add(new object_class { object1 = rock });
			child.layer.Add(pebbles);
			composer.prelayers.Add(child);

			composer.splat_output = composer.color_output = composer.tree_output = composer.grass_output = composer.object_output = true;

			for (int i = 0; i < 2; i++)
			{
				Mesh plane = new Mesh { name = "Plane" + (i + 1) };
				plane.vertices = new[] { new Vector3(0f, 0f, 0f), new Vector3(40f, 0f, 0f), new Vector3(0f, 0f, 40f), new Vector3(40f, 0f, 40f) };
				plane.triangles = new[] { 0, 2, 1, 1, 2, 3 };
				GameObject o = Make("Mesh" + (i + 1), null, typeof(MeshFilter), typeof(MeshCollider));
				o.transform.position = new Vector3(300f + 60f * i, 5f + 3f * i, 0f);
				o.GetComponent<MeshFilter>().mesh = o.GetComponent<MeshCollider>().sharedMesh = plane;
				composer.meshes.Add(new mesh_class { gameObject = o, transform = o.transform, meshFilter = o.GetComponent<MeshFilter>(), mesh = plane, collider = o.GetComponent<MeshCollider>() });
			}
			composer.meshes_layer = 1;
			Make("_RTP_LODmanager", null, typeof(RTP_LODmanager));
		}

		/// <summary>
		/// Traffic: two lanes of four waypoints under "Ways", a checker with two trigger boxes ahead of
		/// the camera, and a car prefab with the two car scripts.
		/// </summary>
		private static void Traffic()
		{
			Transform camera = Make("Main Camera", null, typeof(Camera)).transform;
			camera.position = new Vector3(0f, 50f, 0f);
			LigtoFastTraffic traffic = Make("Traffic", null, typeof(LigtoFastTraffic)).GetComponent<LigtoFastTraffic>();
			Transform ways = Make("Ways", traffic.transform).transform;
			for (int lane = 1; lane <= 2; lane++)
			{
				Transform holder = Make("Lane" + lane, ways, typeof(Waypoints_Holder)).transform;
				for (int i = 1; i <= 4; i++)
					Make("WP" + lane + "_" + i, holder, typeof(Waypoint), typeof(Collider)).transform.position = new Vector3(i * 40f, 0f, lane * 30f);
			}
			Transform checker = Make("Checker", null, typeof(changeBySpeed)).transform;
			checkerBox[] boxes = new checkerBox[2];
			for (int i = 0; i < 2; i++)
			{
				boxes[i] = Make("Checker" + (i + 1), checker, typeof(checkerBox), typeof(Collider)).GetComponent<checkerBox>();
				boxes[i].transform.localPosition = new Vector3(0f, 0f, 40f * (i + 1));
			}
			changeBySpeed bySpeed = checker.GetComponent<changeBySpeed>();
			bySpeed.playerCamera = camera;
			bySpeed.checkers = new[] { boxes[0].transform, boxes[1].transform };
			GameObject car = Make("Car", null, typeof(TrafficCar), typeof(InstDestroyTraffic));
			Engine.MakePrefab(car);

			traffic.PlayerCamera = camera;
			traffic.hideDistance = 300f;
			traffic.aiCarInst = new[] { car };
			traffic.maxCount = 3;
			traffic.posChecker = checker;
			traffic.RepiatTime = 2f;
			traffic.posCheckers = boxes;
			traffic.waitAfterMove = 0.5f;
			traffic.useChangeBySpeed = true;
			traffic.changeBySpeed = bySpeed;
		}

		/// <summary>
		/// The flight scenes: camera, player (layer 8), controls, quality, missions, and the dialogs'
		/// canvas under one ManageDialog with the four dialog scripts beside it.
		/// </summary>
		public static void FreeFlight()
		{
			LayerMask.names[8] = "Player";
			LayerMask.names[9] = "Trees";
			LayerMask.names[10] = "Buildings";
			GameObject camera = Make("Main Camera", null, typeof(Camera), typeof(Write), typeof(LimitRenderDistance), typeof(CameraMove));
			Fill(camera.GetComponent<Write>());
			LimitRenderDistance limit = camera.GetComponent<LimitRenderDistance>();
			limit.SelfCamera = camera.GetComponent<Camera>();
			limit.renderDist = new float[2];
			limit.lowDist = new float[] { 150f, 100f };
			limit.normDist = new float[] { 300f, 200f };
			limit.highDist = new float[] { 600f, 400f };
			limit.RenderLimitData.Add(new LayerRenderLimitData { LayerName = "Trees" });
			limit.RenderLimitData.Add(new LayerRenderLimitData { LayerName = "Buildings" });

			GameObject player = Make("Player", null, typeof(HelicopterController), typeof(InputGyro), typeof(PlayerMoveCopter2), typeof(Collider));
			player.layer = 8;
			camera.GetComponent<CameraMove>().target = player.transform;
			Make("Magnet", player.transform, typeof(Aimant), typeof(Collider)).transform.localPosition = new Vector3(0f, -5f, 0f);
			GameObject controls = Make("AllControls");
			ManageGUI gui = Make("GuiControl", null, typeof(ManageGUI)).GetComponent<ManageGUI>();
			gui.AllControls = controls;
			gui.guiRightPad = Make("RightPad", controls.transform, typeof(GUITexture)).GetComponent<GUITexture>();
			Make("Fps", null, typeof(ManageQuality)).GetComponent<ManageQuality>().renderDistance = limit;

			GameObject root = Make("GUI", null, typeof(ManageDialog));
			ManageDialog dialogs = root.GetComponent<ManageDialog>();
			dialogs.Canvas = Make("Canvas", root.transform);
			dialogs.PauseUI = Make("PauseUI", dialogs.Canvas.transform);
			dialogs.WinUI = Make("WinUI", dialogs.Canvas.transform);
			dialogs.LostUI = Make("LostUI", dialogs.Canvas.transform);
			dialogs.LoadingMission = Make("LoadingMission", dialogs.Canvas.transform);
			dialogs.Canvas.SetActive(false);

			PauseGui pause = Make("Pause", root.transform, typeof(PauseGui)).GetComponent<PauseGui>();
			pause.IASi6 = Make("IASi6", pause.transform, typeof(GUITexture));
			pause.buttonGyro = Make("buttonGyro", pause.transform, typeof(Button));
			pause.sliderQuality = Make("sliderQuality", pause.transform, typeof(Slider)).GetComponent<Slider>();
			Fill(pause).IASi6.SetActive(false);
			WinGui win = Make("Win", root.transform, typeof(WinGui)).GetComponent<WinGui>();
			win.IASi6 = Make("IASi6", win.transform, typeof(GUITexture));
			Fill(win).IASi6.SetActive(false);
			LostGui lost = Make("Lost", root.transform, typeof(AudioSource), typeof(LostGui)).GetComponent<LostGui>();
			lost.IASi6 = Make("IASi6", lost.transform, typeof(GUITexture));
			Fill(lost).IASi6.SetActive(false);
			LoadingMissionGui loading = Fill(Make("Loading", root.transform, typeof(LoadingMissionGui)).GetComponent<LoadingMissionGui>());
			loading.enabled = false;
			Make("Missions", null, typeof(ManageMission)).GetComponent<ManageMission>().loadingMission = loading;
		}
	}
}
