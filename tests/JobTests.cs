using UnityEngine;
using Xunit;

public class JobTests
{
	[Fact]
	public void StageOneIsWonByShooting()
	{
		Play.Reset();
		Play.Battle(1);
		Assert.True(Play.Shows("HP:5\nTIME:000\n0/1"));
		Play.Run("key a 420");
		Assert.True(Play.Shows("HP:2\nTIME:006\n1/1"));
		Play.Run("frames 180");
		Assert.True(Play.Shows("YOU WIN"));
		Assert.True(Play.Shows("198 COIN GET"));
		Assert.Equal(198, PlayerPrefs.GetInt("MonsterCar_coinNum"));
		Assert.Equal(1, PlayerPrefs.GetInt("MonsterCar_StageWin"));
	}
}
