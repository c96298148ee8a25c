using UnityEngine;


//все енумы
public class Enums : MonoBehaviour {

    //состояние карточки уровня игррка(зарезервировано много)
    public enum LevelState { NotReady, Ready, Complete, Bronze, Silver, Gold }

    //тип игры(смотреть LevelManager)
    public enum GameType { None, TimeTrial, EnemyTrial, EndlessExtreme, Championship }

    //для переключалок камер
    public enum Int { cam0, cam1 }

    //тип камеры, перспективная или ортогональна
    public enum CamType { UpDown, Perspective }
}
