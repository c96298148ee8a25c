using UnityEngine;

//camSystems
//вешается на камеру лежит на ней по дефолту
public class Follow : MonoBehaviour {
    public Transform target;
    public Vector3 offset;
    public bool x;
    public bool y;
    public bool z;

    void Update() {
        // offset is added on every axis. On an axis that isn't followed, a nonzero offset adds up
        // each frame, so keep it zero there.
        transform.position = new Vector3(x ? target.position.x : transform.position.x,
            y ? target.position.y : transform.position.y, z ? target.position.z : transform.position.z) + offset;
    }
}
