/*
 * Seeds a coin count, opens the scene and checks the skin picker: which slots show a lock overlay,
 * which skin is highlighted and drawn on the cannon, and that tapping another skin switches the
 * cannon, saves the pick to PlayerPrefs and keeps it after reopening.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SkinsTests : Scene
{
	static float Alpha(string name) => Get<CanvasGroup>(name).alpha;

	[Fact]
	public void PickerLocksHigherSlotsPicksTheNewestSkinAndSavesThePick()
	{
		PlayerPrefs.SetInt("CoinsCount", 90);
		Open();
		Frames(1);

		Assert.Equal("4", Get<Text>("CurrentLevelText").text);
		Assert.Equal(new float[] { 0, 1, 1 }, new[] { Alpha("Locked4"), Alpha("Locked5"), Alpha("Locked24") });
		Assert.True(Get<CanvasGroup>("Locked5").blocksRaycasts);
		Assert.Equal(1, Alpha("Selected4"));
		Assert.Equal("skin3", Get<SpriteRenderer>("CannonBack").sprite.name);
		Assert.Equal(Color.clear, Get<SpriteRenderer>("CannonTop").color);
		Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 1), Get<Text>("BallCountText").color);

		// Tapping Select 1 lights the Selected2 overlay but stores 1 as CurrentCannon, so the
		// overlay names run one above the saved index.
		Do("tap Skins Select 1");
		Assert.Equal(new float[] { 0, 1 }, new[] { Alpha("Selected4"), Alpha("Selected2") });
		Assert.Equal("skin1", Get<SpriteRenderer>("CannonBack").sprite.name);
		Assert.Equal(new Color(0.7764706f, 0.72156864f, 1.0f, 1.0f), Get<SpriteRenderer>("CannonTop").color);
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentCannon"));

		// Back on the same level, the player's pick stays.
		Open();
		Frames(1);
		Assert.Equal(1, Get<Skins>("Skins").currentCannon);
		Assert.Equal(1, Alpha("Selected2"));
	}
}
