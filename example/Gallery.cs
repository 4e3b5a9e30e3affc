// The start: plays the engine's part. It builds the gallery's objects in code, as the game's scene
// holds them, then runs one frame on the stand-in for each line of standard input.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds a scene of a player, nine paintings each parented to its own frame object, a logo under a
/// logos parent, and a managers object that carries the audio source and scripts, then drives that
/// scene one frame at a time. Build must run before Step or Status, since both read the static
/// fields it fills, and calling it again starts a fresh scene. Step moves the player and hands the
/// frame to Engine.Frame, and Status reads back which frames are active, whether the logos parent
/// is active and the music volume.
/// </summary>
public static class Gallery
{
	static GameObject player;
	static GameObject[] paintings;
	static GameObject logo;
	static AudioSource music;

	public static void Main(string[] args)
	{
		// A missing flag keeps the default, so a run with no arguments gets 1920x1080.
		Build(Setting(args, "-screen-width", 1920), Setting(args, "-screen-height", 1080));
		string line;
		for (int frame = 1; (line = Console.ReadLine()) != null; frame++)
		{
			// The status line is printed even for the frame in which the player quit, before the
			// loop stops.
			bool goesOn = Step(line);
			Console.WriteLine("frame " + frame + ": " + Status());
			if (!goesOn)
			{
				break;
			}
		}
	}

	static int Setting(string[] args, string name, int otherwise)
	{
		int i = Array.IndexOf(args, name);
		// Takes the word after the flag, e.g. args {"-screen-width", "1280"} gives 1280.
		return i < 0 ? otherwise : int.Parse(args[i + 1]);
	}

	public static void Build(int width, int height)
	{
		Engine.NewScene();
		Screen.width = width;
		Screen.height = height;
		player = new GameObject("Player") { tag = "Player" };
		paintings = Enumerable.Range(1, 9).Select(k =>
		{
			var frame = new GameObject("frame_" + k);
			// Frame k sits at z = 100k, e.g. frame_3 at z 300.
			frame.transform.localPosition = new Vector3(0, 0, 100 * k);
			var painting = new GameObject(k == 1 ? "painting_1_square" : "painting_" + k) { tag = "Art" };
			painting.transform.parent = frame.transform;
			painting.AddComponent<MeshRenderer>();
			return painting;
		}).ToArray();
		logo = new GameObject("logo") { tag = "Logos" };
		logo.transform.parent = new GameObject("logos").transform;
		var managers = new GameObject("managers");
		music = managers.AddComponent<AudioSource>();
		managers.AddComponent<ArtManager>();
		managers.AddComponent<AudioManager>().audioSource = music;
		managers.AddComponent<DebugGUI>();
		managers.AddComponent<GameManager>();
	}

	// One frame from a line `X Z [SECONDS] [KEY...]`; false once the player has quit.
	public static bool Step(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var from = player.transform.localPosition;
		var to = new Vector3(float.Parse(words[0]), 0, float.Parse(words[1]));
		player.transform.localPosition = to;
		bool timed = float.TryParse(words.ElementAtOrDefault(2), out float seconds);
		// A numeric third word is the frame length and keys start after it; otherwise keys start
		// at the third word, e.g. "0 0 F3" runs 1/60 s with F3 down.
		var keys = words.Skip(timed ? 3 : 2).Select(word => Enum.Parse<KeyCode>(word)).ToArray();
		// The axes are only the sign of the move, e.g. going from (0, 0) to (3, 50) gives
		// horizontal 1 and vertical 1.
		return Engine.Frame(timed ? seconds : 1 / 60f, Math.Sign(to.x - from.x), Math.Sign(to.z - from.z), keys);
	}

	public static string Status()
	{
		// A painting counts as shown when its parent frame is active; the painting's own active
		// flag is not read.
		var shown = paintings.Where(painting => painting.transform.parent.gameObject.activeSelf).Select(painting => painting.name);
		return "shown " + string.Join(" ", shown) + "; logos " + (logo.transform.parent.gameObject.activeSelf ? "shown" : "hidden") + "; volume " + music.volume.ToString("0.00");
	}
}
