using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's start: builds the scene, then runs typed commands, one a line, from standard input:
/// wait S, tap NAME [N], tap X Y, drag X1 Y1 X2 Y2, send NAME METHOD [ARG], look, look NAME [N], quit.
/// </summary>
public static class Program
{
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	public static void Main(string[] args)
	{
		Scene.Build(args.Length > 0 ? args[0] : "playerprefs.txt");
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim() == "quit") break;
			try {
				Run(line);
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	/// <summary>Runs one command line; an unknown command or a missing object throws.</summary>
	public static void Run(string line)
	{
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string rest = line.Trim().Substring(words[0].Length).Trim();
		float[] numbers = words.Skip(1).Select(Number).ToArray();
		switch (words[0]) {
		case "wait":
			Need_Numbers(numbers, 1);
			Wait(numbers[0]);
			break;
		case "tap":
			if (numbers.Length == 2 && !float.IsNaN(numbers[0]) && !float.IsNaN(numbers[1])) Tap(numbers[0], numbers[1]);
			else Tap(rest);
			break;
		case "drag":
			Need_Numbers(numbers, 4);
			Drag(numbers[0], numbers[1], numbers[2], numbers[3]);
			break;
		case "send":
			Send_Command(words);
			break;
		case "look":
			Console.Write(rest.Length == 0 ? Look() : Look(rest) + Environment.NewLine);
			break;
		case "quit":
			break;
		default:
			throw new ArgumentException("unknown command: " + words[0]);
		}
	}

	/// <summary>send NAME METHOD [ARG]: the longest leading words that name an active object.</summary>
	static void Send_Command(string[] words)
	{
		if (words.Length < 3) throw new ArgumentException("send NAME METHOD [ARG]");
		int name_words = 1;
		for (int k = words.Length - 2; k >= 1; k--) {
			if (GameObject.Find(string.Join(" ", words, 1, k)) != null) {
				name_words = k;
				break;
			}
		}
		string name = string.Join(" ", words, 1, name_words);
		string method = words[name_words + 1];
		string arg = words.Length > name_words + 2 ? string.Join(" ", words, name_words + 2, words.Length - name_words - 2) : null;
		Send(name, method, arg);
	}

	public static void Wait(float seconds)
	{
		Engine.Run_Frames((int)Math.Round(seconds * 60f));
	}

	/// <summary>
	/// NAME [N]: the N-th active object of that name (1 = the first), in the order look lists them.
	/// A name with spaces is taken whole where an active object has it.
	/// </summary>
	static GameObject Find(string name)
	{
		int n = 1, space = name.LastIndexOf(' ');
		string whole = name;
		if (GameObject.Find(name) == null && space > 0 && int.TryParse(name.Substring(space + 1), NumberStyles.Integer, inv, out n))
			name = name.Substring(0, space).TrimEnd();
		else n = 1;
		GameObject go = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(o => o.name == name).Skip(n - 1).FirstOrDefault();
		if (go == null) throw new ArgumentException("no active object " + whole);
		return go;
	}

	/// <summary>Taps the active object NAME [N]: its Button if it has one, else its collider's centre.</summary>
	public static void Tap(string name)
	{
		GameObject go = Find(name);
		Button button = go.GetComponent<Button>();
		if (button != null) {
			button.onClick.Invoke();
			Engine.Run_Frames(1);
			return;
		}
		Collider2D col = go.GetComponent<Collider2D>();
		if (col == null) throw new ArgumentException(name + " has no Button nor Collider2D");
		Vector3 at = col.bounds.center;
		Tap(at.x, at.y);
	}

	/// <summary>Presses at the world point for a frame and releases on the next.</summary>
	public static void Tap(float x, float y)
	{
		Vector3 screen = Screen_Point(x, y);
		Input.Set_Mouse(screen, true);
		Engine.Run_Frames(1);
		Input.Set_Mouse(screen, false);
		Engine.Run_Frames(1);
	}

	/// <summary>Presses at x1,y1 for a frame, moves held in a straight line over 10 frames, releases at x2,y2.</summary>
	public static void Drag(float x1, float y1, float x2, float y2)
	{
		Input.Set_Mouse(Screen_Point(x1, y1), true);
		Engine.Run_Frames(1);
		for (int i = 1; i <= 10; i++) {
			float t = i / 10f;
			Input.Set_Mouse(Screen_Point(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t), true);
			Engine.Run_Frames(1);
		}
		Input.Set_Mouse(Screen_Point(x2, y2), false);
		Engine.Run_Frames(1);
	}

	/// <summary>SendMessage to the active object NAME [N], with an int arg when it reads as one; then one frame.</summary>
	public static void Send(string name, string method, object arg)
	{
		GameObject go = Find(name);
		if (arg is string text && int.TryParse(text, NumberStyles.Integer, inv, out int number)) arg = number;
		if (arg == null) go.SendMessage(method);
		else go.SendMessage(method, arg);
		Engine.Run_Frames(1);
	}

	static void Need_Numbers(float[] numbers, int count)
	{
		if (numbers.Length < count || numbers.Take(count).Any(float.IsNaN)) throw new ArgumentException("expected " + count + " number(s)");
	}

	static float Number(string word)
	{
		return float.TryParse(word, NumberStyles.Float, inv, out float f) ? f : float.NaN;
	}

	static Vector3 Screen_Point(float x, float y)
	{
		return Camera.main.WorldToScreenPoint(new Vector3(x, y, 0f));
	}

	static string F(float f)
	{
		return f.ToString("0.##", inv);
	}

	static string At(Transform t)
	{
		Vector3 p = t.position;
		return "(" + F(p.x) + ", " + F(p.y) + ")";
	}

	/// <summary>One line for the object NAME [N]: its position, local scale and renderer or text colour.</summary>
	public static string Look(string name)
	{
		GameObject go = Find(name);
		Vector3 scale = go.transform.localScale;
		string line = go.name + " " + At(go.transform) + " scale (" + F(scale.x) + ", " + F(scale.y) + ")";
		SpriteRenderer rend = go.GetComponent<SpriteRenderer>();
		TextMesh mesh = go.GetComponent<TextMesh>();
		if (rend != null) line += " colour " + rend.color;
		else if (mesh != null) line += " colour " + mesh.color;
		return line;
	}

	/// <summary>The screen as text, one line per item.</summary>
	public static string Look()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("time " + Time.time.ToString("0.00", inv) + " scale " + F(Time.timeScale));
		foreach (TextMesh mesh in UnityEngine.Object.FindObjectsOfType<TextMesh>())
			sb.AppendLine("text " + mesh.name + ": \"" + mesh.text + "\"");
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
			if (text.enabled) sb.AppendLine("text " + text.name + ": \"" + text.text + "\"");
		foreach (Collider2D col in UnityEngine.Object.FindObjectsOfType<Collider2D>())
			if (col.enabled && col.gameObject.layer == 5) sb.AppendLine("button " + col.name);
		foreach (GameObject piece in GameObject.FindGameObjectsWithTag("Player")) {
			Element el = piece.GetComponent<Element>();
			sb.AppendLine("piece " + piece.name + " " + (el != null ? el._color.ToString() : "?") + " " + At(piece.transform));
		}
		foreach (Matcher m in UnityEngine.Object.FindObjectsOfType<Matcher>())
			sb.AppendLine("collector " + m.name + " " + m._type + " column " + m.column_index + " " + At(m.transform));
		foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
			if (source.isPlaying)
				sb.AppendLine("audio " + source.name + " " + (source.clip != null ? source.clip.name : "-") + (source.mute ? " muted" : " unmuted"));
		return sb.ToString();
	}
}
