using UnityEngine;
using Xunit;

public class Stage_Flow_Tests : Scene_Test
{
	[Fact]
	public void A_Boss_Below_Zero_Wins_The_Stage()
	{
		Run(0.1f);
		Boss.Health_CurrentVal = -1;
		Run(0.1f);

		Assert.True(Scene.PlayManager.Game_Victory);
		Assert.True(Scene.PlayManager.Victory_Popup.activeSelf);
		Assert.False(Scene.PlayManager.Restart_Popup.activeSelf);
		Assert.Equal(0, Boss.Health_CurrentVal);
	}
}
