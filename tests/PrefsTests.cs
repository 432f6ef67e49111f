/*
 * Tests Prefs over PlayerPrefs. dataReset(girl) clears the per-run keys, opens every transfer
 * slot, sets the next week's girl, sets day and step to 1, and recomputes look charm. Gold writes
 * add to the stored amount, and boolean reads treat any nonzero int as true.
 */
using UnityEngine;
using Xunit;

public class PrefsTests : GameTest
{
	[Fact]
	public void DataResetStartsTheGirlAtDayOne()
	{
		Prefs.setPrefsInt(Prefs.CHARM_SCORE, 50);
		Prefs.setPrefsInt(Prefs.INIT_CHARM_SCORE, 9);
		for (int i = 0; i < 5; i++)
		{
			Prefs.setPrefsBoolean(Prefs.DATE_CLEAR + i, true);
			Prefs.setPrefsInt(Prefs.DATE_STEP + i, 2);
			Prefs.setPrefsBoolean(Prefs.ONEC_PLAY + i, true);
		}

		Prefs.dataReset(2);

		Assert.False(PlayerPrefs.HasKey(Prefs.CHARM_SCORE));
		Assert.False(PlayerPrefs.HasKey(Prefs.INIT_CHARM_SCORE));
		for (int i = 0; i < 5; i++)
		{
			Assert.False(PlayerPrefs.HasKey(Prefs.DATE_CLEAR + i));
			Assert.False(PlayerPrefs.HasKey(Prefs.DATE_STEP + i));
			Assert.False(PlayerPrefs.HasKey(Prefs.ONEC_PLAY + i));
			Assert.True(Prefs.getPrefsBoolean(Prefs.TRANSFER_OPEN + i));
		}
		// The next girl is the one after 2. The next test shows 4 wrapping to 0.
		Assert.Equal(3, Prefs.getPrefsInt(Prefs.NEXT_WEEK_GIRL_NO));
		Assert.Equal(2, Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER));
		Assert.Equal(1, Prefs.getPrefsInt(Prefs.PLAY_DAY));
		Assert.Equal(1, Prefs.getPrefsInt(Prefs.PLAY_STEP));
		Assert.Equal(0, Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE));
	}

	[Fact]
	public void NextWeeksGirlWrapsAfterTheLast()
	{
		Prefs.dataReset(4);
		Assert.Equal(0, Prefs.getPrefsInt(Prefs.NEXT_WEEK_GIRL_NO));
	}

	[Fact]
	public void LookCharmComesFromTheWornUniformAndOwnedHair()
	{
		Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, 99);
		// Worn uniform slot 0 holds 1, which matches girl 1 and gives the 30 bonus with PROLOGUE
		// set. The three owned hair keys add 20.
		Prefs.setPrefsInt(Prefs.MEN_ITEM_ON + "_0", 1);
		Prefs.setPrefsBoolean(Prefs.PROLOGUE, true);
		Prefs.setPrefsBoolean(Prefs.MEN_ITEM + "_1_0", true);
		Prefs.setPrefsBoolean(Prefs.MEN_ITEM + "_1_2", true);
		Prefs.setPrefsBoolean(Prefs.MEN_ITEM + "_1_4", true);

		Prefs.dataReset(1);
		Assert.Equal(30 + 20, Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE));

		// Another girl's uniform, or no prologue yet, gives no uniform bonus.
		Prefs.dataReset(3);
		Assert.Equal(20, Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE));
		PlayerPrefs.DeleteKey(Prefs.PROLOGUE);
		Prefs.dataReset(1);
		Assert.Equal(20, Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE));
	}

	[Fact]
	public void GoldChangesAddToTheStoredGold()
	{
		// setPrefsGold adds: 1000 and then -300 leave 700.
		Prefs.setPrefsGold(1000);
		Prefs.setPrefsGold(-300);
		Assert.Equal(700, Prefs.getPrefsGold());
	}

	[Fact]
	public void AnyNonzeroValueReadsAsTrue()
	{
		Prefs.setPrefsInt("flag", 7);
		Assert.True(Prefs.getPrefsBoolean("flag"));
		Prefs.setPrefsBoolean("flag", false);
		Assert.False(Prefs.getPrefsBoolean("flag"));
		// A missing key reads as false.
		Assert.False(Prefs.getPrefsBoolean("missing"));
	}

	[Fact]
	public void TypedValuesSurviveARestart()
	{
		Prefs.setPrefsString(Prefs.UNITY_AD_TIME, "2026-12-15 00:00:00");
		Prefs.setPrefsFloat(Prefs.BGM_VOLUME_KEY, 0.25f);
		// The values are saved before Player.Reset, so they must reload from storage.
		PlayerPrefs.Save();
		Player.Reset();

		Assert.Equal("2026-12-15 00:00:00", Prefs.getPrefsString(Prefs.UNITY_AD_TIME));
		Assert.Equal(0.25f, Prefs.getPrefsFloat(Prefs.BGM_VOLUME_KEY));
	}
}
