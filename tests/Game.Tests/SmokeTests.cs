using UnityEngine;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void CraneOpens()
    {
        Scene.Fresh();
        var crane = Scene.Truck();
        bool done = false;
        crane.ChangeControl(true, () => done = true);
        Scene.Run(5);
        Assert.True(done);
        Assert.True(crane.inOpenState);
        Scene.Axis(crane.bodyRotationAxisName, 1);
        Scene.Run(1);
        Assert.True(crane.body.GetCurrentValue() > 5);
    }
}
