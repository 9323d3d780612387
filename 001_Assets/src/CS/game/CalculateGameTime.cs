using UnityEngine;

// The player's total play time: kept by GameSaveLoad, counted from the last save while the game runs.
public class CalculateGameTime : MonoBehaviour
{
	[System.NonSerialized]
	public static CalculateGameTime self;

	private float mark;

	public static void Create()
	{
		if (self != null)
			return;
		self = new GameObject("CalculateGameTime").AddComponent<CalculateGameTime>();
		DontDestroyOnLoad(self.gameObject);
	}

	public virtual void Awake()
	{
		mark = Time.realtimeSinceStartup;
	}

	// Total play time in seconds, the time not saved yet included.
	public static int GetTime()
	{
		int total = GameSaveLoad.LoadTotalGameTime();
		if (self != null)
			total += (int)(Time.realtimeSinceStartup - self.mark);
		return total;
	}

	public virtual void SaveGameTimeNow()
	{
		int duration = (int)(Time.realtimeSinceStartup - mark);
		mark += duration;
		GameSaveLoad.SaveTotalGameTime(duration);
	}
}
