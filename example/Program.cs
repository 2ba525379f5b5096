// Example host: plays the engine's part for the game's scripts. It opens the Start scene, runs the
// frame loop and reads one command a line from standard input; README.md lists the commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Set before Register and Load, because the Start builder reads Server when it builds
// InternetChecker.
if (args.Length > 0) Scenes.Server = args[0];
Scenes.Register();
Host.Load("Start");
string line;
// Ends on the quit command or when standard input runs out, as ReadLine then gives null.
while (!Host.quit && (line = Console.ReadLine()) != null)
{
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (w.Length == 0) continue;
	// Looked up for any command with a second word, though only click and show use the result.
	GameObject go = w.Length > 1 ? Host.Find(w[1]) : null;
	// A missing word, a number that does not parse and an unknown key name are reported as a bad
	// command; any other exception leaves the loop and ends the program.
	try
	{
		switch (w[0])
		{
			case "wait": Host.Run(Number(w[1])); break;
			case "click":
				// An object with no BoxCollider still gets the click, because the pattern matches
				// only a collider that exists and is disabled.
				if (go == null || !go.activeInHierarchy) Console.WriteLine("no active object " + w[1]);
				else if (go.GetComponent<BoxCollider>() is { enabled: false }) Console.WriteLine(w[1] + " has no collider to click");
				else go.SendMessage("OnClick");
				break;
			// Key names ignore case, so "space" gives KeyCode.Space.
			case "key": Host.Key(Enum.Parse<KeyCode>(w[1], true)); Host.Frame(); break;
			case "mouse": Host.Mouse(Number(w[1]), Number(w[2])); break;
			case "release": Host.Release(); break;
			case "cross": AMEvents.Ad.ClickCross(); break;
			case "show": Console.WriteLine(go == null ? "no object " + w[1] : Show(go)); break;
			case "list": Console.WriteLine(string.Join(" ", Host.Active.Select(g => g.name))); break;
			case "quit": Host.quit = true; break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
		}
	}
	catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
	{
		Console.WriteLine("bad command: " + line);
	}
}

// Invariant culture, so "0.5" means a half whatever the machine's locale.
static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

static string Show(GameObject go)
{
	string s = $"{go.name}: time {Time.realtimeSinceStartup:F2}, timeScale {Time.timeScale:F2}, active {go.activeInHierarchy}, position {go.transform.position}";
	UIWidget w = go.GetComponent<UIWidget>();
	if (w != null) s += $", alpha {w.alpha:F2}";
	if (w is UILabel l) s += $", text \"{l.text}\"";
	if (w is UITexture t) s += $", fill {t.fillAmount:F3}, width {t.width}";
	if (go.GetComponent<MeshRenderer>() is MeshRenderer r) s += $", color {r.material.color}";
	return s;
}
