using UnityEngine;

/// <summary>
/// Episode screen of scene Sn2: the sentences of episode Sn1.GetStoryNum(), one a line of Text/story*, shown one at a time.
/// </summary>
public class TextController : SingletonMonoBehaviour<TextController> {
	string[] sentences;
	int line;
	Choice choice;

	void Awake(){
		// Choice hides itself in its Start, after which FindObjectOfType no longer finds it.
		choice = SingletonMonoBehaviour<Choice>.Instance;
		sentences = (Resources.Load("Text/story" + Sn1.GetStoryNum()) as TextAsset).text.Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
	}

	void OnGUI () {
		float grid=Sn1.grid;
		float cx=Sn1.cx;

		GUIStyle btstyle = new GUIStyle("button");
		btstyle.fontSize = Sn1.msize;

		// Above Choice's row at grid*53.
		if (GUI.Button(new Rect(cx - grid* 28, grid* 34, grid * 64, grid * 16), sentences[line], btstyle)){
			if(line < sentences.Length - 1){
				SingletonMonoBehaviour<PFadeManager>.Instance.LoadLevel(0.9f, 0.5f);
			}else{
				choice.ShowChoice(Sn1.GetStoryNum());
			}
		}
	}

	// Runs while the page-turn overlay is opaque.
	public void FadeNext(){
		line++;
	}

	public void BackSent(){
		line--;
	}

	public void BackTitle(){
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Sn1", 0.5f);
	}

	public void StoryNext(){
		Sn1.SetStoryNum(Sn1.GetStoryNum() + 1);
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Sn2", 0.5f);
	}
}
