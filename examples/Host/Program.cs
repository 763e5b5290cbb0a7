using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does the engine's part for the four scenes: builds the named scene and feeds it the lines of
/// standard input: "tap NAME", "NAME METHOD [ARG]" (a button press) and "wait SECONDS".
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length != 1)
		{
			Console.WriteLine("usage: Host SCENE   (Select, Stage00, Stage07 or Result)");
			return 2;
		}
		using (ShareServer share = new ShareServer())
		{
			ServerExamination.BaseURL = share.url;
			Engine.scene_builder = Scenes.Build;
			Engine.Load(args[0]);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				Console.WriteLine(Step(line));
			}
		}
		return 0;
	}

	/// <summary>Carries out one input line and tells the state after it.</summary>
	public static string Step(string line)
	{
		string[] word = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word[0] == "wait" && word.Length == 2)
		{
			Engine.Run(float.Parse(word[1], CultureInfo.InvariantCulture));
			return State();
		}
		string name = word[0] == "tap" && word.Length == 2 ? word[1] : word[0];
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			return "no active object " + name + " | " + State();
		}
		if (word[0] == "tap")
		{
			Engine.Tap(target);
		}
		else if (word.Length == 2)
		{
			target.SendMessage(word[1]);
			Engine.Frame();
		}
		else if (word.Length == 3)
		{
			target.SendMessage(word[1], Argument(word[2]));
			Engine.Frame();
		}
		return State();
	}

	static object Argument(string word)
	{
		GameObject g = GameObject.Find(word);
		int i;
		float f;
		if (g != null) return g;
		if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
		if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		return word;
	}

	/// <summary>SCENE | text: LABEL | items: HELD</summary>
	public static string State()
	{
		GameManager gm = UnityEngine.Object.FindObjectOfType<GameManager>();
		string text = gm == null ? "" : gm.ui.text.text_labels.text.Replace("\n", "\\n");
		string items = gm == null ? "" : string.Join(",", gm.item.item_state);
		return Engine.active_scene + " | text: " + text + " | items: " + items;
	}
}
