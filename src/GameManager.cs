/*
 * Runs one race session as a static singleton. It counts the race time, handles pausing, finishing
 * and falling by firing UnityEvents for the UI, and allows one ad-backed continue followed by a
 * short invulnerability window. gameRunning gates the timer and most transitions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

//вешается на PlayerController1
//главный менеждер игровой сессии
//контакты с баннерами в нем
public class GameManager : MonoBehaviour {

    public static GameManager instance;
    //синглтон сессии
    #region useInspector
    public PlayerController1 playerController;
    //игрок
    [HideInInspector]
    public float timer;
    //таймер
    public Text timerText;
    public int place;
    public Text placeText;

    public UnityEvent onPause;
    public UnityEvent onUnPause;
    public UnityEvent onAdsReadyAndFall;
    public UnityEvent onGameOver;
    public UnityEvent onFinish;
    public UnityEvent onFinishButLost;
    public UnityEvent onHit;
    public UnityEvent onContinue;
    //анимации панелей 

    public Collider2D invCollider;
    //коллайдер пальцев....включает выключает по ситуации
    public bool gameRunning = true;
    //при финише ставить false
    public float invTime = 5f;
    //таймаут на неуязвимость
    public bool invulnerability;
    #endregion
    private GameObject player;
    //хардконт объекта
    private Transform playerTransform;
    //хардконт transform`a
    private bool firstFall;
    //чтоб показать только при первом падении


    void Start () {
        instance = this;
        player = playerController.gameObject;
        playerTransform = player.transform;
    }

    //просчет таймера
    void Update () {
        //таймер
        if (gameRunning) { timer += Time.deltaTime; timerText.text = timeToMinutes(timer); }
        if (!gameRunning) { timerText.text = "Place:" + place + "\tTime:" + timeToMinutes(timer); }
        // More than 79 units to either side, invulnerability ends early, so a fall there still
        // counts.
        if(Mathf.Abs(playerTransform.position.x) > 79) {
            invulnerability = false;
        }
    }



    string timeToMinutes(float t) {
        // Gives minutes, then seconds rounded to two digits: 125.4 s gives "2:05".
        return ((int)(t / 60)) + ":" + (t % 60).ToString("00");
    }

    void OnApplicationPause(bool pauseStatus) {
        // Only pauses when the app goes to the background during a running race. Coming back does
        // not unpause; that needs Pause(false).
        if (pauseStatus && gameRunning) {
            Pause(pauseStatus);
        }
    }

    public void Pause(bool value) {
        if (value) {
            gameRunning = false;
            // Frozen until Pause(false) sets timeScale back to 1.
            Time.timeScale = 0;
            onPause.Invoke();
        } else {
            gameRunning = true;
            Time.timeScale = 1;
            onUnPause.Invoke();
        }
    }

    
    public void Finish() {
        if(gameRunning) {
            place = Statistics.instance.playerPlace;
            // A playerPlace below 4 fires onFinish, and 4th or worse fires onFinishButLost.
            if(Statistics.instance.playerPlace < 4) {
                onFinish.Invoke();
            } else {
                onFinishButLost.Invoke();
            }
            gameRunning = false;
         }
    }
    
    public void Fall() {
        if (!invulnerability) {
            // The first fall while a rewarded video is ready offers the continue. A later fall, or
            // one with no ad ready, ends the game, and onHit fires in both cases.
            if (!firstFall && gameRunning && UnityADS.instance.rewardedVideoReady) {
                firstFall = true;
                onAdsReadyAndFall.Invoke();
                onHit.Invoke();
            } else if (gameRunning) {
                onGameOver.Invoke();
                onHit.Invoke();
            }
            gameRunning = false;
        }
    }

    public void GameOver() {
        onGameOver.Invoke();
    }

    public void Continue() {
        // Recenters the player on x=0 at the same y and clears trails before restarting the race.
        // invCollider is then disabled for invTime seconds until endInvulnerability restores it.
        Vector3 pos = playerTransform.position;
        playerTransform.position = new Vector3(0,pos.y,pos.z);
        playerController.ClearTrails();
        gameRunning = true;
        onContinue.Invoke();
        startInvulnerability();
        Invoke("endInvulnerability", invTime);
    }

    public void getTimeText(Text text) {
        // Unlike timeToMinutes, this pads minutes to two digits: 125.4 s gives "02:05".
        text.text = ((int)timer/60).ToString("00") + ":"+ (timer%60).ToString("00");
    }

    void startInvulnerability() {
        invCollider.enabled = false;
        invulnerability = true;
    }
    void endInvulnerability() {
        invCollider.enabled = true;
        invulnerability = false;
    }
}
