// The start: does the host's part that Unity does. It loads the first scene (whose entry is
// GameSceneLoader), runs the frame loop, puts in each level's entry objects, takes typed commands
// on standard input (one a line) and prints each Debug.Log line.
using System;
using System.Text;
using UnityEngine;

static class Program
{
	const string Help = "commands: click <object path> | gui <button label> | key <KeyCode> | swipe left|right|up|down | run <frames> | add <script> | show | quit";

	static void Main()
	{
		Console.OutputEncoding = Encoding.UTF8;
		Engine.LevelLoader = level =>
		{
			Console.WriteLine("level loaded: " + level);
			HomeScene.Build(level);
			CheckScenes.Build(level);
			if (level == "sceneRoadBlock_yu_0320") RunScene.Build();
		};
		new GameObject("GameSceneLoader").AddComponent<GameSceneLoader>();
		Engine.Run(5);
		Console.WriteLine(Help);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] cmd = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (cmd.Length == 0) continue;
			string arg = cmd.Length > 1 ? cmd[1].Trim() : "";
			switch (cmd[0])
			{
				case "click":
					GameObject go = GameObject.Find(arg);
					if (go == null) { Console.WriteLine("no active object at " + arg); break; }
					// UICamera hits only enabled colliders.
					Collider hit = go.GetComponent<Collider>();
					if (hit != null && !hit.enabled) { Console.WriteLine("nothing at " + arg + " takes a click"); break; }
					UICamera.Notify(go, "OnClick", null);
					Engine.Step();
					break;
				case "gui": GUI.Click(arg); Engine.Step(); break;
				case "key":
					KeyCode key;
					if (!Enum.TryParse(arg, true, out key)) { Console.WriteLine("no key " + arg); break; }
					Input.SetKeyDown(key);
					Engine.Run(2);
					break;
				case "swipe": Swipe(arg); break;
				case "run": Engine.Run(arg == "" ? 1 : int.Parse(arg)); break;
				case "add":
					// As one drops a script on a new object in the editor and presses play.
					Type script = typeof(GameSceneLoader).Assembly.GetType(arg);
					if (script == null || !typeof(MonoBehaviour).IsAssignableFrom(script)) { Console.WriteLine("no script " + arg); break; }
					CheckScenes.Around(new GameObject(arg).AddComponent(script));
					Engine.Step();
					break;
				case "show": foreach (GameObject root in Engine.RootObjects()) Show(root.transform, 0); break;
				case "quit": return;
				default: Console.WriteLine(Help); break;
			}
		}
	}

	// A finger (and, as in the editor, the mouse) drawn across the middle of the screen over three frames.
	static void Swipe(string way)
	{
		Vector2 d = way == "left" ? new Vector2(-200, 0) : way == "right" ? new Vector2(200, 0)
			: way == "up" ? new Vector2(0, 200) : way == "down" ? new Vector2(0, -200) : Vector2.zero;
		if (d == Vector2.zero) { Console.WriteLine("swipe left|right|up|down"); return; }
		Vector2 from = new Vector2(Screen.width / 2, Screen.height / 2);
		Input.SetTouches(new Touch { phase = TouchPhase.Began, position = from });
		Input.SetMousePosition(from);
		Input.SetMouseButton(0, true);
		Engine.Step();
		Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = from + d, deltaPosition = d });
		Input.SetMousePosition(from + d);
		Engine.Step();
		Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = from + d });
		Input.SetMouseButton(0, false);
		Engine.Step();
	}

	// What is on screen: the active objects, with their labels and sprites.
	static void Show(Transform t, int depth)
	{
		if (!t.gameObject.activeSelf) return;
		StringBuilder s = new StringBuilder(new string(' ', depth * 2)).Append(t.name);
		UILabel label = t.GetComponent<UILabel>();
		if (label != null) s.Append("  label \"").Append(label.text).Append('"');
		UISprite sprite = t.GetComponent<UISprite>();
		if (sprite != null) s.Append("  sprite ").Append(sprite.spriteName);
		Console.WriteLine(s);
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
	}
}
