using UnityEngine;
using System.Collections.Generic;
using System.Linq;

//вешается на точку финиша
public class Finish : MonoBehaviour {

    //для канонов - телепорт
    public GameObject teleport;
    //куда поставить телепорт
    public List<GameObject> finished = new List<GameObject>();
    //счетчик финишировавших
    void Start() {
        // The finish line's y is the level's length for Statistics.SetLeftText.
        Statistics.instance.levelLenght = transform.position.y;
    }
    void OnTriggerEnter2D(Collider2D col) {
        // Each object counts once even if it re-enters the trigger.
        if (!finished.Contains(col.gameObject)) {
            //если ещё нет в списке
            if (col.tag == "FastEnemy" || col.tag == "SlowEnemy") {
                Statistics.instance.
                    addFinishedPlaceBot(col.gameObject.name);
            }
            //добавляет показатель позиции ботов
            if (GameManager.instance.gameRunning && col.tag == "Player") {
                // No place is recorded for a player after a crash or pause has cleared
                // gameRunning.
                Statistics.instance.
                    addFinishedPlacePlayer(col.gameObject.name);
            }
            //добавляет позицию игрока
            if (col.tag == "Player" || col.tag == "FastEnemy" || col.tag == "SlowEnemy") {
                // Every tagged racer must carry an IMovable, otherwise Stop is called on null.
                col.gameObject.GetComponent<IMovable>().Stop();
            }
            //стоп механике
            //игрок
            if (col.tag == "Player") {
                // Must follow addFinishedPlacePlayer, because Finish reads playerPlace.
                GameManager.instance.Finish();
            }
            finished.Add(col.gameObject);
        }
    }
}
