// The player: registers the scenes, loads the menu and runs the frame loop on commands read from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Scenes
{
	public static void RegisterAll()
	{
		MenuScene.InstallPackage();
		Host.RegisterScene(0, MenuScene.Build);
		for (int level = 1; level <= 5; level++)
			Host.RegisterScene(level, StoryScene.Build);
		Host.RegisterScene(9, SurvivalScene.Build);
		Host.RegisterScene(10, SurvivalScene.Build);
		Host.RegisterScene(11, TestScene.Build);
	}
}

public static class Commands
{
	public static bool Execute(string line, TextWriter output)
	{
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return true;
		string cmd = w[0].ToLowerInvariant();
		switch (cmd) {
		case "click":
		case "press":
		case "release":
		case "send":
			if (w.Length < (cmd == "send" ? 3 : 2))
				break;
			GameObject go = GameObject.Find(w[1]);
			if (go == null) {
				output.WriteLine("no active object " + w[1]);
				return true;
			}
			if (cmd == "send") {
				if (w.Length > 3)
					go.SendMessage(w[2], Arg(string.Join(" ", w, 3, w.Length - 3)), SendMessageOptions.RequireReceiver);
				else
					go.SendMessage(w[2], SendMessageOptions.RequireReceiver);
			} else {
				Collider c = go.GetComponent<Collider>();
				if (c == null || !c.enabled) {
					output.WriteLine(w[1] + " cannot be touched: " + (c == null ? "no collider" : "its collider is disabled"));
					return true;
				}
				if (cmd == "click")
					go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				else
					go.SendMessage("OnPress", cmd == "press", SendMessageOptions.DontRequireReceiver);
			}
			Host.Frame();
			return true;
		case "key":
		case "hold":
		case "drop":
			KeyCode key;
			if (w.Length < 2 || !Enum.TryParse(w[1], true, out key) || !Enum.IsDefined(typeof(KeyCode), key)) {
				output.WriteLine("unknown key " + (w.Length < 2 ? "" : w[1]));
				return true;
			}
			if (cmd == "key") {
				Host.Tap(key);
				Host.Frame();
			} else if (cmd == "hold")
				Host.KeyDown(key);
			else
				Host.KeyUp(key);
			return true;
		case "wait":
			float seconds;
			if (w.Length < 2 || !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				break;
			Host.Wait(seconds);
			return true;
		case "load":
			int level;
			if (w.Length < 2 || !int.TryParse(w[1], out level))
				break;
			Host.LoadLevel(level);
			return true;
		case "background":
		case "foreground":
			Host.ApplicationPause(cmd == "background");
			return true;
		case "screen":
			Screen(output);
			return true;
		case "quit":
			Host.ApplicationQuit();
			return false;
		}
		output.WriteLine("? " + line.Trim() + "  (click|press|release NAME, send NAME METHOD [ARG], key|hold|drop KEY, wait SECONDS, load INDEX, background, foreground, screen, quit)");
		return true;
	}

	static object Arg(string s)
	{
		int i;
		float f;
		bool b;
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
			return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			return f;
		if (bool.TryParse(s, out b))
			return b;
		return s;
	}

	static void Screen(TextWriter output)
	{
		foreach (GameObject root in Host.Roots)
			Tree(root, 0, output);
		MusicController music = ApplicationController.instance == null ? null : ApplicationController.instance.GetMusicController();
		AudioSource source = music == null ? null : music.GetComponent<AudioSource>();
		if (source != null)
			output.WriteLine(string.Format(CultureInfo.InvariantCulture, "music: {0} ({1}, volume {2})",
				source.clip == null ? "none" : source.clip.name, source.isPlaying ? "playing" : "stopped", source.volume));
	}

	static void Tree(GameObject go, int depth, TextWriter output)
	{
		if (!go.activeSelf)
			return;
		StringBuilder line = new StringBuilder(new string(' ', depth * 2)).Append(go.name);
		UILabel label = go.GetComponent<UILabel>();
		if (label != null)
			line.Append("  \"").Append(label.text).Append('"');
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null)
			line.Append("  sprite ").Append(sprite.spriteName);
		UITexture texture = go.GetComponent<UITexture>();
		if (texture != null && texture.mainTexture != null)
			line.Append("  texture ").Append(texture.mainTexture.name);
		UIWidget widget = go.GetComponent<UIWidget>();
		if (widget != null)
			line.Append(Colour(widget.color));
		if (go.GetComponent<UIDraggablePanel>() != null)
			line.Append(string.Format(CultureInfo.InvariantCulture, "  scrolled to x {0:0.##}", go.transform.localPosition.x));
		if (go.GetComponent<CharacterController>() != null) {
			Vector3 p = go.transform.position;
			line.Append(string.Format(CultureInfo.InvariantCulture, "  at ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z));
		}
		output.WriteLine(line);
		foreach (Transform child in go.transform)
			Tree(child.gameObject, depth + 1, output);
	}

	static string Colour(Color c)
	{
		if (c.r == 1f && c.g == 1f && c.b == 1f && c.a == 1f)
			return "";
		return string.Format(CultureInfo.InvariantCulture, " rgba({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", c.r, c.g, c.b, c.a);
	}
}

public static class Program
{
	public static void Main()
	{
		Scenes.RegisterAll();
		Host.LoadLevel(0);
		Host.Frame();
		bool echo = Console.IsInputRedirected;
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null) {
			if (echo && line.Trim().Length > 0)
				Host.Out.WriteLine("> " + line.Trim());
			if (!Commands.Execute(line, Host.Out))
				return;
		}
		Host.ApplicationQuit();
	}
}
