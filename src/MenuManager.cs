using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/**
 * Class used by the main menu
 */
public class MenuManager : MonoBehaviour {

	private enum CursorDirection {UP, DOWN, LEFT, RIGHT};
	/// <summary>
	/// Number of steps on each volume bar: positions run from 0 to 10 and volume is position / 10,
	/// so position 7 gives 0.7.
	/// </summary>
	private const int maxCursorPos = 10;

	private static GameObject options;						//root of omtions panel
	private static List<Text> choices;						//root of main menu objects

	public static bool cursorLocked = false;				//lock the cursor

	private static int cursorIdx;							//current cursor postion in the menu

	private static List<GameObject> soundVolume;			//root of sound volume
	private static List<GameObject> musicVolume;			//root of music volume
	private static GameObject back;							//root of back button in options
	private static Transform[] optionsChildren;		        //root of all children in options panel
	private static Text[] levelSelection;					//root of all levels avalable

	private static bool inOptions;
	private static bool inLevelSelection;

	private static int soundVolumePos;						//sound volume slider position
	private static int musicVolumePos;						//music volume slider position

	private static float pasCursor;							//one percent of volume bar
	private static float leftPosCursor;						//x position of the most left cursor position

	/**
	 * Initializes game
	 */
	void Start () {

		soundVolumePos = maxCursorPos;
		musicVolumePos = maxCursorPos;

		choices = new List<Text>();

		//configure volume bar
		Transform[] children = GetComponentsInChildren<Transform> ();
		// Index 0 is this object itself, so the loop starts at 1. Only direct children become
		// entries, and their hierarchy order sets the cursor index: 0 new game, 1 continue, 2
		// options, 3 quit.
		for (int i = 1; i < children.Length; i++) {
			if (children [i].transform.parent == transform) {
				choices.Add (children [i].GetComponent<Text> ());
				if (children [i].name == "Continue") {
					// The first Text found is the Continue label itself. Day entries start at
					// index 1, which is why level loops start at 1 and compare against
					// cursorIdx+1.
					levelSelection = children [i].GetComponentsInChildren<Text> ();
				} else if (children [i].name == "Options") {
					options = children [i].gameObject;
					optionsChildren = options.GetComponentsInChildren<Transform> ();
					soundVolume = new List<GameObject> ();
					// Relies on a fixed depth-first child order under Options: 1-3 sound, 4-6
					// music, 7 back. Element [1] of each group is the bar and [2] is the moving
					// cursor; adding a nested child shifts every index.
					soundVolume.Add (optionsChildren [1].gameObject);
					soundVolume.Add (optionsChildren [2].gameObject);
					// Example: a bar 200 wide gives 20 units per step.
					pasCursor = soundVolume [1].GetComponent<RectTransform> ().rect.width / maxCursorPos;						//calculation of distance between each position of the cursor
					// maxCursorPos/2 is integer division (5). With the bar at x 0 and 200 wide,
					// the leftmost position is -100 and position 10 lands at +100. The music
					// cursor reuses these values, so both bars need the same width and x.
					leftPosCursor = soundVolume[1].GetComponent<RectTransform>().anchoredPosition.x - pasCursor*(maxCursorPos/2);	//calculate the most left position of the cursor
					soundVolume.Add (optionsChildren [3].gameObject);
					musicVolume = new List<GameObject> ();
					musicVolume.Add (optionsChildren [4].gameObject);
					musicVolume.Add (optionsChildren [5].gameObject);
					musicVolume.Add (optionsChildren [6].gameObject);
					back = optionsChildren [7].gameObject;
				}
			}
		}

		// Needs both the Continue and Options children to exist. Both calls also recolour the main
		// menu, since both flags end up false.
		ShowOptions (false);
		ShowLevelSelection (false);
	}

	/**
	 * Update is called at every frame
	 */
	void Update () {

		//move cursor in the main menu
		if (Input.GetKeyDown (KeyCode.UpArrow) || Input.GetKeyDown (KeyCode.Z)) {
			// cursorLocked is set once a scene fade starts, so navigation and Enter stop working
			// after that.
			if (!cursorLocked) {
				if (!inLevelSelection) {
					ChangeCursorPosition (CursorDirection.UP);
				} else {
					ChangeLevelSelection (CursorDirection.UP);
				}
			}
		} else if (Input.GetKeyDown (KeyCode.DownArrow) || Input.GetKeyDown (KeyCode.S)) {
			if (!cursorLocked) {
				if (!inLevelSelection) {
					ChangeCursorPosition (CursorDirection.DOWN);
				} else {
					ChangeLevelSelection (CursorDirection.DOWN);
				}
			}
		}

		//move cursor in the option panel (volume bar)
		if (Input.GetKeyDown (KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.Q)) {
			// Left and right only act inside options or level selection, and cursorLocked does not
			// block them.
			if (inOptions)
				ChangeVolumePosition (CursorDirection.LEFT);
			else if(inLevelSelection)
				ChangeLevelSelection (CursorDirection.LEFT);
		} else if (Input.GetKeyDown (KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)) {
			if (inOptions)
				ChangeVolumePosition (CursorDirection.RIGHT);
			else if (inLevelSelection)
				ChangeLevelSelection (CursorDirection.RIGHT);
		}

		if (!cursorLocked) {
			if (Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter)) {
				ValidateChoice ();
			} 
		}

