// The Unity player's part: builds the scenes Sn1 and Sn2, runs frames and takes typed commands.
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	public static void Boot() {
		// Each scene is a builder that SceneManager.LoadScene runs after destroying every object
		// not kept. The Image sits under a GameObject named Canvas, so
		// GameObject.Find("Canvas/Image") reaches it.
		SceneManager.scenes["Sn1"] = () => {
			new GameObject("Image", new GameObject("Canvas")).AddComponent<Image>();
			var g = new GameObject("Sn1");
			g.AddComponent<Sn1>();
			g.AddComponent<AudioManager>();
		};
		SceneManager.scenes["Sn2"] = () => {
			new GameObject("Choice").AddComponent<Choice>();
			var g = new GameObject("Sn2");
			g.AddComponent<TextController>();
			g.AddComponent<PFadeManager>();
		};
		var f = new GameObject("FadeManager");
		f.AddComponent<FadeManager>();
		// Marked keep, LoadScene's sweep passes over it, so this one FadeManager lives on through
		// every scene switch.
		GameObject.DontDestroyOnLoad(f);
		SceneManager.LoadScene("Sn1");
	}

	public static void Wait(float seconds) {
		// With deltaTime fixed at 1/60, Wait(0.2f) runs about 12 frames and Wait(1.5f) about 90.
		// The loop ends early once Application.quit is set.
		for (float t = 0; t < seconds && !Application.quit; t += Time.deltaTime) Engine.Frame();
	}

	// Clicks the centre of the first button of the last frame whose text holds text, then shows one frame more.
	public static bool Click(string text) {
		// When nothing matches, List.Find returns the default tuple, whose text is null. Overlays
		// also carry null text, but the predicate never picks them.
		var b = GUI.drawn.Find(d => d.text?.Contains(text) == true);
		if (b.text == null) return false;
		GUI.click = b.rect.center;
		// Engine.Frame clears GUI.click after OnGUI, so the click lands in this first frame only.
		Engine.Frame();
		Engine.Frame();
		return true;
	}

	static void Main() {
		Boot();
		Wait(0.2f);
		for (string l; !Application.quit && (l = Console.ReadLine()) != null;) {
			// The limit of 2 keeps spaces inside the argument, so "click 1280 x 960" passes "1280
			// x 960". An empty line still gives a[0] as "" and falls through to the help text.
			var a = l.Trim().Split(' ', 2);
			var arg = a.Length > 1 ? a[1] : "";
			if (a[0] == "click") { if (!Click(arg)) Console.WriteLine("no button with " + arg); }
			else if (a[0] == "wait") Wait(float.Parse(arg, CultureInfo.InvariantCulture));
			else if (a[0] == "show") {
				Console.WriteLine($"{SceneManager.active}, {Screen.width} x {Screen.height}");
				foreach (var d in GUI.drawn) Console.WriteLine(d.text == null ? "overlay " + d.color : $"[{d.text.Replace("\n", " ")}]");
			}
			else if (a[0] == "quit") break;
			else Console.WriteLine("commands: click TEXT, wait SECONDS, show, quit");
		}
	}
}
