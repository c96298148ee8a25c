/*
 * At Awake, takes the game type from Levels.gameType, or keeps the inspector value when that is
 * None, and fires the matching UnityEvent. Championship and None fire nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameTypeManager : MonoBehaviour {

	public Enums.GameType gameType;
	public UnityEvent onTimeTrial;
	public UnityEvent onEnemyTrial;
    public UnityEvent onEndlessExtreme;

	void Awake () {
        if(Levels.gameType != Enums.GameType.None) {
            gameType = Levels.gameType;
        }
		if(gameType == Enums.GameType.TimeTrial) {
			onTimeTrial.Invoke();
		}
		if(gameType == Enums.GameType.EnemyTrial) {
			onEnemyTrial.Invoke();
		}
        if (gameType == Enums.GameType.EndlessExtreme) {
            onEndlessExtreme.Invoke();
        }
    }
}
