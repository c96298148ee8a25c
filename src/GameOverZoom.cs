/*
 * On game over or finish, slows time and zooms the main orthographic camera toward the player over
 * real time. It then renders a second camera into a RenderTexture and copies that into a
 * Texture2D. The texture is shown as a sprite and can be shared.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

//вешается на камеру
public class GameOverZoom : MonoBehaviour {

    public float zoomedCameraSize;
    public float screenshotDelay = 0.25f;
    public float gameOverDelay = 0.5f;
    public float zoomSpeed;
    public float zoomTimeScale;
    public bool dontFollow;
    public Text scores;
    public Text top;
    private Transform tran, target;
    public Camera screenshotCamera;
    public RenderTexture screenshot;
    public GameObject screenshotPreview;
    public Image screenshotImage;
    Texture2D texture;

    void Start() {
        tran = GetComponent<Transform>();
    }

    //для событий проигрыша и финиша
    public void StartZoom() {
        target = PlayerController1.instance.transform;
        StartCoroutine(DoZoom());
    }

    IEnumerator DoZoom() {
        Time.timeScale = zoomTimeScale;
        yield return new WaitForEndOfFrame();
        float camSize = Camera.main.orthographicSize;
        Vector3 pos = tran.position;
        // t advances with unscaled time, so the zoom lasts 1/zoomSpeed real seconds whatever
        // zoomTimeScale is. For example, zoomSpeed 2 finishes in half a second.
        float t = 0f;

        while (t < 1f) {
            t += zoomSpeed * Time.unscaledDeltaTime;
            Camera.main.orthographicSize = Mathf.Lerp(camSize, zoomedCameraSize, t);
            if (!dontFollow) {
                Vector3 newPos = Vector3.Lerp(pos, target.position, t);
                // Keeps the camera's own z, so only x and y follow the player.
                newPos.z = pos.z;
                tran.position = newPos;
            }
            yield return null;
        }
        Time.timeScale = 1;
        // WaitForSeconds counts scaled time, which is back at 1 here.
        yield return new WaitForSeconds(screenshotDelay);
        StartCoroutine(TakeScreenshot());
    }
    IEnumerator TakeScreenshot() {
        yield return new WaitForEndOfFrame();
        int width = screenshot.width, height = screenshot.height;
        texture = new Texture2D(width, height, TextureFormat.RGB24, false);
        screenshotCamera.enabled = true;
        screenshotCamera.Render();
        screenshotCamera.enabled = false;
        // ReadPixels copies from the active RenderTexture, so screenshot is made active just for
        // the copy and cleared after.
        RenderTexture.active = screenshot;
        texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        texture.Apply();
        RenderTexture.active = null;
        screenshotImage.sprite = Sprite.Create(texture, new Rect(0, 0, width, height), Vector2.zero);
        yield return null;
    }

    public void ShareScreenShot() {
        NPBinding.Sharing.ShareImage("My top is \n#RallyRacingDrift\nhttp://store.example/rally", texture, null, null);
    }
}
