/*
 * Holds a static level string across scenes, set by SetLevel and printed by GetLevel. instance
 * points to the latest instance that ran Awake.
 */
using UnityEngine;

//вешается по дефолту на глобал
public class Global : MonoBehaviour {
    public static Global instance;
    public static string level;
	void Awake () {
        instance = this;
    }
    public void SetLevel(string lvl) {
        level = lvl;
    }
    public void GetLevel() {
        print(level);
    }

}
