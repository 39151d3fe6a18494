/*
 * Runs the title screen. Start writes first-run defaults, passes the saved SE volume to
 * AudioManager, sets the cover image and applies a resolution. OnGUI draws episode buttons that
 * set the shared story number and fade to scene Sn2, plus resolution and Exit buttons. Static
 * grid, cx and msize hold the layout unit, centre x and font size that Choice and PFadeManager
 * also read, and SetScreen recomputes them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Sn1 : MonoBehaviour {
  public static int story=0;

  /// <summary>
  /// One grid unit is a sixtieth of the screen height; at 600 px it is 10, so the layout scales
  /// with height.
  /// </summary>
  public static float grid = Screen.height/60f;

  public static float cx = Screen.width/2f;
  /// <summary>
  /// Font size is 1.6 grid units rounded; a 600 px height gives 16.
  /// </summary>
  public static int msize = Mathf.RoundToInt(1.6f * Screen.height/60);

  public static int GetStoryNum(){
    return story;
  }
  public static int SetStoryNum(int i){
    story=i;
    return story;
  }
	int setfirst;
	int width;
	int height;

	int sevolume;

	[SerializeField]
	private GUISkin buttonGuiSkin;

	[SerializeField]
	private GUISkin buttonGuiSkin2;

	private GUIStyle style;
	
	/// <summary>
	/// Widths of the resolution buttons, smallest first. Index i matches maru[i].
	/// </summary>
	private int[] size = { 640, 800, 1024, 1152, 1280, 0 };
	/// <summary>
	/// Prefixes for the five resolution buttons; SizeCheck marks the one whose width matches the
	/// screen with a bold circle.
	/// </summary>
	string[] maru = { "   ","   ","   ","   ","   " };

	void ScreenSize (int width, int height)
	{
		
	}

	void Start () {
		//初回なら初期設定を保存する。
		SetFirst();

		//SE音量
		sevolume=PlayerPrefs.GetInt("SeVolume");
		// Read after SetFirst, so a first run gets the default of 5.
		SingletonMonoBehaviour<AudioManager>.Instance.SaveSeVolume(sevolume);

    style = new GUIStyle ();
		style.normal.textColor = Color.white;
		style.fontSize = 16;

		Texture2D backgroundTex = Resources.Load("Image/cover01") as Texture2D;
		Image imageobj = GameObject.Find ("Canvas/Image").GetComponent<Image>();
		imageobj.sprite = Sprite.Create( backgroundTex, new Rect(0, 0, backgroundTex.width, backgroundTex.height), Vector2.zero );

		ScreenCheck();
		// SetFirst and ScreenCheck must run first, because they fill in the width and height used
		// here.
		SetScreen(width,height);
	}

	void Update () {
	}

	/// <summary>
	/// Falls back to 800x600 only when the current width matches no listed size; otherwise it keeps
	/// what SetFirst chose.
	/// </summary>
	void ScreenCheck(){
		for(int i=0; i<size.Length; i++){
			if(size[i]==Screen.width){
				break;
			}else if(i == size.Length - 1){
				width=800;
				height=600;
			}
		}
	}

	void SetScreen(int width,int height){
		bool fullscreen = false;
		int refreshRate = 60;
		Screen.SetResolution(width, height, fullscreen, refreshRate);

    // Computed from the requested height rather than Screen.height, because SetResolution does not
    // take effect immediately.
    grid = height/60f;
    cx = width/2f;
    msize = Mathf.RoundToInt(1.6f * height/60);
		
		
		// SizeCheck reads Screen.width, so it waits 0.1 s for the new resolution to be applied.
		Invoke ("SizeCheck", 0.1f );
	}
	
	void SizeCheck(){
		for (int i = 0; i < maru.Length; i++) {
			if(size[i]==Screen.width){
				maru[i]="<b>○</b> ";
			}else{
				maru[i]="   ";
				}
		}
	}

	void SetFirst(){
		setfirst=PlayerPrefs.GetInt("SetFirst");
		// Any value but 1 counts as a first run; GetInt returns 0 when the key is missing.
		if(setfirst!=1){
			PlayerPrefs.SetInt("Interval",3);
			PlayerPrefs.SetInt("SeVolume",5);
			PlayerPrefs.SetInt("SetFirst",1);
			width=800;
			height=600;
		}else{
			width=Screen.width;
			height=Screen.height;
		}
	}

  // *** onGUI ***
	void OnGUI () {

	GUIStyle btstyle = new GUIStyle("button");
	btstyle.fontSize = msize;
	btstyle.normal.textColor = new Color( 0.9f, 0.9f, 0.9f, 1f ) ;  // 通常時の文字色
	GUIStyle btstyle1 = new GUIStyle("button");
	btstyle1.fontSize = msize;
	btstyle1.normal.textColor = new Color( 0.6f, 0.6f, 0.6f, 1f ) ;  // 通常時の文字色

    if(GUI.Button(new Rect(cx - grid*2,grid*4,grid*30,grid*5),"第１話",btstyle)){
      // story is static, so the value survives loading Sn2 and later scenes can read it.
      story=1;
	SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("kachi");
      SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Sn2", 0.5f);
    }
    if(GUI.Button(new Rect(cx - grid*2,grid*10,grid*30,grid*5),"第２話",btstyle)){
	SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("kachi");
      story=2;
      SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Sn2", 0.5f);
    }
    //*** setting画面サイズ ***
		if (GUI.Button (new Rect(cx - grid*38,grid*28,grid*12,grid*5), maru[4]+"1280 x 960", btstyle)) {
			SetScreen(1280,960);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("kachi");
		}
		if (GUI.Button (new Rect(cx - grid*38,grid*34,grid*12,grid*5), maru[3]+"1152 x 864", btstyle)) {
			SetScreen(1152,864);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("kachi");

		}
		if (GUI.Button (new Rect(cx - grid*38,grid*40,grid*12,grid*5), maru[2]+"1024 x 768", btstyle)) {
			SetScreen(1024,768);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("kachi");
		}
		if (GUI.Button (new Rect(cx - grid*38,grid*46,grid*12,grid*5), maru[1]+"800 x 600"+"\n（標準）" , btstyle)) {
			SetScreen(800,600);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("kachi");
		}
		if (GUI.Button (new Rect(cx - grid*38,grid*52,grid*12,grid*5), maru[0]+"640 x 480", btstyle)) {
			SetScreen(640,480);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("kachi");
		}

    if (GUI.Button (new Rect(cx - grid*38,grid*4,grid*12,grid*5), "   Exit", btstyle)) {
      Application.Quit();
    }
	}
}
