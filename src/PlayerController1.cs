using UnityEngine;

//вешается на игрока, рядом с GameManager
public class PlayerController1 : MonoBehaviour, IMovable {

    public static PlayerController1 instance;
    private Rigidbody2D rb;

    void Awake() {
        instance = this;
    }

    void Start() {
        rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate() {
        if (GameManager.instance.gameRunning) {
            //движение вбок и вперед, сила и скорость из меню (Levels)
            rb.AddForce(new Vector2(Input.GetAxis("Horizontal"), -1) * Levels.playerMoveForce);
            rb.velocity = Vector3.ClampMagnitude(rb.velocity, Levels.playerMaxSpeed);
        }
    }

    void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.tag == "Env") {
            GameManager.instance.Fall();
        }
    }

    public void ClearTrails() {
        foreach (var trail in GetComponentsInChildren<TrailRenderer>()) {
            trail.Clear();
        }
    }

    public void Stop() {
        enabled = false;
    }
}
