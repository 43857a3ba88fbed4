// The star-piece exchanges outside the shop's list and the face bar after the day's login bonus, through
// the game's code: the monster box's extension (GUIScreenMonsterTop's 508, the shop exchange 7), the
// life dialog's recovery (LifeNaviDialog's 517) on the fixture of ApiJobTests.cs, and the screen change
// that follows the login bonus screen on the GUI scene of GuiTests.cs.
using UnityEngine;
using Xunit;

public partial class ApiJobTests
{
	[Fact]
	public void BoxSpaceForAStarPieceIsSeenInTheNextUserInfoAndRefusedWithNone()
	{
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		int stars = player.StarPiece, box = player.UnitLimitMax;

		Assert.Equal("ok", Access(APIAccessId.SYSTEM_ADD_MONSTER_MAX));
		Assert.Equal(stars - 1, masterDataManager.Instance.userDataInfo.StarPiece);
		Assert.Equal(box + 5, masterDataManager.Instance.userDataInfo.UnitLimitMax);

		// no star piece left: the access's own check refuses it, nothing is sent
		player.StarPiece = 0;
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Assert.Equal("ng", Access(APIAccessId.SYSTEM_ADD_MONSTER_MAX, null, CloseAlert));
		Assert.Equal(box + 5, player.UnitLimitMax);
	}

	[Fact]
	public void LifeRecoveryTakesAStarPieceOnlyWhenTheLifeIsNotFull()
	{
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		int stars = player.StarPiece;
		Assert.Equal("ng", Access(APIAccessId.SYSTEM_RECOVER_STAMINA_ALL, null, CloseAlert));	// full already
		Assert.Equal(stars, player.StarPiece);

		player.Stamina = 3;
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_GET_PLAYER_AND_MONSTER_INFO));
		Assert.Equal("ok", Access(APIAccessId.SYSTEM_RECOVER_STAMINA_ALL));
		Assert.Equal(stars - 1, player.StarPiece);
		Assert.Equal(player.StaminaMax, player.Stamina);
	}
}

public class FaceBarTests
{
	// GUIScreenLoginBonus.ShowGUI hides the face bar; the next screen's ShowGUI shows it again
	[Fact]
	public void TheFaceBarHiddenByTheLoginBonusComesBackWithTheNextScreen()
	{
		GuiTests.Scene();
		GUIMain.ReqScreen("UIHelpTop", false);
		EngineHost.Step();
		GUIFace.HideLocator();
		Assert.False(GUIFace.instance.gameObject.activeSelf);

		GUIMain.ReqScreen("UIRegulation", false);
		EngineHost.Step();
		Assert.True(GUIFace.instance.gameObject.activeSelf);
	}
}
