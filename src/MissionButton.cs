using UnityEngine;

//карточка уровня в меню (LevelManager)
public class MissionButton : MonoBehaviour {

    public int num;
    public GameObject ready;
    public GameObject notReady;
}
