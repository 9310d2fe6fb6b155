/*
 * Plays a fixed pattern of 181 on/off columns through a row of nozzles, one column per tick. Start
 * fills a pattern table and a parallel prefab table by calling SetPixels once per column. Update
 * counts a timer down by frame time. Each time the timer runs out, Update asks each nozzle whose
 * entry in the current column is true to spawn that column's prefab, then advances the column
 * index and wraps it. TickerRestart rewinds playback to the first column. The two tables, the
 * timer and the index are shared state: Start and SetPixels write them, and Update reads them.
 */
using UnityEngine;

/// <summary>
/// Expects pixelPrefabs to hold at least six prefabs, because Start reads indices 0 to 5. Expects
/// nozzles to hold at most five entries, because each column has five and Update indexes a column
/// by nozzle number.
/// </summary>
public class TickerManager : MonoBehaviour {


	/// <summary>
	/// Seconds the timer is reset to after each column. At the default of zero the timer is already
	/// at or below zero on the next frame, so a column fires every frame.
	/// </summary>
	public float spawnTime = 0;
	/// <summary>
	/// Countdown in seconds until the next column; Update fires when it is at or below zero.
	/// Starting at zero makes the first column fire on the first Update.
	/// </summary>
	public float timer = 0;
	/// <summary>
	/// Pattern table with one bool array per column, where entry i decides whether nozzle i spawns.
	/// SetPixels stores the caller's array itself, not a copy.
	/// </summary>
	public bool[][] pixels;
	public GameObject[] pixelPrefabs;
	/// <summary>
	/// Parallel to pixels: holds the prefab the nozzles spawn for the column at the same index. For
	/// all-false columns nothing is spawned, so the prefab chosen there has no visible effect.
	/// </summary>
	GameObject[] pixelSetPrefabs;
	public nosel1[] nozzles;
	/// <summary>
	/// Index of the next column Update will play. It runs from 0 to pixels.Length - 1 and then
	/// wraps back to 0.
	/// </summary>
	public int pixelIndex = 0;
	/// <summary>
	/// Update does nothing while this is false. Nothing in this class sets it to false, and
	/// TickerRestart sets it to true.
	/// </summary>
	public bool isPlaying = true;


