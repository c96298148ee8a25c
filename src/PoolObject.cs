using UnityEngine;

//деталь уровня для LevelEditor
public class PoolObject : MonoBehaviour {

    public int id;
}
