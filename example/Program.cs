// The host, a stand-in for the engine's player: it starts in First and reads commands from
// standard input, one a line; at the end of input it saves PlayerPrefs, as the engine does on quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		Scenes.Register();
		Engine.Load("First");
		string line;
		while ((line = Console.ReadLine()) != null) Console.Write(Run(line));
		PlayerPrefs.Save();
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

	public static GameObject Find(string name) { return Engine.objects.Find(g => g.name == name); }

	static string Show(object v)
	{
		if (v is UnityEngine.Object o) return o ? o.name : "null";
		if (v is Array a) return "[" + string.Join(", ", a.Cast<object>().Select(Show)) + "]";
		return Convert.ToString(v, CultureInfo.InvariantCulture);
	}

	// Sets a public field, reaching into struct fields along the path, as the engine's physics would.
	static void Set(object target, string[] path, int i, string value)
	{
		FieldInfo f = target.GetType().GetField(path[i]);
		if (i == path.Length - 1) f.SetValue(target, Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
		else
		{
			object inner = f.GetValue(target);
			Set(inner, path, i + 1, value);
			f.SetValue(target, inner);
		}
	}

	public static string Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var output = new StringBuilder();
		try
		{
			switch (w.Length == 0 ? "" : w[0])
			{
				case "": break;
				case "frames": Frames(int.Parse(w[1])); break;
				case "key":
					Input.keys.Add(w[1]);
					Frames(w.Length > 2 ? int.Parse(w[2]) : 1);
					Input.keys.Remove(w[1]);
					break;
				case "click":
					GUI.click = new Vector2(F(w[1]), F(w[2]));
					Engine.Frame();
					break;
				case "touch":
					Input.touches.Add(new Touch { position = new Vector2(F(w[1]), F(w[2])), phase = Enum.Parse<TouchPhase>(w[3], true) });
					Engine.Frame();
					Input.touches.Clear();
					break;
				case "os": SystemInfo.operatingSystem = string.Join(" ", w.Skip(1)); break;
				case "gui": foreach (GUI.Item item in GUI.drawn) output.AppendLine(item.ToString()); break;
				case "objects": foreach (GameObject g in Engine.objects) output.AppendLine(g.name + " " + g.tag + " " + g.transform.position + " " + g.transform.eulerAngles); break;
				case "inspect":
					foreach (Component c in Find(w[1]).components)
					{
						output.AppendLine(c.GetType().Name);
						foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
							output.AppendLine("  " + f.Name + " = " + Show(f.GetValue(c)));
					}
					break;
				case "move":
					Find(w[1]).transform.position = new Vector3(F(w[2]), F(w[3]), F(w[4]));
					if (w.Length > 7) Find(w[1]).transform.eulerAngles = new Vector3(F(w[5]), F(w[6]), F(w[7]));
					break;
				case "set":
					string[] path = w[2].Split('.');
					Set(Find(w[1]).components.First(c => c.GetType().GetField(path[0]) != null), path, 0, w[3]);
					break;
				case "gizmos":
					Gizmos.drawn.Clear();
					foreach (GameObject g in Engine.objects)
						foreach (Component c in g.components) Engine.Send(c, "OnDrawGizmos");
					foreach (string item in Gizmos.drawn) output.AppendLine(item);
					break;
				case "prefs": foreach (var pair in PlayerPrefs.all) output.AppendLine(pair.Key + "=" + pair.Value); break;
				default: output.AppendLine("unknown command: " + w[0]); break;
			}
		}
		catch (Exception e)
		{
			output.AppendLine("error: " + e.Message);
		}
		return output.ToString();
	}
}