		//press ESC for quit game
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (inOptions) {
				// Set before hiding so the highlight returns to the entry that opened the panel: 2
				// is Options and 1 is Continue.
				cursorIdx = 2;
				ShowOptions (false);
			} else if (inLevelSelection) {
				cursorIdx = 1;
				ShowLevelSelection (false);
			} else {
				Application.Quit ();
			}
		}
	}

	/**
	 * Set all colors to black, and set the color of the element selected with the cursor to white
	 */
	private void UpdateCursorColor() {
		if (!inOptions && !inLevelSelection) {
			for (int i = 0; i < choices.Count; i++) {
				// Keeps each entry's own alpha and only swaps black and white.
				SetColor (choices [i], (i==cursorIdx)?Color.white:Color.black, true);
			}
		} else if (!inLevelSelection) {
			if (cursorIdx == 0) {
				for (int i = 0; i < soundVolume.Count; i++) {
					SetColor (soundVolume [i], Color.white);
				}
				for (int i = 0; i < musicVolume.Count; i++) {
					SetColor (musicVolume [i], Color.black);
				}
				SetColor (back, Color.black);

			} else if (cursorIdx == 1) {
				for (int i = 0; i < soundVolume.Count; i++) {
					SetColor (soundVolume [i], Color.black);
				}
				for (int i = 0; i < musicVolume.Count; i++) {
					SetColor (musicVolume [i], Color.white);
				}
				SetColor (back, Color.black);

			} else if (cursorIdx == 2) {
				for (int i = 0; i < soundVolume.Count; i++) {
					SetColor (soundVolume [i], Color.black);
				}
				for (int i = 0; i < musicVolume.Count; i++) {
					SetColor (musicVolume [i], Color.black);
				}
				SetColor (back, Color.white);
			}
		} else {
			// Index 0 is the Continue label; entry i is highlighted when i equals cursorIdx+1.
			for (int i = 1; i < levelSelection.Length; i++) {
				levelSelection[i].color = (i==cursorIdx+1)?Color.white:Color.black;
			}
		}
	}

	/**
	 * Set the color of a text, optionally keeping its alpha
	 */
	private void SetColor(Text t, Color c, bool keepAlpha=false) {
		if (keepAlpha) {
			t.color = new Color (c.r, c.g, c.b, t.color.a);
		} else {
			t.color = c;
		}
	}

	/**
	 * Overloading for Gameobject type
	 */
	private void SetColor(GameObject go, Color c) {
		// Elements without a Text, such as the bar and the cursor, are coloured through their
		// Image.
		if (go.GetComponent<Text> () != null) {
			SetColor (go.GetComponent<Text> (), c);
		} else {
			SetColor (go.GetComponent<Image> (), c);
		}
	}

	/**
	 * Overloading for Image type
	 */
	private void SetColor(Image i, Color c) {
		i.color = c;
	}
				
	/**
	 * Update cursor position when using the slider
	 */
	private void ChangeVolumePosition(CursorDirection d) {
		if (cursorIdx == 0) {
			if (d == CursorDirection.LEFT) {
				// The clamp keeps the position between 0 and 10; pressing at either end still
				// moves nothing but plays the sound.
				soundVolumePos = Mathf.Clamp (soundVolumePos - 1, 0, maxCursorPos);
			} else if (d == CursorDirection.RIGHT) {
				soundVolumePos = Mathf.Clamp (soundVolumePos + 1, 0, maxCursorPos);
			}
			//move rhe cursor
			soundVolume [2].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (leftPosCursor + pasCursor * soundVolumePos, soundVolume[2].GetComponent<RectTransform>().anchoredPosition.y);
			//set the new volume
			SoundManager.ChangeSoundVolume (soundVolumePos / (float)maxCursorPos);
		} else if (cursorIdx == 1) {
			if (d == CursorDirection.LEFT) {
				musicVolumePos = Mathf.Clamp (musicVolumePos - 1, 0, maxCursorPos);
			} else if (d == CursorDirection.RIGHT) {
				musicVolumePos = Mathf.Clamp (musicVolumePos + 1, 0, maxCursorPos);
			}
			musicVolume [2].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (leftPosCursor + pasCursor * musicVolumePos, musicVolume[2].GetComponent<RectTransform>().anchoredPosition.y);
			SoundManager.ChangeMusicVolume (musicVolumePos / (float)maxCursorPos);
		}

		// Also plays on the back row (cursorIdx 2), where nothing changes.
		SoundManager.PlaySound ("switch_cursor");
	}

	/**
	 * Update cursor position after presissing the up or the down arrow
	 */
	private void ChangeCursorPosition(CursorDirection d) {
		if (d == CursorDirection.UP) {
			cursorIdx--;
			// Wraps upward: to the last main entry, or to back (2) in options, which has three
			// rows: sound, music, back.
			if (cursorIdx == -1) {
				if (!inOptions)
					cursorIdx = choices.Count - 1;
				else
					cursorIdx = 2;
			}
		} else if (d == CursorDirection.DOWN) {
			if (!inOptions)
				cursorIdx = (cursorIdx + 1) % choices.Count;
			else
				cursorIdx = (cursorIdx + 1) % 3;
		}

		UpdateCursorColor ();

		SoundManager.PlaySound ("switch_cursor");
	}

	/// <summary>
	/// Day grid: entries 0-2 and 3-5 form two rows of three, and 6 is return. Left and right cycle
	/// through every entry; up and down switch rows. Example: 1 down gives 4, then 6, then 1.
	/// </summary>
	private void ChangeLevelSelection(CursorDirection d) {
		if(d==CursorDirection.LEFT) {
			cursorIdx--;
			if (cursorIdx == -1) {
				// Length-2 is the last entry index because index 0 is the label.
				cursorIdx = levelSelection.Length - 2;
			}
		} else if (d == CursorDirection.RIGHT) {
			cursorIdx = (cursorIdx+1) % (levelSelection.Length-1);
		} else if (d==CursorDirection.UP) {
			if (cursorIdx <= 2) {
				cursorIdx = 6;
			} else if (cursorIdx <= 5) {
				cursorIdx -= 3;
			} else if (cursorIdx == 6) {
				cursorIdx = 4;
			}
		} else if (d==CursorDirection.DOWN) {
			if (cursorIdx <= 2) {
				cursorIdx += 3;
			} else if (cursorIdx <= 5) {
				cursorIdx = 6;
			} else if (cursorIdx == 6) {
    			cursorIdx = 1;
			}
		}

		UpdateCursorColor ();

		SoundManager.PlaySound ("switch_cursor");
	}

	/**
	 * When pressing enter : validate the action selected
	 */
	private void ValidateChoice() {

		if (!inOptions && !inLevelSelection) {
			//new game
			if (cursorIdx == 0) {
				// Locking stops a second Enter from starting another fade.
				FadeManager.DoFadeOut ("MainScene_0");
				cursorLocked = true;

			//continue
			} else if (cursorIdx == 1) {
				ShowLevelSelection (true);

			//show options
			} else if (cursorIdx == 2) {
				ShowOptions (true);

			//quit game
			} else if (cursorIdx == 3) {
				Application.Quit ();
			}
		} else if (!inLevelSelection) {
			// In options only the back row reacts to Enter, but the validation sound still plays
			// on the volume rows.
			if (cursorIdx == 2) {
				ShowOptions (false);
			}
		} else {
			if (cursorIdx == 6) {
				// Puts the cursor back on Continue before hiding the grid.
				cursorIdx = 1;
				ShowLevelSelection (false);
			} else {
                // The cursor index is used as both the day and the scene suffix; for example, 3
                // loads MainScene_3.
                FadeManager.currentDay = cursorIdx;
				FadeManager.DoFadeOut ("MainScene_" + cursorIdx);
				cursorLocked = true;
			}
		}

		SoundManager.PlaySound ("validation");
	}

	/**
	 * Shows / Hides options panel
	 */
	private void ShowOptions(bool b=true) {
		// Starts at 1 so the Options label stays visible as a main entry.
		for (int i = 1; i < optionsChildren.Length; i++) {
			optionsChildren [i].gameObject.SetActive (b);
		}
		inOptions = b;
		// Opening resets to the first row; closing keeps cursorIdx, so callers set it first.
		if (b)
			cursorIdx = 0;

		UpdateCursorColor ();
    }

	private void ShowLevelSelection(bool b=true) {
		for (int i = 1; i<levelSelection.Length; i++) {
			levelSelection[i].gameObject.SetActive(b);
		}
		inLevelSelection = b;
		if (b)
			cursorIdx = 0;
		
		UpdateCursorColor ();
	}
}
