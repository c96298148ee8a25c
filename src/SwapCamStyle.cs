/*
 * Switches a camera between preset setups in camSettings, applying each preset's local position,
 * rotation, projection and size, and saving whether the current one is orthographic in
 * PlayerPrefs. The static currentCamStatic outlives this component, so Start re-applies an earlier
 * choice through Set, while a first run just records the inspector choice.
 */
using System;
using UnityEngine;


public class SwapCamStyle : MonoBehaviour
{

    public Camera cam;

    public CamTypeEnum currentCam;

    [Serializable]
    public class CamType
    {
        [HideInInspector] public string name;
        public CamTypeEnum projection;
        public Vector3 pos;
        public Vector3 rot;
        public float fieldOfView;
    }

    /// <summary>
    /// -1 means no preset has been chosen yet.
    /// </summary>
    public static int currentCamStatic = -1;

    public CamType[] camSettings;


    public Transform camPoint;

    public enum CamTypeEnum
    {
        Orthographic, Perspective
    }

    public void SetType(int i)
    {
        // Does nothing only when i is already current in both the static and the instance field.
        if (currentCamStatic != i || (int)currentCam != i)
        {
            currentCamStatic = i;
            currentCam = (CamTypeEnum)i;
            // Moves the camera only by the z gap between presets 0 and 1, forward or back
            // depending on the new projection, while camPoint takes the preset position outright.
            cam.transform.localPosition =
                cam.transform.localPosition +
                (camSettings[i].projection == CamTypeEnum.Orthographic ? new Vector3(0, 0, 
            camSettings[0].pos.z - camSettings[1].pos.z) : new Vector3(0, 0, 
            -(camSettings[0].pos.z - camSettings[1].pos.z)));
            camPoint.localPosition = camSettings[i].pos;
            cam.transform.localEulerAngles = camSettings[i].rot;
            cam.orthographic = camSettings[i].projection == CamTypeEnum.Orthographic;
            cam.fieldOfView = camSettings[i].fieldOfView;
            // fieldOfView serves as both the perspective angle and the orthographic size.
            cam.orthographicSize = camSettings[i].fieldOfView;

            TopCam = camSettings[i].projection == CamTypeEnum.Orthographic;
        }
    }

    private void Set(int i)
    {
        currentCamStatic = i;
        currentCam = (CamTypeEnum)i;
        cam.transform.localPosition = camSettings[i].pos;
        camPoint.localPosition = camSettings[i].pos;
        cam.transform.localEulerAngles = camSettings[i].rot;
        cam.orthographic = camSettings[i].projection == CamTypeEnum.Orthographic;
        cam.fieldOfView = camSettings[i].fieldOfView;
        cam.orthographicSize = camSettings[i].fieldOfView;

        TopCam = camSettings[i].projection == CamTypeEnum.Orthographic;
    }

    public void SetNextType()
    {
        // Wraps to 0 after the last preset; since currentCam already equals the new index, SetType
        // goes ahead only when currentCamStatic differs.
        currentCam = (int)currentCam == camSettings.Length - 1 ? 0 : currentCam + 1;
        SetType((int)currentCam);
    }

    void Start()
    {
        if (currentCamStatic == -1)
        {
            currentCamStatic = (int)currentCam;
        }
        else
        {
            Set(currentCamStatic);
        }
    }

    public bool TopCam
    {
        get { return PlayerPrefs.GetInt("TopCam") == 0; }
        set
        {
            PlayerPrefs.SetInt("TopCam", value ? 0 : 1);
            PlayerPrefs.Save();
            // Overwrites the static index with 0 for orthographic and 1 otherwise.
            currentCamStatic = value ? 0 : 1;
        }
    }
}
