/*
 * Creates the shared templates once, under a root object that is deactivated and kept across level
 * loads, and publishes them through static fields that MenuLevel and RaceLevel read. Truck builds
 * each truck template with its controller, smoke and flame points, four wheel mounts and paint
 * colours.
 */
using UnityEngine;
using static Make;

/// <summary>The prefabs, kept under an inactive object that survives level loads.</summary>
static class Prefabs
{
	public static GameObject smokey, bigRig, subMenuButton, itemPreview, smoke, flame, shadowPlane;

	public static void Build()
	{
		GameObject root = Obj("Prefabs");
		// The root is deactivated before any template is added, so every template sits under an
		// inactive parent.
		root.SetActive(false);
		Object.DontDestroyOnLoad(root);

		// Each truck records a quick race scoreboard: blue Smokey uses Hurricane and red Big Rig
		// uses Thunder.
		smokey = Truck(root, "Smokey", ScoreCentralScoreboard.QuickRaceHurricane, new Color(0.1f, 0.2f, 0.8f));
		bigRig = Truck(root, "Big Rig", ScoreCentralScoreboard.QuickRaceThunder, new Color(0.8f, 0.1f, 0.1f));

		subMenuButton = Button<ShopMenuCategoryButton>("Submenu Button", root).gameObject;
		Label("Submenu Label", subMenuButton);

		itemPreview = Obj("Item Preview", root);
		// The preview point sits half a unit below the preview object's origin.
		itemPreview.AddComponent<ShopItemPreview>().previewPointTransform = Point("Preview Point", itemPreview, 0f, -0.5f, 0f);

		smoke = Obj("Smoke", root);
		smoke.AddComponent<SmokeManager>();
		Add<ParticleSystem>("Smoke Particles", smoke);

		flame = Obj("Flames", root);
		flame.AddComponent<FlameManager>();

		shadowPlane = Obj("Shadow Plane", root);
		shadowPlane.AddComponent<MeshRenderer>();
	}

	static GameObject Truck(GameObject root, string name, ScoreCentralScoreboard scoreboard, Color paint)
	{
		GameObject truck = Obj(name, root);
		TruckController controller = truck.AddComponent<TruckController>();
		controller.scoreboardName = scoreboard;
		// Smoke and flame points are local offsets on the truck, the flame at 3.2 along y.
		controller.smokePoint = Point("Smoke Point", truck, 0.8f, 1.5f, 2.6f);
		controller.flamePoint = Point("Flame Point", truck, 0f, 3.2f, 0.6f);

		WheelManager wheels = truck.AddComponent<WheelManager>();
		// Front mounts sit at y -1.8 and rear ones at y 1.8, with left at x -1 and right at x 1.
		wheels.leftWheelMounts = new[] { Point("Front Left Wheel", truck, -1f, -1.8f, 0.5f), Point("Rear Left Wheel", truck, -1f, 1.8f, 0.5f) };
		wheels.rightWheelMounts = new[] { Point("Front Right Wheel", truck, 1f, -1.8f, 0.5f), Point("Rear Right Wheel", truck, 1f, 1.8f, 0.5f) };

		ColourController colours = truck.AddComponent<ColourController>();
		colours.truckBodyRenderer = Add<MeshRenderer>("Body", truck);
		colours.diffuseColour = paint;
		colours.specularColour = Color.white;
		// The outer flake takes the same paint as the diffuse colour, and specular stays white.
		colours.outerFlakeColour = paint;
		return truck;
	}
}
