using UnityEngine;
using Xunit;

public class SandboxTests : GameTest
{
    public SandboxTests() { Scenes.Start("sandbox", null); }

    [Fact]
    public void ParabolaTestMovesAShareOfTheRemainingWay()
    {
        Host.Frame();
        Assert.Equal(Vector3.Lerp(Vector3.zero, new Vector3(300, 200, 0), Host.Step).ToString(), GameObject.Find("Ball").transform.localPosition.ToString());
        float before = Vector3.Distance(GameObject.Find("Ball").transform.localPosition, new Vector3(300, 200, 0));
        Host.Frame();
        Assert.InRange(Vector3.Distance(GameObject.Find("Ball").transform.localPosition, new Vector3(300, 200, 0)), before * 0.97f, before * 0.99f);
    }
}
