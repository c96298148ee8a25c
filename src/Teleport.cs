/*
 * Returns enemies touching this trigger to a random point between two spawn points and calls their
 * Respawn.
 */
using UnityEngine;

public class Teleport : MonoBehaviour
{
    public Transform spawnPoint0, spawnPoint1;

    float spawnPoint0X;
    float spawnPoint1X;


    // Use this for initialization
    void Start()
    {
        // Only x is cached here; y is read live at each spawn, so vertical moves of the spawn
        // points still count.
        spawnPoint0X = spawnPoint0.position.x;
        spawnPoint1X = spawnPoint1.position.x;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "FastEnemy" || other.tag == "SlowEnemy")
        {
            Spawn(other.gameObject);
            other.GetComponent<EnemyController>().Respawn();
        }
    }

    void Spawn(GameObject go)
    {
        go.transform.position = Vector2.Lerp(new Vector2(spawnPoint0X, spawnPoint0.position.y), new Vector2(spawnPoint1X, spawnPoint1.position.y), Random.value);
		go.SetActive(true);

    }
}
