/*
 * Runs the ManageDialog show methods on the GUI object of the FreeFlight1 scene through Harness
 * commands. It checks that each one leaves only its own Canvas panel active, that showWin's output
 * holds both PString.adkaiguankongzhi calls, and that showPause false hides the Canvas itself.
 */
using Xunit;

namespace Tests
{
	public class DialogTests : Harness
	{
		[Fact]
		public void EachShowMethodShowsItsPanelAndHidesTheOthers()
		{
			string shown = Run("load FreeFlight1", "call GUI ManageDialog.showWin true");
			Assert.True(Active("GUI/Canvas/WinUI"));
			Assert.False(Active("GUI/Canvas/LostUI") || Active("GUI/Canvas/PauseUI") || Active("GUI/Canvas/LoadingMission"));
			Assert.Contains("PString.adkaiguankongzhi(100)", shown);
			Assert.Contains("PString.adkaiguankongzhi(8)", shown);

			Run("call GUI ManageDialog.showLost true");
			Assert.True(Active("GUI/Canvas/LostUI"));
			Assert.False(Active("GUI/Canvas/WinUI"));

			Run("call GUI ManageDialog.showLoadingMission true");
			Assert.True(Active("GUI/Canvas/LoadingMission"));
			Assert.False(Active("GUI/Canvas/LostUI"));

			Run("call GUI ManageDialog.showPause false");
			Assert.False(Active("GUI/Canvas"));
		}
	}
}
