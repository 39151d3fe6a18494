/*
 * Shows an end-of-story menu with Back, Title and Next buttons that call TextController.
 * ShowChoice opens it, clicks are ignored for a short delay, and each accepted click hides the
 * menu again.
 */
using UnityEngine;

public class Choice : SingletonMonoBehaviour<Choice> {
	int story;
    [SerializeField]
    private GUISkin buttonGuiSkin;

    [SerializeField]
    private GUISkin buttonGuiSkin2;
	void Start(){
	gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Frame counter that gates the buttons: clicks count only above 1000. Starting at 1000 leaves
	/// the buttons locked until Update has run once.
	/// </summary>
	int resttime=1000;
	
	void Update () {
		resttime++;
	}
	
	public void ShowChoice (int i){
	story = i;
	// Update must then add 31 frames (970 to 1001) before any button responds, and Update only
	// counts while the menu is active.
	resttime = 970;
	
	gameObject.SetActive(true);	
		}
	
    void OnGUI () {
		float grid=Sn1.grid;
		float cx=Sn1.cx;
		int msize=Sn1.msize;

		GUIStyle btstyle = new GUIStyle("button");
		btstyle.fontSize = msize;
		btstyle.normal.textColor = new Color( 0.9f, 0.9f, 0.9f, 1f ) ;  // 通常時の文字色
		GUIStyle btstyle1 = new GUIStyle("button");
		btstyle1.fontSize = msize;
		btstyle1.normal.textColor = new Color( 0.6f, 0.6f, 0.6f, 1f ) ;  // 通常時の文字色

		if (GUI.Button(new Rect(cx + grid* 0, grid* 53, grid * 8, grid * 6),"Back",btstyle)){
		if(resttime > 1000){
			SingletonMonoBehaviour<TextController>.Instance.BackSent();
			gameObject.SetActive(false);
			}
		}
		if (GUI.Button(new Rect(cx + grid* 12, grid* 53, grid * 8, grid * 6),"Title",btstyle)){
		if(resttime > 1000){
			SingletonMonoBehaviour<TextController>.Instance.BackTitle();
			gameObject.SetActive(false);
			}
		}
		// Next is drawn only when story is below 2; for story 2 or higher the button does not
		// exist.
		if (story < 2 && GUI.Button(new Rect(cx + grid* 24, grid* 53, grid * 8, grid * 6),"Next",btstyle)){
		if(resttime > 1000){
			SingletonMonoBehaviour<TextController>.Instance.StoryNext();
			gameObject.SetActive(false);
			}
		}
	}
}
