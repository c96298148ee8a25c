/*
 * Places pooled border pieces along both sides of the track, one per frame, forever. It alternates
 * left and right and moves one step along the track after each full pair.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//при запуске игры спавнит заборы
public class BorderGenerator : MonoBehaviour {

    public ObjectsPool Pool;
    [Range(0, 120)]
    public int width = 80;
    public long n = -5;
    [Range(0, 20)]
    public float step = 10;
    bool left = true;

    void Start() {
        StartCoroutine(Print());
    }
    IEnumerator Print() {
        while (true) {
            GameObject go = null;
            // When the pool has no free piece, it waits a frame and asks again.
            do {
                go = Pool.getRandomBorder();
                if (go == null) {
                    yield return new WaitForEndOfFrame();
                }
            } while(go == null);
            if (left) {
                // Both y and z are -n*step. With n starting at -5 and step 10, the first pair sits
                // at y=z=50 and the next at 40. n only grows after the right piece.
                go.transform.position =
                    new Vector3(-width, -n * step, -n * step);
            } else {
                go.transform.position =
                    new Vector3(width, -n * step, -n * step);
                n++;
            }
            left = !left;
            go.SetActive(true);
            yield return null;
        }
    }
}
