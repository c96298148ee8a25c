/*
 * The static firstRun flag is false after the first Awake in the process, so every later instance
 * destroys cg at once. StartFade fades the image and text out, but only when this object has no
 * CanvasGroup of its own.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

//вешается на новость
//появляется при запуске игры
//исчезает при первом входе в панстор
public class AwakeFirstRun : MonoBehaviour {
	
	static bool firstRun = true;
	public CanvasGroup cg;
	Image image;
	Text text;
	
	void Awake () {
		image = GetComponent<Image>();
        text = GetComponentInChildren<Text>();
        if (firstRun) {
			firstRun = false;
		} else {
			DestroyImmediate(cg);
		}
	}

    public void StartFade() {
        if (!gameObject.GetComponent<CanvasGroup>()) {
            StartCoroutine(Fade());
        }
    }
    IEnumerator Fade() {
        float alpha = 1f;
        // Alpha drops by 0.2 from 1 every 0.1 s of scaled time. The bound of -0.2 rather than 0
        // lets the step near zero still be drawn.
        while (alpha > -0.2) {
            image.color = new Color(1, 1, 1, alpha);
            text.color = new Color(.169f, .184f, .259f, alpha);
            yield return new WaitForSeconds(0.1f);
            alpha -= 0.2f;
        }
    }
}
