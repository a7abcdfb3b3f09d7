/*
 * Starts the sandbox scene before each test and checks its sample behaviours over simulated
 * frames: a ball easing toward a target, a spawner's depth and batches, an interface object
 * logging at start, and a camera fitted between corners.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SandboxTests : GameTest
{
    public SandboxTests() { Scenes.Start("sandbox", null); }

    [Fact]
    public void ParabolaTestMovesAShareOfTheRemainingWay()
    {
        Host.Frame();
        // On the first frame the ball covers the Host.Step share of the way from the origin to the
        // target.
        Assert.Equal(Vector3.Lerp(Vector3.zero, new Vector3(300, 200, 0), Host.Step).ToString(), GameObject.Find("Ball").transform.localPosition.ToString());
        float before = Vector3.Distance(GameObject.Find("Ball").transform.localPosition, new Vector3(300, 200, 0));
        Host.Frame();
        // The second frame leaves between 97% and 99% of the previous distance, so each frame
        // moves a share of what remains, not a fixed step.
        Assert.InRange(Vector3.Distance(GameObject.Find("Ball").transform.localPosition, new Vector3(300, 200, 0)), before * 0.97f, before * 0.99f);
    }

    [Fact]
    public void TestSpawnerSetsItsDepthAndSpawnsNineFacingTheEnemyEveryPeriod()
    {
        Host.Frame();
        Assert.Equal(2120, Get<UISprite>("Field/Spawner").depth);
        Host.Run(1.5f);
        // Nine clones appear by 1.5 s and nine more by 3.1 s; the negative x scale flips each
        // clone horizontally.
        Assert.Equal(9, GameObject.Find("Field").GetComponentsInChildren<UISprite>().Count(s => s.name == "test_man(Clone)"));
        Assert.All(GameObject.Find("Field").GetComponentsInChildren<UISprite>().Where(s => s.name == "test_man(Clone)"),
            s => Assert.Equal(new Vector3(-32, 32, 1), s.transform.localScale));
        Host.Run(1.6f);
        Assert.Equal(18, GameObject.Find("Field").GetComponentsInChildren<UISprite>().Count(s => s.name == "test_man(Clone)"));
    }

    [Fact]
    public void TheInspectorsInterfaceObjectIsCalledAtStart()
    {
        Host.Frame();
        Assert.Contains("TEST INTERFACE", Log);
    }

    [Fact]
    public void UIViewportFitsItsCameraToTheAreaBetweenItsCorners()
    {
        Host.Frame();
        Camera cam = Get<Camera>("ViewCamera");
        // The expected rect and size are what the scene's corner objects yield at the default
        // screen.
        Assert.Equal(new Rect(0.3125f, 0.25f, 0.375f, 0.5f).ToString(), cam.rect.ToString());
        Assert.Equal(0.5f, cam.orthographicSize, 4);
    }
}
