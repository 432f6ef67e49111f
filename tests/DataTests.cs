using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
	static DataInfo Info { get { return ClassSingleton<DataInfo>.Instance; } }

	[Fact]
	public void TablesLoadFromResources()
	{
		DataPaser paser = ClassSingleton<DataPaser>.Instance;
		paser.getDayData();
		paser.getDatePointData();
		paser.getSkinshipBtnData();

		List<DayData> days = Info.getDayDataList();
		Assert.Equal(36, days.Count);
		Assert.Equal("월", days[0].day);
		Assert.Equal(1, days.Single(d => d.day_no == 3).event_no);
		Assert.Equal(2, days.Single(d => d.day_no == 6).event_no);
		Assert.Equal(3, days.Single(d => d.day_no == 7).event_no);
		Assert.Equal(25, Info.getDatePointDataList().Count);
		Assert.Contains(Info.getSkinshipBtnDataList(), r => r.girlNo == 1 && r.day == 5 && r.btnNo == 2);

		List<DialogTable> story = paser.loadStory("School/girl1_school1");
		Assert.Equal(10, story.Last().end);
		Assert.Equal(3, story.Single(r => r.choice_ment_1.Length > 0).choice_score_1);
		Assert.Equal("그냥 있어.", paser.getTalkData(1, 3, false)[1].message);
	}

	[Fact]
	public void SavedProgressIsCreatedOnceAndRewrittenByRow()
	{
		DataPaser paser = ClassSingleton<DataPaser>.Instance;
		paser.createGirlData();
		paser.createPhotoData();
		paser.getGirlData();
		paser.getPhotoData();
		Assert.Equal(6, Info.getGirlDataList().Count);
		Assert.Equal(20, Info.getPhotoDataList().Count);

		paser.setGirlData(new GirlData { girlNo = 3, buyLook = 1, lookChange = 1 });
		paser.setPhotoData(new PhotoData { groupNo = 2, girlNo = 3, have = 1 });
		// A second create leaves the saved files alone.
		paser.createGirlData();
		paser.createPhotoData();
		paser.getGirlData();
		paser.getPhotoData();

		Assert.Equal(new[] { 3 }, Info.getGirlDataList().Where(g => g.buyLook == 1 && g.lookChange == 1).Select(g => g.girlNo));
		PhotoData owned = Info.getPhotoDataList().Single(p => p.have == 1);
		Assert.Equal(2, owned.groupNo);
		Assert.Equal(3, owned.girlNo);
	}

	[Fact]
	public void AnOlderPhotoFileGetsTheGroupFourRows()
	{
		string path = Application.persistentDataPath + "/PhotoData.xml";
		List<PhotoData> old = new List<PhotoData>();
		for (int group = 1; group <= 3; group++)
			for (int girl = 1; girl <= 5; girl++)
				old.Add(new PhotoData { groupNo = group, girlNo = girl, have = group == 1 ? 1 : 0 });
		XmlParser.Write(old, path, true, true, true, false);

		ClassSingleton<DataPaser>.Instance.createPhotoData();
		ClassSingleton<DataPaser>.Instance.createPhotoData();

		List<PhotoData> rows = XmlParser.Read<PhotoData>(path, true, false, false);
		Assert.Equal(20, rows.Count);
		Assert.Equal(5, rows.Count(p => p.groupNo == 4 && p.have == 0));
		Assert.Equal(5, rows.Count(p => p.groupNo == 1 && p.have == 1));
	}
}
