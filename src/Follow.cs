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
        // offset is added on the followed axes only; the others keep their position.
        transform.position = new Vector3(x ? target.position.x + offset.x : transform.position.x,
            y ? target.position.y + offset.y : transform.position.y, z ? target.position.z + offset.z : transform.position.z);
    }
}
