/*
 * Fades the whole screen to black over interval seconds, holds dark for half an interval, loads
 * the named scene, then fades back in. OnGUI draws a tinted full-screen texture only while the
 * fade runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class FadeManager : SingletonMonoBehaviour<FadeManager> {

  /// <summary>
  /// White texture tinted black through GUI.color, so only fadeAlpha sets how dark it looks.
  /// </summary>
  private Texture2D blackTexture = Texture2D.whiteTexture;
  private float fadeAlpha = 0;
  private bool isFading = false;

  // 描画
	public void OnGUI(){
    if (isFading == false)return;

    GUI.color = new Color (0, 0, 0, fadeAlpha);
    GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height),
      blackTexture);
	}

  // Public
  public void LoadLevel (string scene, float interval){
		// One transition at a time, so a second click cannot load the scene twice.
		if (isFading)return;
		StartCoroutine(TransScene(scene, interval));
	}

  // IEnumerator
	private IEnumerator TransScene (string scene, float interval){
		isFading = true;

    // 徐々に暗く
    var time = 0f;
    // With interval 0.5, the fade-out takes about 0.5 s, the hold 0.25 s and the fade-in 0.5 s, so
    // about 1.25 s in total.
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

    SceneManager.LoadScene (scene);

    // 徐々に明るく
    time = 0f;
    while (time <= interval){
      fadeAlpha = Mathf.Lerp (1f, 0f, time / interval);
      time += Time.deltaTime;
      yield return 0;
    }

    // Cleared only after the fade-in ends, so LoadLevel refuses new requests for the whole
    // sequence.
    isFading = false;
	}
}
