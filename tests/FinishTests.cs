using UnityEngine;
using Xunit;

public class FinishTests : GameTest
{
    [Fact]
    public void CarEnteringTheFinishOpensSuccessAndSavesTheNextLevel()
    {
        StartLevel();
        Do("frames 20", "hit car finish", "frames 30");
        Assert.Equal(1f, Get<UIWidget>("successPanel").alpha);
        Assert.Equal(2, PlayerPrefs.GetInt("ALV"));
        Assert.Equal(1, PlayerPrefs.GetInt("1_2"));
    }
}
