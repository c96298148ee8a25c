/*
 * Static fields hold the chosen level, player movement tuning, level number and game type, so any
 * script can read them after a scene loads without finding this component.
 */
using UnityEngine;

// Holds level variables to pass into the next build 
public class Levels : MonoBehaviour {

	public static string level;
	public static float playerMoveForce;
	public static float playerMaxSpeed;
	public static int currentLevel;
	public static Enums.GameType gameType;
	
	/// <summary>
	/// A table of 27 rows with three rising times each; the row comments count levels from 1, so
	/// the row for level n is at index n-1.
	/// </summary>
	public static int[,] dLevelTime = new int[,]{{20,25,30}, //1
												 {29,35,45}, //2
												 {42,45,50}, //3
												 {30,60,90}, //4
		
												 {30,60,90}, {30,60,90}, //5  6
												 {30,60,90}, {30,60,90}, //7  8
												 {30,60,90}, {30,60,90}, //9  10
												 {30,60,90}, {30,60,90}, //11 12
												 {30,60,90}, {30,60,90}, //13 14
												 {30,60,90}, {30,60,90}, //15 16
												 {30,60,90}, {30,60,90}, //17 18
												 {30,60,90}, {30,60,90}, //19 20
												 {30,60,90}, {30,60,90}, //21 22
												 {30,60,90}, {30,60,90}, //23 24
												 {30,60,90}, {30,60,90}, {30,60,90}
												};
}
