/*
 * Moves the camera smoothly toward a target each frame, taking its y and z directly but following
 * its x only loosely once the target is far from centre, with wider limits and slower damping
 * while the game is not running.
 */
using UnityEngine;

public class SmoothCamera2D : MonoBehaviour
{
    public Transform target;
    float inspectorDampTime;
    Camera camera;
    float ratio;

    public float dampTime = 0.15f;
    private Vector3 velocity = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        // Screen-shape factor: 1 on a 576 by 1024 portrait aspect and smaller on wider screens,
        // scaling the x thresholds below.
        ratio = 576f / 1024f / ((float) Screen.width / Screen.height);
        inspectorDampTime = dampTime;
        camera = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        if (target)
        {
            Vector3 transFormPos = transform.position;
            Vector3 targetPos = target.position;
            Vector3 point = camera.WorldToViewportPoint(target.position);
            // тут вычисляем разницу мира в координатах 
            Vector3 delta = target.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
            Vector3 destination = new Vector3();

            if (GameManager.instance.gameRunning)
            {
                // Inside 40 * ratio the camera re-centres on the target; beyond it only a fifth of
                // the excess is followed, so with ratio 1 and x = 50 the destination x is 40 + 10
                // / 5 = 42.
                destination =
                    new Vector3(
                        Mathf.Abs(targetPos.x) < 40 * ratio
                            ? transFormPos.x + delta.x
                            : (40 * ratio + (Mathf.Abs(targetPos.x) - 40 * ratio) / 5) * Mathf.Sign(targetPos.x),
                        targetPos.y, targetPos.z);
                dampTime = inspectorDampTime;
            }
            else
            {
                destination =
                    new Vector3(
                        Mathf.Abs(targetPos.x) < 60 * ratio
                            ? transFormPos.x + delta.x
                            : (60 * ratio + (Mathf.Abs(targetPos.x) - 60 * ratio) / 3) * Mathf.Sign(targetPos.x),
                        targetPos.y, targetPos.z);
                dampTime = 1;
            }

            transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
        }
    }
}
