using UnityEngine;
using System.Linq;

//вешается на бота
public class EnemyController : MonoBehaviour, IMovable {

    public bool debug;
    private bool fastEnemy = true;
    //максимальная скорость
    public float fastMaxSpeed = 10;
    public bool moveToPoints;
    //следуют от точки к точке
    public bool AI;
    //используют инфу о дистанции
    [Range(0.5f, 1.5f)]
    [Tooltip("1 - not random")]
    public float randomSpeedMultiplier = 1f;
    //регулярный множитель маскимальной скорости
    public float fastMoveForce;
    //регулярный множитель разгона
    private float turnSpeed = 1;
    //поворачиваемость
    private Transform tran;
    private Rigidbody2D rb;
    //целевой угол
    private float targetAngle;
    private Vector2 velocity;
    private TrailRenderer trail;
    private float playerWidth;
    //длина коллайдера + множитель регулярности
    private float playerHeight;
    //викакнуть если нет указаной группы точек
    public Transform path;
    public Transform[] points;
    private int iTarget;
    //цель ботам - см скрипт ПоинтЕндТаймер
    public LayerMask rayLayerMask;
    //магия облет, для триггер зон нужна зурне
    public float raySize = 10;
    private bool hiden;
    //"скрыт"
    public int aiUpdateRate = 5;
    //как часто проверяется инфобхода
    private int rateCount;
    private AudioSource audioSource;
    private float targetDistance;
    private float dist = 1000000f;
    public Transform model;

    private void Awake() {
        // model must be assigned, because this call reaches model without a null check.
        SetModelAngle(0);
    }

    void Start () {
        // Random start in [0, aiUpdateRate) so bots don't all run their first raycast on the same
        // trigger tick.
        rateCount = Random.Range(0, aiUpdateRate);
        // Finish records bot places by these tags.
        tag = (fastEnemy) ? "FastEnemy" : "SlowEnemy";
        tran = GetComponent<Transform>();
        rb = GetComponent<Rigidbody2D>();
        trail = GetComponent<TrailRenderer>();
        audioSource = GetComponent<AudioSource>();
        playerWidth = GetComponent<BoxCollider2D>().bounds.extents.x;
        playerHeight = GetComponent<BoxCollider2D>().bounds.extents.y;
        // Speed and force each get their own random factor between randomSpeedMultiplier and 1.
        // Example: 0.8 gives 0.8-1, and 1.2 gives 1-1.2.
        fastMaxSpeed = fastMaxSpeed *
            Random.Range((randomSpeedMultiplier < 1) ? randomSpeedMultiplier : 1f,
                        (randomSpeedMultiplier > 1) ? randomSpeedMultiplier : 1f);
        //множители рандома
        fastMoveForce = fastMoveForce *
            Random.Range((randomSpeedMultiplier < 1) ? randomSpeedMultiplier : 1f,
                        (randomSpeedMultiplier > 1) ? randomSpeedMultiplier : 1f);
        if (path) {
            // Skip(1) drops the path's own Transform, which GetComponentsInChildren returns first.
            // The rest, in hierarchy order, are the waypoints.
            points = path.GetComponentsInChildren<Transform>().Skip(1).ToArray();
        }
        //получения подчиненных точек
    }

    private void FixedUpdate() {
        if (moveToPoints && iTarget < points.Length) {
            Vector2 point = transform.position, destination = points[iTarget].position;
            targetDistance = Vector2.Distance(point, destination);
            // 0 when the point lies straight ahead (lower y), +1.2 when it is level to the right,
            // -1.2 when it is level to the left.
            targetAngle = ((Mathf.Atan2(point.x - destination.x, point.y - destination.y) * -2f / Mathf.PI) * 1.2f);
            //назначеие целевого угла
            if (targetDistance < 5||point.y<destination.y) iTarget++;
            //взять следующую точку
        } else if(moveToPoints) {
            // After the last point the bot steers straight and FixedUpdate stops, so no more
            // thrust is applied.
            targetAngle = 0f;
            enabled = false;
        } 
            

        if (fastEnemy && !hiden) {
            //движение вбок и вперед
            rb.AddForce(new Vector2(targetAngle* turnSpeed, (-1f + Mathf.Abs(targetAngle))) * fastMoveForce);
            rb.velocity = Vector3.ClampMagnitude(rb.velocity, fastMaxSpeed);
        }

        if(model != null) {
            // Heading in quarter turns: moving straight down gives 0 and sideways gives ±1.
            // SetModelAngle ignores values outside [-1, 1], so moving upward keeps the last pose.
            SetModelAngle(Mathf.Atan2(rb.velocity.x, -rb.velocity.y) * Mathf.Rad2Deg / 90);
        }
    }

    public void SetModelAngle(float f) {
        if (f >= -1 && f <= 1) {
            float x = 45f * Mathf.Cos(f * Mathf.PI / 2);
            // f 0 gives x 45, y 180, z 0. f 1 gives x 0, y 90, z -45.
            float y = Mathf.Lerp(270, 90, (Mathf.Sin(f * Mathf.PI / 2) + 1) / 2);
            float z = -45f * Mathf.Sin(f * Mathf.PI / 2);
            model.localRotation = Quaternion.Euler(x, y, z);
        }
    }

    public void Respawn() {
        hiden = false;
        GetComponent<Collider2D>().isTrigger = false;
        enabled = true;
    }
    //при попадании в хартбит
    public void Hide() {
        hiden = true;
        rb.velocity = Vector2.zero;
        // A trigger collider lets others pass through. Respawn restores collision and enables the
        // component.
        GetComponent<Collider2D>().isTrigger = true;
        enabled = false;
    }

    void OnTriggerStay2D(Collider2D other) {
        if (AI && other.tag == "Env") {
            //нужные тэги
            if (rateCount > aiUpdateRate) {
                // или логика поиска препятствия
                Vector2 tr = transform.position;
                // Three rays point toward -y from the left edge, the centre and the right edge,
                // with the side rays tilted outward. An obstacle on the left steers right (+1),
                // which wins over one on the right (-1).
                bool right = Physics2D.Raycast(new Vector2(tr.x + playerWidth, tr.y), -new Vector2(-0.1f, 1), raySize, rayLayerMask);
                bool mid = Physics2D.Raycast(new Vector2(tr.x, tr.y), -Vector2.up, raySize, rayLayerMask);
                bool left = Physics2D.Raycast(new Vector2(tr.x - playerWidth, tr.y), -new Vector2(0.1f, 1), raySize, rayLayerMask);
                if (!right && !mid && !left) {
                    targetAngle = 0f;
                }
                if (left) {
                    targetAngle = 1f;
                } else if (right) {
                    targetAngle = -1f;
                }
                rateCount = 0;
            }
            // The rays run again once rateCount has grown past aiUpdateRate.
            rateCount++;
        }

    }
    
    private void OnCollisionEnter2D(Collision2D coll) {
        // Hitting an "Env" collider hides the bot.
        if (coll.gameObject.tag == "Env") {
            if (audioSource) {
                audioSource.Play();
            }
            Hide();
        }
    }

    public void Stop() {
        enabled = false;
    }
}
