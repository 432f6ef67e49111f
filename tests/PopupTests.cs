/*
 * Checks the popup stack. OpenPopUP shows a named popup and fills its labels. ClosPopUP, the yes
 * button and the close button pop the newest popup and report through its callback with the caller
 * object. Callback records each report as result:caller, so the order of calls can be compared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PopupTests : GameTest
{
	readonly List<string> calls = new List<string>();
	void Callback(bool bOK, object caller) { calls.Add(bOK + ":" + caller); }

	[Fact]
	public void NoticeShowsItsTextWithOneOrTwoButtons()
	{
		StartMain();
		popup.OpenPopUP("notice", "first");
		Assert.True(popup.notice.activeSelf);
		Assert.Equal("first", Notice());
		Assert.True(popup.notice.transform.Find("boxGroup/btnGroup/one").gameObject.activeSelf);
		Assert.False(popup.notice.transform.Find("boxGroup/btnGroup/two").gameObject.activeSelf);

		// The trailing true selects the two-button layout in place of the single button.
		popup.OpenPopUP("notice", "second", Callback, "me", true);
		Assert.Equal("second", Notice());
		Assert.False(popup.notice.transform.Find("boxGroup/btnGroup/one").gameObject.activeSelf);
		Assert.True(popup.notice.transform.Find("boxGroup/btnGroup/two").gameObject.activeSelf);
	}

	[Fact]
	public void UnknownNamesDoNothing()
	{
		StartMain();
		// An unknown name opens nothing, so checkGameobject stays null and a later close has no
		// callback to fire.
		popup.OpenPopUP("nothing", "x", Callback, null);
		Assert.Null(popup.checkGameobject);
		popup.ClosPopUP(true);
		Assert.Empty(calls);
	}

	[Fact]
	public void DateAndPreviewFillTheirLabels()
	{
		StartMain();
		popup.OpenPopUP("date", null, null, "영화관");
		Assert.Equal("영화관", popup.date.transform.Find("boxGroup/date_icon/txt").GetComponent<UILabel>().text);
		Assert.Equal("[영화관]으로\n선택하시겠습니까?", popup.date.transform.Find("boxGroup/comment").GetComponent<UILabel>().text);

		// Each table key names the label or sprite it fills in the preview.
		Hashtable tbl = new Hashtable { { "girlSpriteName", "g1" }, { "balloonTxt", "hi" }, { "age", "18" }, { "comment", "kind" } };
		popup.OpenPopUP("preview", null, null, tbl);
		Transform box = popup.preview.transform.Find("boxGroup");
		Assert.Equal("g1", box.Find("girl/Sprite1").GetComponent<UISprite>().spriteName);
		Assert.Equal("hi", box.Find("comment/balloon/txt").GetComponent<UILabel>().text);
		Assert.Equal("18", box.Find("comment/state/age").GetComponent<UILabel>().text);
		Assert.Equal("kind", box.Find("comment/state/comment").GetComponent<UILabel>().text);
	}

	[Fact]
	public void YesAndClosePopTheNewestAndCallBackWithTheCaller()
	{
		StartMain();
		popup.OpenPopUP("attend", null, Callback, "attend");
		popup.OpenPopUP("notice", "sure?", Callback, "notice", true);

		// Yes closes only the newest popup, the notice, and calls back True with its caller. The
		// attend popup beneath it stays open.
		Yes();
		Assert.Equal(new[] { "True:notice" }, calls);
		Assert.False(popup.notice.activeSelf);
		Assert.True(popup.attend.activeSelf);

		// A button named close calls back False for the attend popup.
		popup.OnClick(new GameObject("close"));
		Assert.Equal(new[] { "True:notice", "False:attend" }, calls);
		Assert.False(popup.attend.activeSelf);

		// With the stack empty, a further close adds no call.
		popup.ClosPopUP(true);
		Assert.Equal(2, calls.Count);
	}
}
