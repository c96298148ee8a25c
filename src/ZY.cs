using UnityEngine;

public class ZY : MonoBehaviour
{
    Vector3 pos;
    public Vector3 offset;
    // Update is called once per frame
    void Update()
    {
        pos = transform.position;
        // z copies y each frame, so depth order follows vertical position, shifted by offset.z.
        transform.position = new Vector3(pos.x, pos.y, pos.y + offset.z);
    }
}
