/*
 * Drives the Menu scene through Play and checks the rating stars, the rating label's position and
 * the label's sorting. Taps run inside Play.Log so that console output, including any OpenURL
 * line, can be searched.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static bool Lit (string star) => Play.Find (star).transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled;

	[Fact]
	public void Rating_LightsAndLocksStarsAndFiveOpensTheStorePage ()
	{
		Play.Start ("Menu");
		Assert.Equal (0.7f * 160 / 9 / 20, Play.Find ("rate").transform.localScale.x, 4);
		// A three-star tap must not log OpenURL; only the five-star tap below is expected to.
		Assert.DoesNotContain ("OpenURL", Play.Log (() => Play.Do ("tap star3")));
		Assert.Equal (3, MApplication.instance.profile.rating);
		Assert.True (Lit ("star3"));
		// Play.On reads the star's collider, so a tapped star stays locked against further taps.
		Assert.False (Play.On ("star3"));
		Assert.False (Lit ("star4"));
		string url = File.ReadAllText (Path.Combine (System.AppContext.BaseDirectory, "Resources", "AppURL.txt"));
		Assert.Contains ("OpenURL " + url, Play.Log (() => Play.Do ("tap star5")));
		Assert.Equal ("Your Rating:", Play.Find ("rateLabel").GetComponent<MLabel> ().text);
	}

	[Fact]
	public void LabelResize_FollowsTheTextLength ()
	{
		Play.Start ("Menu");
		var label = Play.Find ("rateLabel");
		Assert.Equal (-2 + 0.15f * 8 + 0.6f, label.transform.position.x, 4);
		label.GetComponent<MLabel> ().text = "Your Rating:";
		Play.Do ("wait 0.1");
		// Expected x grows by 0.15 per character, so the 12-character "Your Rating:" moves the
		// label from -0.2 to 0.4.
		Assert.Equal (-2 + 0.15f * 12 + 0.6f, label.transform.position.x, 4);
	}

	[Fact]
	public void LabelUpUi_SetsItsSorting ()
	{
		Play.Start ("Menu");
		var renderer = Play.Find ("rateLabel").GetComponent<MeshRenderer> ();
		Assert.Equal (new object[] { 3, 3, "ui" }, new object[] { renderer.sortingOrder, renderer.sortingLayerID, renderer.sortingLayerName });
	}
}
