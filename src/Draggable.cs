/*
 * Horizontal swipe carousel. Drag events add up a target offset in delta, the end of a drag snaps
 * it to a whole item index curent, and Update damps the rect toward that offset. Update also fades
 * the page dots by distance and ties the audio volume to the slide speed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//слайдер для выбора тачек
public class Draggable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

    //размер списка(сколько тачек)
    public int size;
    public CanvasScaler canvasScaler;
    public RectTransform canvas;
    float delta;
    public float floatValue;
    public float dampTimeDrag = 0.1f;
    public float dampTimeDrop = 0.5f;
    [SerializeField]
    Vector3 velocity;
    Vector3 startPos;
    float width;
    //текущая позиция механизма
    public int curent;
    //спаенры
    public Image[] dots;
    private RectTransform rectTransform;
    private float dampTime = 0.01f;
    float screenToCanvas;

    //звук
    public AudioSource audioSource;
    public float velocityToVolume;
    public float audioDampTime;
    float volumeVelocity;

    void Start () {
        rectTransform = GetComponent<RectTransform>();
        // width is the negative canvas width, so item k sits at offset k*width and higher indices
        // slide the panel left.
        width = -canvas.rect.width;
        // Converts pointer pixels to canvas units, since drag deltas arrive in screen pixels.
        screenToCanvas = canvas.rect.width / (Screen.width);
        startPos = rectTransform.anchoredPosition;
        delta = curent * width;
    }

    public void OnBeginDrag(PointerEventData eventData) {
        dampTime = dampTimeDrag;
    }
    public void OnDrag(PointerEventData eventData) {
        delta += eventData.delta.x * screenToCanvas;
    }
    public void OnEndDrag(PointerEventData eventData) {
        dampTime = dampTimeDrop;
        bool moved = false;
        // Moves to the next item when the drag lies between 0.1 and 1 item widths past the current
        // one. Example: width -1000 and curent 0 advance for delta between -100 and -1000. Setting
        // moved stops the check below from undoing the move.
        if (delta < (curent + 0.1f) * width && delta > (curent + 1) * width && !moved && curent < size-1) {
                curent++;
                moved = true;
            }
        // Mirror of the check above: moving back needs delta between (curent-1)*width and
        // (curent-0.1)*width. With width -1000 and curent 2, a delta between -1000 and -1900 steps
        // back to item 1.
        if (delta < (curent - 1f) * width && delta > (curent - 0.1f) * width && !moved && curent > 0) {
                curent--;
                moved = true;
            }
        // In every case delta snaps back to the exact offset of curent, so a short or overlong
        // drag still settles on an item.
        delta = width * curent;
    }
    
    private void Update() {
        if (transform.position.x != width * curent) {
            rectTransform.anchoredPosition = Vector3.SmoothDamp(rectTransform.anchoredPosition, new Vector2(startPos.x + delta, rectTransform.anchoredPosition.y), ref velocity, dampTime);
        }
            // For an anchored x of k*width, floatValue is -k. Dot i then gets alpha 1-|i-k|: full
            // at the current item and zero one item away.
            floatValue = (rectTransform.anchoredPosition.x / width) * -1f;
            for (int i = 0; i < size; i++) {
            float t = 1 - Mathf.Abs(floatValue + i);
            dots[i].color = new Color(1, 1, 1, t);
        }
        if (audioSource) {
            // Volume eases toward the horizontal slide speed divided by velocityToVolume. It is
            // loud while sliding and falls toward silence at rest.
            audioSource.volume = Mathf.SmoothDamp(audioSource.volume, (Mathf.Abs(velocity.x) / velocityToVolume), ref volumeVelocity , audioDampTime);
        }
    }
}
