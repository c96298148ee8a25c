/*
 * At Start, creates an empty Points root. Every instTime seconds it then adds a child named
 * point_0, point_1 and so on at this object's current position, tracing its path.
 */
using UnityEngine;

//не юзал работает медленно - просто призрак = )
public class InstPoints : MonoBehaviour {
    GameObject Points;
    int i;
    public float instTime;
    void Start() {
        Points = new GameObject();
        Points.name = "Points";
        Points.transform.position = Vector3.zero;
        Inst();
    }
    void Inst() {
        var p = new GameObject();
        p.name = "point_" + i;
        p.transform.position = gameObject.transform.position;
        p.transform.parent = Points.transform;
        i++;
        Invoke("Inst", instTime);
    }
}