	void Start ()
	{
		// Both tables are sized from this value, so every SetPixels index below must be under 181,
		// or SetPixels throws IndexOutOfRangeException. Adding a column means raising this count
		// too. Update wraps at pixels.Length, so any slot left unset would hold null and throw
		// when played.
		int setLen = 181;

		pixels = new bool[setLen][];
		pixelSetPrefabs = new GameObject[setLen];


		// Each call fills one column: five entries, one per nozzle, plus the prefab those nozzles
		// spawn. The all-false columns between groups leave a blank gap when played.
		SetPixels (0, new bool[] {true,true,true,true,true}, pixelPrefabs[1]);
		SetPixels (1, new bool[] {true,false,false,false,true}, pixelPrefabs[1]);
		SetPixels (2, new bool[] {true,false,false,false,true}, pixelPrefabs[1]);
		SetPixels (3, new bool[] {true,false,false,false,true}, pixelPrefabs[1]);
		SetPixels (4, new bool[] {false,true,true,true,false}, pixelPrefabs[1]);
		//_
		SetPixels (5, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (6, new bool[] {true,false,false,false,true}, pixelPrefabs[1]);
		SetPixels (7, new bool[] {true,false,false,false,true}, pixelPrefabs[1]);
		SetPixels (8, new bool[] {true,true,true,true,true}, pixelPrefabs[1]);
		SetPixels (9, new bool[] {true,false,false,false,true}, pixelPrefabs[1]);
		SetPixels (10, new bool[] {true,false,false,false,true}, pixelPrefabs[1]);
		//_
		SetPixels (11, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (12, new bool[] {true,true,true,true,true}, pixelPrefabs[1]);
		SetPixels (13, new bool[] {true,false,false,false,true}, pixelPrefabs[1]);
		SetPixels (14, new bool[] {true,false,true,false,true}, pixelPrefabs[1]);
		SetPixels (15, new bool[] {true,false,true,false,true}, pixelPrefabs[1]);
		SetPixels (16, new bool[] {true,false,true,true,true}, pixelPrefabs[1]);
		//_
		SetPixels (17, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (18, new bool[] {true,false,false,false,true}, pixelPrefabs[1]);
		SetPixels (19, new bool[] {true,false,false,false,true}, pixelPrefabs[1]);
		SetPixels (20, new bool[] {true,true,true,true,true}, pixelPrefabs[1]);
		SetPixels (21, new bool[] {true,false,false,false,true}, pixelPrefabs[1]);
		SetPixels (22, new bool[] {true,false,false,false,true}, pixelPrefabs[1]);
		//_
		SetPixels (23, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (24, new bool[] {true,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (25, new bool[] {true,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (26, new bool[] {true,true,true,true,true}, pixelPrefabs[1]);
		SetPixels (27, new bool[] {true,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (28, new bool[] {true,false,false,false,false}, pixelPrefabs[1]);
		//_
		SetPixels (29, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (30, new bool[] {true,true,true,true,true}, pixelPrefabs[1]);
		SetPixels (31, new bool[] {true,false,true,false,false}, pixelPrefabs[1]);
		SetPixels (32, new bool[] {true,false,true,false,false}, pixelPrefabs[1]);
		SetPixels (33, new bool[] {true,false,true,false,false}, pixelPrefabs[1]);
		SetPixels (34, new bool[] {true,true,true,true,true}, pixelPrefabs[1]);
		//_
		SetPixels (35, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (36, new bool[] {true,true,true,true,true}, pixelPrefabs[1]);
		SetPixels (37, new bool[] {false,false,false,false,true}, pixelPrefabs[1]);
		SetPixels (38, new bool[] {false,false,false,false,true}, pixelPrefabs[1]);
		SetPixels (39, new bool[] {false,false,false,false,true}, pixelPrefabs[1]);
		//_
		SetPixels (40, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);

		// From here the groups pass other prefab indices, so their spawned objects come from
		// different prefabs than the first groups. The all-false gap columns still pass
		// pixelPrefabs[1].
		SetPixels (41, new bool[] {true,true,true,true,true}, pixelPrefabs[0]);
		SetPixels (42, new bool[] {false,true,false,false,false}, pixelPrefabs[0]);
		SetPixels (43, new bool[] {false,false,true,false,false}, pixelPrefabs[0]);
		SetPixels (44, new bool[] {false,true,false,false,false}, pixelPrefabs[0]);
		SetPixels (45, new bool[] {true,true,true,true,true}, pixelPrefabs[0]);
		//_
		SetPixels (46, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (47, new bool[] {true,true,true,true,true}, pixelPrefabs[0]);
		SetPixels (48, new bool[] {true,false,true,false,true}, pixelPrefabs[0]);
		SetPixels (49, new bool[] {true,false,true,false,true}, pixelPrefabs[0]);
		SetPixels (50, new bool[] {true,false,true,false,true}, pixelPrefabs[0]);
		SetPixels (51, new bool[] {true,false,true,false,true}, pixelPrefabs[0]);
		//_
		SetPixels (52, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);	
		SetPixels (53, new bool[] {true,true,true,true,true}, pixelPrefabs[0]);
		SetPixels (54, new bool[] {true,false,false,false,true}, pixelPrefabs[0]);
		SetPixels (55, new bool[] {true,false,false,false,true}, pixelPrefabs[0]);
		SetPixels (56, new bool[] {true,false,false,false,true}, pixelPrefabs[0]);
		SetPixels (57, new bool[] {false,true,true,true,false}, pixelPrefabs[0]);
		//_
		SetPixels (58, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);	
		SetPixels (59, new bool[] {true,false,false,false,true}, pixelPrefabs[0]);
		SetPixels (60, new bool[] {true,false,false,false,true}, pixelPrefabs[0]);
		SetPixels (61, new bool[] {true,true,true,true,true}, pixelPrefabs[0]);
		SetPixels (62, new bool[] {true,false,false,false,true}, pixelPrefabs[0]);
		SetPixels (63, new bool[] {true,false,false,false,true}, pixelPrefabs[0]);
		//_
		SetPixels (64, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);	
		SetPixels (65, new bool[] {true,true,true,true,true}, pixelPrefabs[0]);
		SetPixels (66, new bool[] {true,false,true,false,false}, pixelPrefabs[0]);
		SetPixels (67, new bool[] {true,false,true,false,false}, pixelPrefabs[0]);
		SetPixels (68, new bool[] {true,false,true,false,false}, pixelPrefabs[0]);
		SetPixels (69, new bool[] {true,true,true,true,true}, pixelPrefabs[0]);
		//_
		SetPixels (70, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);

		SetPixels (71, new bool[] {true,true,true,true,true}, pixelPrefabs[5]);
		SetPixels (72, new bool[] {true,false,true,false,false}, pixelPrefabs[5]);
		SetPixels (73, new bool[] {true,false,true,false,false}, pixelPrefabs[5]);
		SetPixels (74, new bool[] {true,false,true,false,false}, pixelPrefabs[5]);
		SetPixels (75, new bool[] {true,true,true,true,true}, pixelPrefabs[5]);
		//_
		SetPixels (76, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (77, new bool[] {true,true,true,true,true}, pixelPrefabs[5]);
		SetPixels (78, new bool[] {false,true,false,false,false}, pixelPrefabs[5]);
		SetPixels (79, new bool[] {false,false,true,false,false}, pixelPrefabs[5]);
		SetPixels (80, new bool[] {false,false,false,true,false}, pixelPrefabs[5]);
		SetPixels (81, new bool[] {true,true,true,true,true}, pixelPrefabs[5]);
		//_
		SetPixels (82, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (83, new bool[] {true,true,true,true,true}, pixelPrefabs[5]);
		SetPixels (84, new bool[] {true,false,false,false,true}, pixelPrefabs[5]);
		SetPixels (85, new bool[] {true,false,false,false,true}, pixelPrefabs[5]);
		SetPixels (86, new bool[] {true,false,false,false,true}, pixelPrefabs[5]);
		SetPixels (87, new bool[] {false,true,true,true,false}, pixelPrefabs[5]);
		//_
		SetPixels (88, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (89, new bool[] {true,true,true,true,true}, pixelPrefabs[2]);
		SetPixels (90, new bool[] {true,false,false,false,true}, pixelPrefabs[2]);
		SetPixels (91, new bool[] {true,false,false,false,true}, pixelPrefabs[2]);
		SetPixels (92, new bool[] {true,false,false,false,true}, pixelPrefabs[2]);
		SetPixels (93, new bool[] {false,true,true,true,false}, pixelPrefabs[2]);
		//_
		SetPixels (94, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);	
		SetPixels (95, new bool[] {true,true,true,true,true}, pixelPrefabs[2]);
		SetPixels (96, new bool[] {true,false,true,false,true}, pixelPrefabs[2]);
		SetPixels (97, new bool[] {true,false,true,false,true}, pixelPrefabs[2]);
		SetPixels (98, new bool[] {true,false,true,false,true}, pixelPrefabs[2]);
		SetPixels (99, new bool[] {true,false,true,false,true}, pixelPrefabs[2]);
		//_
		SetPixels (100, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);		
		SetPixels (101, new bool[] {true,true,true,false,true}, pixelPrefabs[2]);
		SetPixels (102, new bool[] {true,false,true,false,true}, pixelPrefabs[2]);
		SetPixels (103, new bool[] {true,false,true,false,true}, pixelPrefabs[2]);
		SetPixels (104, new bool[] {true,false,true,false,true}, pixelPrefabs[2]);
		SetPixels (105, new bool[] {true,false,true,true,true}, pixelPrefabs[2]);
		//_
		SetPixels (106, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (107, new bool[] {true,false,false,false,true}, pixelPrefabs[2]);
		SetPixels (108, new bool[] {true,false,false,false,true}, pixelPrefabs[2]);
		SetPixels (109, new bool[] {true,true,true,true,true}, pixelPrefabs[2]);
		SetPixels (110, new bool[] {true,false,false,false,true}, pixelPrefabs[2]);
		SetPixels (111, new bool[] {true,false,false,false,true}, pixelPrefabs[2]);
		//_
		SetPixels (112, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (113, new bool[] {true,true,true,true,true}, pixelPrefabs[2]);
		SetPixels (114, new bool[] {true,false,false,false,true}, pixelPrefabs[2]);
		SetPixels (115, new bool[] {true,false,true,false,true}, pixelPrefabs[2]);
		SetPixels (116, new bool[] {true,false,true,false,true}, pixelPrefabs[2]);
		SetPixels (117, new bool[] {true,false,true,true,true}, pixelPrefabs[2]);
		//_
		SetPixels (118, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (119, new bool[] {true,true,true,true,true}, pixelPrefabs[2]);
		SetPixels (120, new bool[] {false,true,false,false,false}, pixelPrefabs[2]);
		SetPixels (121, new bool[] {false,false,true,false,false}, pixelPrefabs[2]);
		SetPixels (122, new bool[] {false,false,false,true,false}, pixelPrefabs[2]);
		SetPixels (123, new bool[] {true,true,true,true,true}, pixelPrefabs[2]);
		//_
		SetPixels (124, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (125, new bool[] {true,false,false,false,true}, pixelPrefabs[3]);
		SetPixels (126, new bool[] {true,false,false,false,true}, pixelPrefabs[3]);
		SetPixels (127, new bool[] {true,true,true,true,true}, pixelPrefabs[3]);
		SetPixels (128, new bool[] {true,false,false,false,true}, pixelPrefabs[3]);
		SetPixels (129, new bool[] {true,false,false,false,true}, pixelPrefabs[3]);
		//_
		SetPixels (130, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (131, new bool[] {true,true,true,false,true}, pixelPrefabs[3]);
		SetPixels (132, new bool[] {true,false,true,false,true}, pixelPrefabs[3]);
		SetPixels (133, new bool[] {true,false,true,false,true}, pixelPrefabs[3]);
		SetPixels (134, new bool[] {true,false,true,false,true}, pixelPrefabs[3]);
		SetPixels (135, new bool[] {true,false,true,true,true}, pixelPrefabs[3]);
		//_
		SetPixels (136, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (137, new bool[] {true,true,true,true,true}, pixelPrefabs[4]);
		SetPixels (138, new bool[] {true,false,true,false,false}, pixelPrefabs[4]);
		SetPixels (139, new bool[] {true,false,true,false,false}, pixelPrefabs[4]);
		SetPixels (140, new bool[] {true,false,true,false,false}, pixelPrefabs[4]);
		SetPixels (141, new bool[] {true,true,true,true,true}, pixelPrefabs[4]);
		//_
		SetPixels (142, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (143, new bool[] {true,true,true,true,true}, pixelPrefabs[4]);
		SetPixels (144, new bool[] {false,false,false,true,false}, pixelPrefabs[4]);
		SetPixels (145, new bool[] {false,false,true,false,false}, pixelPrefabs[4]);
		SetPixels (146, new bool[] {false,false,false,true,false}, pixelPrefabs[4]);
		SetPixels (147, new bool[] {true,true,true,true,true}, pixelPrefabs[4]);
		//_
		SetPixels (148, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);	
		SetPixels (149, new bool[] {true,true,true,true,true}, pixelPrefabs[4]);
		SetPixels (150, new bool[] {true,false,true,false,true}, pixelPrefabs[4]);
		SetPixels (151, new bool[] {true,false,true,false,true}, pixelPrefabs[4]);
		SetPixels (152, new bool[] {true,false,true,false,true}, pixelPrefabs[4]);
		SetPixels (153, new bool[] {true,false,true,false,true}, pixelPrefabs[4]);
		//_
		SetPixels (154, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);	
		SetPixels (155, new bool[] {true,true,true,false,true}, pixelPrefabs[4]);
		SetPixels (156, new bool[] {true,false,true,false,true}, pixelPrefabs[4]);
		SetPixels (157, new bool[] {true,false,true,false,true}, pixelPrefabs[4]);
		SetPixels (158, new bool[] {true,false,true,false,true}, pixelPrefabs[4]);
		SetPixels (159, new bool[] {true,false,true,true,true}, pixelPrefabs[4]);
		//_
		SetPixels (160, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (161, new bool[] {true,true,true,true,true}, pixelPrefabs[4]);
		SetPixels (162, new bool[] {true,false,false,false,true}, pixelPrefabs[4]);
		SetPixels (163, new bool[] {true,false,false,false,true}, pixelPrefabs[4]);
		SetPixels (164, new bool[] {true,false,false,false,true}, pixelPrefabs[4]);
		SetPixels (165, new bool[] {true,true,true,true,true}, pixelPrefabs[4]);
		//_
		SetPixels (166, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);
		SetPixels (167, new bool[] {true,true,true,true,true}, pixelPrefabs[4]);
		SetPixels (168, new bool[] {false,true,false,false,false}, pixelPrefabs[4]);
		SetPixels (169, new bool[] {false,false,true,false,false}, pixelPrefabs[4]);
		SetPixels (170, new bool[] {false,true,false,false,false}, pixelPrefabs[4]);
		SetPixels (171, new bool[] {true,true,true,true,true}, pixelPrefabs[4]);
		//_
		SetPixels (172, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);	
		SetPixels (173, new bool[] {true,true,true,true,true}, pixelPrefabs[4]);
		SetPixels (174, new bool[] {true,false,true,false,true}, pixelPrefabs[4]);
		SetPixels (175, new bool[] {true,false,true,false,true}, pixelPrefabs[4]);
		SetPixels (176, new bool[] {true,false,true,false,true}, pixelPrefabs[4]);
		SetPixels (177, new bool[] {true,false,true,false,true}, pixelPrefabs[4]);
		//_
		SetPixels (178, new bool[] {false,false,false,false,false}, pixelPrefabs[1]);
		// After column 179 plays, the all-false column 180 leaves a one-tick gap before Update
		// wraps back to column 0. Its prefab is never spawned.
		SetPixels (179, new bool[] {true,true,true,false,true}, pixelPrefabs[1]);
		SetPixels (180, new bool[] {false,false,false,false,false}, pixelPrefabs[5]);


	}


	/// <summary>
	/// Rewinds playback to column 0 and resumes it. timer is left as it is, so the first column
	/// after a restart fires once the current countdown reaches zero, which can be up to spawnTime
	/// seconds later.
	/// </summary>
	public void TickerRestart ()
	{
		pixelIndex = 0;
		isPlaying = true;
	}


	void Update ()
	{
		if (isPlaying) {
			if (timer <= 0) {
				// The loop walks nozzles rather than the column. If nozzles.Length exceeded the
				// column length of five, the lookup would throw IndexOutOfRangeException; with
				// fewer nozzles the extra entries are ignored.
				for (int i = 0; i < nozzles.Length; i++) {
					// Both tables are read at the same pixelIndex, so a column and its prefab
					// always match.
					if (pixels [pixelIndex] [i])
						nozzles [i].SpawnPixel (pixelSetPrefabs[pixelIndex]);
				}

				// The timer is reset after firing rather than having spawnTime subtracted, so the
				// interval is about spawnTime plus one frame. For example, with spawnTime 0.1 and
				// 0.02-second frames: the firing frame sets 0.1, the next five frames bring it to
				// about 0, and the frame after that fires, roughly 0.12 seconds later.
				timer = spawnTime;

				pixelIndex++;

				// Wrapping here keeps pixelIndex in range for the next Update, so the pattern
				// loops for as long as isPlaying stays true.
				if (pixelIndex >= pixels.Length) {
					pixelIndex = 0;
				}

			} else {
				// Time.deltaTime is the last frame's duration in seconds, so the countdown runs in
				// game time whatever the frame rate. Firing can still only happen on a frame.
				timer -= Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// The pixelIndex parameter shadows the field of the same name, so this writes the given slot
	/// without moving playback. It needs Start's tables to exist and throws for an index outside
	/// them. Reusing an index replaces that column and its prefab.
	/// </summary>
	public void SetPixels (int pixelIndex, bool[] pixelsOnOff, GameObject pixelPrefab)
	{
		pixels [pixelIndex] = pixelsOnOff;
		pixelSetPrefabs[pixelIndex] = pixelPrefab;
	}
}
