/*
 * Drives a mission-select screen from per-level states saved in PlayerPrefs. Start reads one state
 * per level, shows each button's ready or not-ready child, and tints the ready one by state.
 * Setup, run from the editor context menu, gathers MissionButtons into buttons by their num and
 * resets them to a default sprite and the state-2 colours. Each button's num indexes levelsStates
 * and the sprite arrays, so it must be below 27.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{

	[Tooltip("0 -11\n1 -12\n2 -13\n3 -14\n4 -15\n5 -16\n\n9 -21\n10-22\n11-23\n12-24\n13-25\n14-26\n15-27\n16-28\n17-29\n\n18-31\n19-32\n20-33\n21-34\n22-35\n23-36\n24-37\n25-38\n26-39")]
	public MissionButton[] buttons = new MissionButton[27];
	[Tooltip("0 -11\n1 -12\n2 -13\n3 -14\n4 -15\n5 -16\n\n9 -21\n10-22\n11-23\n12-24\n13-25\n14-26\n15-27\n16-28\n17-29\n\n18-31\n19-32\n20-33\n21-34\n22-35\n23-36\n24-37\n25-38\n26-39")]
	public Sprite[] notreadyImages = new Sprite[27];
	[Tooltip("0 -11\n1 -12\n2 -13\n3 -14\n4 -15\n5 -16\n\n9 -21\n10-22\n11-23\n12-24\n13-25\n14-26\n15-27\n16-28\n17-29\n\n18-31\n19-32\n20-33\n21-34\n22-35\n23-36\n24-37\n25-38\n26-39")]
	public Sprite[] readyImages = new Sprite[27];
	[Tooltip("0 - Not Ready;\n1 - Ready;\n2 - Complete;\n3 - Bronze;\n4 - Silver;\n5 - Gold;")]
	public Color[] colorsTop = new Color[6];
	[Tooltip("0 - Not Ready;\n1 - Ready;\n2 - Complete;\n3 - Bronze;\n4 - Silver;\n5 - Gold;")]
	public Color[] colorsBot = new Color[6];
	[Tooltip("0 -11\n1 -12\n2 -13\n3 -14\n4 -15\n5 -16\n\n9 -21\n10-22\n11-23\n12-24\n13-25\n14-26\n15-27\n16-28\n17-29\n\n18-31\n19-32\n20-33\n21-34\n22-35\n23-36\n24-37\n25-38\n26-39")]
	public Enums.LevelState[] levelsStates = new Enums.LevelState[27];

	void Start()
	{
		for (int i = 0; i < levelsStates.Length; ++i)
		{
			// The stored integer is cast straight to the enum, so colours later depend on these
			// raw values.
			levelsStates[i] = (Enums.LevelState)getLevelState(i);
		}
		foreach (var b in buttons)
		{
			int num = b.num;

			b.ready.SetActive(levelsStates[num] != Enums.LevelState.NotReady);
			b.notReady.SetActive(levelsStates[num] == Enums.LevelState.NotReady);

			if (levelsStates[num] != Enums.LevelState.NotReady)
			{
				if (levelsStates[num] == Enums.LevelState.Ready)
				{
					// Only the Ready state swaps the sprite; other shown states keep the one Setup
					// assigned.
					b.ready.GetComponent<Image>().sprite = notreadyImages[num];
					b.ready.GetComponent<Image>().SetNativeSize();
				}

				// Both colour arrays are indexed by the state's value, so a stored value above 5
				// would throw here.
				b.ready.GetComponent<Gradient>().topColor = colorsTop[(int)levelsStates[num]];
				b.ready.GetComponent<Gradient>().bottomColor = colorsBot[(int)levelsStates[num]];
			}
		}
	}

	/// <summary>
	/// Reads key "s" plus the level index. Without a saved key, level 0 returns 1 and every other
	/// level returns 0, so on a fresh install only the first level differs.
	/// </summary>
	public static int getLevelState(int x)
	{
		if (PlayerPrefs.HasKey("s" + x))
		{
			return PlayerPrefs.GetInt("s" + x);
		}
		if (x == 0)
		{
			return 1;
		}
		return 0;
	}

	[ContextMenu("Setup")]
	public void Setup()
	{
		var arr = FindObjectsOfType<MissionButton>().OrderBy(e => e.num).ToArray();
		foreach (var obj in arr)
		{
			int num = obj.num;
			// Writes by num rather than loop position, so each num must be unique and below the
			// array length.
			buttons[num] = obj;
			obj.notReady.GetComponent<Image>().sprite = readyImages[num];
			obj.ready.GetComponent<Image>().sprite = readyImages[num];
			obj.notReady.GetComponent<Image>().SetNativeSize();
			obj.ready.GetComponent<Image>().SetNativeSize();
			obj.notReady.GetComponent<Image>().color = colorsBot[0];
			obj.ready.GetComponent<Gradient>().topColor = colorsTop[2];
			obj.ready.GetComponent<Gradient>().bottomColor = colorsBot[2];
			obj.ready.SetActive(true);
			obj.notReady.SetActive(false);
			obj.ready.name = "ButtonReady";
			obj.notReady.name = "ButtonNotReady";
		}
	}
	public void ReStart()
	{
		// Rereads PlayerPrefs, so state changes saved since Start appear on the buttons.
		Start();
	}
}
