using UnityEngine;
using Xunit;

public class PrefsTests : GameTest
{
	[Fact]
	public void DataResetStartsTheGirlAtDayOne()
	{
		Prefs.setPrefsInt(Prefs.CHARM_SCORE, 50);
		Prefs.setPrefsBoolean(Prefs.DATE_CLEAR + 2, true);

		Prefs.dataReset(2);

		Assert.False(PlayerPrefs.HasKey(Prefs.CHARM_SCORE));
		Assert.False(PlayerPrefs.HasKey(Prefs.DATE_CLEAR + 2));
		Assert.Equal(3, Prefs.getPrefsInt(Prefs.NEXT_WEEK_GIRL_NO));
		Assert.Equal(2, Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER));
		Assert.Equal(1, Prefs.getPrefsInt(Prefs.PLAY_DAY));
		Assert.Equal(1, Prefs.getPrefsInt(Prefs.PLAY_STEP));
	}
}
