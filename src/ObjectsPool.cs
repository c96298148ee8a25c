using UnityEngine;
using System.Collections.Generic;
using System.Linq;

//пул заборов для BorderGenerator
public class ObjectsPool : MonoBehaviour {

    public GameObject[] borders;
    //сколько копий каждого забора
    public int count = 10;
    //на каком расстоянии над камерой забор возвращается в пул
    public float returnDistance = 100;
    List<GameObject> pool = new List<GameObject>();

    void Start() {
        foreach (var border in borders) {
            for (int i = 0; i < count; i++) {
                var go = Instantiate(border);
                go.SetActive(false);
                pool.Add(go);
            }
        }
    }

    void Update() {
        float top = Camera.main.transform.position.y + returnDistance;
        foreach (var go in pool) {
            if (go.activeSelf && go.transform.position.y > top) {
                go.SetActive(false);
            }
        }
    }

    // A random border that is not in use, or null when all are out.
    public GameObject getRandomBorder() {
        var free = pool.Where(go => !go.activeSelf).ToList();
        return free.Count > 0 ? free[Random.Range(0, free.Count)] : null;
    }
}
