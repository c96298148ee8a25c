/*
 * Syncs the top and perspective camera toggles with a TopCam choice stored in PlayerPrefs, where a
 * stored 0 means top. It mirrors that choice into SwapCamStyle.currentCamStatic, with 0 for top
 * and 1 for perspective.
 */
using UnityEngine;
using UnityEngine.UI;

//для меню стилей
public class CameraToggle : MonoBehaviour {
    
	public Toggle toggleTop;
	public Toggle togglePer;

	void Awake () {

		if(PlayerPrefs.HasKey("TopCam")) {
			SwapCamStyle.currentCamStatic = (TopCam) ? 0 : 1;
		} else {
			// With no stored key, the perspective camera becomes the default.
			TopCam = false;
		}
		
		bool topChosen = SwapCamStyle.currentCamStatic == 0;

        toggleTop.isOn = true;
        togglePer.isOn = true;
        toggleTop.isOn = topChosen;
        togglePer.isOn = !topChosen;
    }

    public bool TopCam {
        get
        {
            return PlayerPrefs.GetInt("TopCam") == 0;
        }
        set
        {
            PlayerPrefs.SetInt("TopCam", (value) ? 0 : 1);
			PlayerPrefs.Save();
			SwapCamStyle.currentCamStatic = (value) ? 0 : 1;
        }
    }
}
