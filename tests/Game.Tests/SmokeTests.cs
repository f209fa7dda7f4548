using UnityEngine;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void LevelStarts()
    {
        var rule = Scene.Level();
        Assert.Equal("01:59", rule.uiCtrl.gameTimeText.text);
    }
}
