// Drives the scenes as the host does: its builders, its commands, a fresh save each time.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	// A first run: no saved data, time running, no input, the desktop.
	public static void Reset()
	{
		Scenes.Register();
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Input.keys.Clear();
		SystemInfo.operatingSystem = "Linux";
	}

	public static void Load(string scene)
	{
		Engine.Load(scene);
		Engine.Frame();
	}

	// Stage mode as the picker opens it: the stage is clicked in Menu, then Main loads.
	public static void Battle(int stage)
	{
		if (PlayerPrefs.GetInt("MonsterCar_StageWin") < stage - 1) PlayerPrefs.SetInt("MonsterCar_StageWin", stage - 1);
		Load("Menu");
		Assert.True(Click("Battle 0" + stage));
		Run("frames 33");
	}

	// Fight mode as the title opens it.
	public static void Fight()
	{
		Load("First");
		Assert.True(Click("FIGHT MODE"));
		Run("frames 33");
	}

	public static string Run(string command) { return Host.Run(command); }

	// Clicks the centre of the last frame's button with this text.
	public static bool Click(string text)
	{
		GUI.Item button = GUI.drawn.FirstOrDefault(i => i.kind == "Button" && i.text == text);
		if (button == null) return false;
		Run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "click {0} {1}", button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2));
		return true;
	}

	public static bool Shows(string text) { return GUI.drawn.Any(i => i.text == text); }

	public static GameObject Find(string name) { return Host.Find(name); }

	public static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

	public static int Count(string name) { return Engine.objects.Count(g => g.name == name); }
}
