/*
 * Plays a page-turn overlay. It fades a grey box in over the text area, calls
 * TextController.FadeNext while the box is fully opaque, then fades the box out. LoadLevel builds
 * a white texture the first time it is needed, and GUI.color tints it to the chosen grey at draw
 * time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class PFadeManager : SingletonMonoBehaviour<PFadeManager> {

  private Texture2D blackTexture;
  private float fadeAlpha = 0;
  private bool isFading = false;
  /// <summary>
  /// Grey level used until LoadLevel passes its own color value.
  /// </summary>
  private float fcolor = 0.9f;

  // 描画
	public void OnGUI(){
    if (isFading == false)return;
   
    float grid=Sn1.grid;
    float cx=Sn1.cx;
   
      GUI.color = new  Color (fcolor, fcolor, fcolor, fadeAlpha);
      // At 800x600, grid is 10 and cx is 400, so the box spans x 120 to 760 and y 0 to 480.
      GUI.DrawTexture (new Rect(cx - grid* 28,0, grid*64,grid*48),
      blackTexture);
      
}

  // Public
  public void LoadLevel (float color, float interval){
  // One page turn at a time, so a second click cannot turn two pages.
  if (isFading)return;
  OnGUI();

  // color is the overlay's grey level: 0.9 tints it light grey.
  fcolor=color;

	// The texture is built once and reused; its white pixels let GUI.color control both the grey
	// level and the alpha.
	if (blackTexture == null){
	blackTexture = new Texture2D(32, 32, TextureFormat.ARGB32, false);
		for (int y = 0; y < blackTexture.height; y++){
			for (int x = 0; x < blackTexture.width; x++){
				blackTexture.SetPixel(x, y, Color.white);
			}
		}
		blackTexture.Apply();
	}


		StartCoroutine(TransScene(color, interval));

	}

  // IEnumerator
	private IEnumerator TransScene (float color, float interval){
		isFading = true;

    // 徐々に暗く
    var time = 0f;
    while (time <= interval){
      fadeAlpha = Mathf.Lerp (0f, 1f, time / interval);
      time += Time.deltaTime;
      yield return 0;
    }

    // 暗転中の処理
    time = 0f;
    while (time <= interval / 2){
      time += Time.deltaTime;
      yield return 0;
    }

	// Runs after the fade-in and half an interval of hold, while the overlay is opaque, so the
	// content change happens behind it.
	SingletonMonoBehaviour<TextController>.Instance.FadeNext();

    // 徐々に明るく
    time = 0f;
    while (time <= interval){
      fadeAlpha = Mathf.Lerp (1f, 0f, time / interval);
      time += Time.deltaTime;
      yield return 0;
    }

    isFading = false;
	}
}
