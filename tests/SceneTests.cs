/*
 * Drives a fresh Scene per test with the same text lines the host reads, then checks camera and
 * turntable poses. xUnit builds a new instance for each test, so each test gets a new Scene, whose
 * constructor clears the previous objects. At allows 0.05 units and 0.05 degrees of error, and
 * Shown cuts the step names out of State.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SceneTests
{
    readonly Scene scene = new();
    Transform Camera => scene.camera.transform;

    void At(Transform point)
    {
        Assert.InRange(Vector3.Distance(point.position, Camera.position), 0, 0.05f);
        Assert.InRange(Quaternion.Angle(point.rotation, Camera.rotation), 0, 0.05f);
    }

    string Shown() => scene.State().Split("step ")[1].Split(' ')[0];

    [Fact]
    public void DragPansOverTheGround()
    {
        scene.Play("wait 5");
        scene.Play("drag 80 60 1");
        Assert.Equal("(6.00, 10.00, -4.00)", Camera.position.ToString());
    }

    [Fact]
    public void NumberKeyGlidesToItsPoint()
    {
        scene.Play("wait 5");
        var from = scene.points[0];
        var to = scene.points[1];
        scene.mover.MoveToPoint(2);
        scene.Play("Alpha2");
        Assert.Equal(50 * Scene.Frame, Vector3.Distance(from.position, Camera.position), 3);
        scene.Play("Alpha1");
        scene.Wait(1);
        // Points 0 and 1 lie 40 units apart and differ by 90 degrees of yaw, so this checks that
        // position and rotation have covered the same fraction of the glide.
        Assert.Equal(Vector3.Distance(from.position, Camera.position) / 40, Quaternion.Angle(from.rotation, Camera.rotation) / 90, 2);
        var before = Camera.position;
        scene.Wait(Scene.Frame);
        Assert.Equal(10 * Scene.Frame, Vector3.Distance(before, Camera.position), 3);
        scene.Play("wait 3");
        At(to);
    }

    [Fact]
    public void ArrowsShowOneStepAndGlideToItsPoint()
    {
        var log = new StringWriter();
        Console.SetOut(log);
        scene.Play("LeftArrow");
        scene.Play("wait 5");
        Assert.Equal("Step1", Shown());
        At(scene.points[0]);
        scene.Play("RightArrow");
        scene.Play("RightArrow");
        scene.Play("wait 5");
        Assert.Equal("Step3", Shown());
        At(scene.points[2]);
        scene.Play("RightArrow");
        Assert.Equal("Step3", Shown());
        // The stub Debug.Log writes to Console, so the StringWriter collects the log, which must
        // hold the message exactly twice by now.
        Assert.Equal(2, log.ToString().Split("index out of bounds").Length - 1);
        scene.Play("LeftArrow");
        Assert.Equal("Step2", Shown());
        scene.Play("LeftArrow");
        scene.stepSystem.steps = scene.stepSystem.steps[..1];
        // With one step left these presses have no assertion; the test only requires that they not
        // throw.
        scene.Play("RightArrow");
        scene.Play("LeftArrow");
    }

    [Fact]
    public void TurntableSpinsUntilClicked()
    {
        var spin = scene.turntable.transform;
        scene.Play("wait 1");
        // 30 degrees per second for one second about Y gives sin 15° ≈ 0.259 and cos 15° ≈ 0.966.
        // After the second click, one more second reaches 60°, with sin 30° = 0.5.
        Assert.Equal("(0.000, 0.259, 0.000, 0.966)", spin.rotation.ToString());
        scene.Play("click");
        scene.Play("wait 1");
        Assert.Equal("(0.000, 0.259, 0.000, 0.966)", spin.rotation.ToString());
        scene.Play("click");
        scene.Play("wait 1");
        Assert.Equal("(0.000, 0.500, 0.000, 0.866)", spin.rotation.ToString());
    }
}
