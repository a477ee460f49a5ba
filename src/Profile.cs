using System.Collections.Generic;

/// <summary>
/// The player's progress, kept in memory.
/// </summary>
public class Profile {

	public int score;
	public int levels = 1;
	public int haveGuns;
	public int rating;
	public Dictionary<int, int> stars = new Dictionary<int, int> ();

	public void setStars (int level, int count) {
		stars[level] = count;
	}
}
