/*
 * xUnit tests drive the game through the stub engine much as typed commands do, then read the last
 * frame's GUI.drawn list to check buttons, the overlay colour and the active scene.
 * GameObject.all, PlayerPrefs, Screen and Application are static and shared between tests, so the
 * constructor resets them before each one. Helpers such as Title, Open and ReadToEnd chain Boot,
 * Click and Wait into longer walks through the game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The jobs of shared/jobs.md, played through the start as a player would.
public class Jobs {
	public Jobs() {
		// This destroys every object, including the kept FadeManager, and empties the prefs file,
		// so each test starts as a first launch.
		foreach (var g in GameObject.all.ToList()) UnityEngine.Object.Destroy(g);
		PlayerPrefs.DeleteAll();
		(Screen.width, Screen.height, Application.quit) = (1024, 768, false);
	}

	static List<string> Buttons => GUI.drawn.Where(d => d.text != null).Select(d => d.text).ToList();
	/// <summary>
	/// Single throws when no button or several buttons carry the mark, so one mark is checked as a
	/// side effect.
	/// </summary>
	static string Marked => Buttons.Single(t => t.Contains("○"));
	/// <summary>
	/// This is null when no overlay was drawn, and SingleOrDefault throws when two were.
	/// </summary>
	static Color? Overlay => GUI.drawn.Where(d => d.text == null).Select(d => (Color?)d.color).SingleOrDefault();

	static void Title() {
		Program.Boot();
		Program.Wait(0.2f);
	}

	static void Open(string episode) {
		Title();
		Program.Click(episode);
		Program.Wait(1.5f);
	}

	// Leaves the end panel just opened.
	static void ReadToEnd() {
		// Each round waits out any fade, then clicks the last button, which is the current
		// sentence, until Back appears. The cap of 9 rounds keeps an episode that never ends from
		// looping forever.
		for (int i = 0; i < 9 && !Buttons.Contains("Back"); i++) { Program.Wait(1.5f); Program.Click(Buttons.Last()); }
	}

	[Fact]
	public void J1_TitleOnFirstStart() {
		Title();
		// A first start is expected to write Interval 3, SeVolume 5 and SetFirst 1, and to open at
		// 800 x 600.
		Assert.Equal((3, 5, 1), (PlayerPrefs.GetInt("Interval"), PlayerPrefs.GetInt("SeVolume"), PlayerPrefs.GetInt("SetFirst")));
		Assert.Equal((800, 600), (Screen.width, Screen.height));
		Assert.Equal(800, GameObject.Find("Canvas/Image").GetComponent<Image>().sprite.texture.width);
		Assert.StartsWith("<b>○</b> 800 x 600", Marked);
	}

	[Theory, InlineData(1152, 1152), InlineData(1366, 800)]
	public void J1_TitleOnLaterStartKeepsOnlyListedWidth(int width, int kept) {
		PlayerPrefs.SetInt("SetFirst", 1);
		Screen.width = width;
		Title();
		Assert.Equal(kept, Screen.width);
		Assert.StartsWith("<b>○</b> " + kept, Marked);
	}

	[Fact]
	public void J2_WindowSize() {
		Title();
		var output = new StringWriter();
		Console.SetOut(output);
		Program.Click("1280 x 960");
		// SeVolume 5 reaches PlayOneShot as 0.5. The mark stays on 800 because the resolution only
		// applies in Screen.Apply at the start of the next frame.
		Assert.Equal("SE kachi volume 0.5", output.ToString().Trim());
		Assert.Equal((16f, 640f, 26), (Sn1.grid, Sn1.cx, Sn1.msize));
		Assert.StartsWith("<b>○</b> 800", Marked);
		Program.Wait(0.2f);
		Assert.Equal((1280, 960), (Screen.width, Screen.height));
		Assert.StartsWith("<b>○</b> 1280", Marked);
	}

	[Theory, InlineData("第１話", 1), InlineData("第２話", 2)]
	public void J3_ChooseEpisodeFadesToIt(string episode, int story) {
		Title();
		Program.Click(episode);
		Program.Click(episode);
		var frames = new List<(string scene, Color? overlay, GameObject sn2)>();
		// 78 frames, 1.3 seconds at 60 a second, each recording the active scene, the overlay and
		// the Sn2 object.
		for (int i = 0; i < 78; i++, Engine.Frame()) frames.Add((SceneManager.active, Overlay, GameObject.Find("Sn2")));
		// Sn2 must be built exactly once during the fade.
		Assert.Single(frames.Where(f => f.sn2 is not null).Select(f => f.sn2).Distinct());
		Assert.Equal(1f, frames.Max(f => f.overlay?.a));
		Assert.All(frames, f => Assert.True(f.overlay is null or { r: 0, g: 0, b: 0 }));
		// The scene must switch between 0.7 and 0.8 seconds in, that is between frame 42 and frame
		// 48.
		Assert.InRange(frames.FindIndex(f => f.scene == "Sn2") / 60f, 0.7f, 0.8f);
		Assert.Null(Overlay);
		Assert.Equal(story, Sn1.story);
		Assert.Equal(File.ReadLines($"Resources/Text/story{story}.txt").First(), Buttons.Single());
	}

	[Fact]
	public void J4_ReadEpisode() {
		Open("第１話");
		Program.Click("一つ目");
		Program.Click("一つ目");
		// Waits up to 60 frames, one second, for the sentence to change, then expects the overlay
		// still almost opaque.
		for (int i = 0; i < 60 && Buttons.Last().Contains("一つ目"); i++) Engine.Frame();
		Assert.Contains("二つ目", Buttons.Last());
		Assert.True(Overlay is { r: 0.9f, a: > 0.95f });
		Program.Wait(1.5f);
		Assert.Contains("二つ目", Buttons.Last());
		ReadToEnd();
		Assert.Contains("三つ目", Buttons.Last());
		// SkipLast(1) drops the sentence button, which is drawn after the three panel buttons.
		Assert.Equal(["Back", "Title", "Next"], Buttons.SkipLast(1));
	}

	[Fact]
	public void J5_EndPanel() {
		Open("第１話");
		ReadToEnd();
		Program.Click("Back");
		Assert.Contains("Back", Buttons);
		Program.Wait(0.5f);
		Program.Click("Back");
		Assert.Contains("二つ目", Buttons.Single());
		ReadToEnd();
		Program.Wait(0.5f);
		Program.Click("Next");
		Program.Wait(1.5f);
		Assert.Equal("第２話　一つ目の文。", Buttons.Single());
		ReadToEnd();
		// Episode 2's end panel is expected to offer no Next.
		Assert.DoesNotContain("Next", Buttons);
		Program.Wait(0.5f);
		Program.Click("Title");
		Program.Wait(1.5f);
		Assert.Equal("Sn1", SceneManager.active);
		Assert.Contains("第１話", Buttons);
	}

	[Fact]
	public void J6_ExitCarriesNoMarkAndQuits() {
		Title();
		Program.Click("640 x 480");
		Program.Wait(0.2f);
		Assert.StartsWith("<b>○</b> 640", Marked);
		Program.Click("Exit");
		Assert.True(Application.quit);
	}

	[Fact]
	public void J7_SingletonLookup() {
		var error = new StringWriter();
		Console.SetError(error);
		Program.Boot();
		// Boot builds only Sn1, so looking up TextController finds nothing, logs an error and
		// gives null.
		Assert.Null(SingletonMonoBehaviour<TextController>.Instance);
		Assert.Contains("TextController", error.ToString());
		Assert.Contains("is nothing", error.ToString());
		var audio = SingletonMonoBehaviour<AudioManager>.Instance;
		Assert.Same(GameObject.Find("Sn1").GetComponent<AudioManager>(), audio);
		SceneManager.LoadScene("Sn1");
		// After a reload, Instance must follow the new AudioManager rather than the destroyed one.
		Assert.NotSame(audio, SingletonMonoBehaviour<AudioManager>.Instance);
		Assert.Same(GameObject.Find("Sn1").GetComponent<AudioManager>(), SingletonMonoBehaviour<AudioManager>.Instance);
	}
}
