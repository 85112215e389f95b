/*
 * Drives TouchPad2, YokePad and SendTouch by calling their pointer handlers directly after some
 * frames. Results are read from the control's transform and the CrossInput axes. The numbers below
 * fit a reach of max times Screen.width over 1280.
 */
using UnityEngine;
using Xunit;

public class InputTests : Scene
{
    [Fact]
    public void JoystickFollowsTheFingerWithinMaxAndSpringsBack()
    {
        Screen.width = 640;
        var pad = Make<TouchPad2>("Pad", 200, 200);
        pad.max = 100;
        Engine.Frame();

        // At width 640 the reach is 50, so offsets (10, 20) give 0.2 and 0.4. At (300, 300) the
        // offset (100, 100) is cut to length 50, which is 35.36 each way.
        pad.OnDrag(At(210, 220));
        Assert.Equal(new Vector3(210, 220, 0), pad.transform.position);
        Assert.Equal(0.2f, CrossInput.GetAxis("Horizontal"), 4);
        Assert.Equal(0.4f, CrossInput.GetAxis("Vertical"), 4);

        pad.OnDrag(At(300, 300));
        Assert.Equal(235.36f, pad.transform.position.x, 2);
        Assert.Equal(235.36f, pad.transform.position.y, 2);
        Assert.Equal(1, CrossInput.GetAxis("Horizontal"));
        Assert.Equal(1, CrossInput.GetAxis("Vertical"));

        pad.OnEndDrag(At(300, 300));
        Assert.Equal(new Vector3(200, 200, 0), pad.transform.position);
        Assert.Equal(0, CrossInput.GetAxis("Horizontal"));
        Assert.Equal(0, CrossInput.GetAxis("Vertical"));
    }

    [Fact]
    public void JoystickReadsItsRestPositionAgainAfterFourEndOfFrameWaits()
    {
        var pad = Make<TouchPad2>("Pad", 200, 200);
        pad.max = 100;
        Engine.Frame();
        pad.transform.position = new Vector3(300, 200, 0);
        Engine.Frames(2);
        // Three frames in, the pad goes back to 200, the rest it read at the start. After the
        // fourth frame it has read its rest again, now 300.
        pad.OnEndDrag(At(0, 0));
        Assert.Equal(200, pad.transform.position.x);

        pad.transform.position = new Vector3(300, 200, 0);
        Engine.Frame();
        pad.OnEndDrag(At(0, 0));
        Assert.Equal(300, pad.transform.position.x);
    }

    [Fact]
    public void YokeTiltsWithTheDragAndRecentresOnlyX()
    {
        var yoke = Make<YokePad>("Yoke", 640, 100);
        yoke.max = 150;
        Engine.Frame();
        Assert.Equal(0, yoke.pos.x);
        Engine.Frame();

        yoke.OnDrag(At(1000, 175));
        // x is clamped to 640 + 150 = 790, which gives Horizontal 1. The 75 up gives Pitch 0.5 and
        // a tilt of 350 degrees, that is -10.
        Assert.Equal(new Vector3(790, 175, 0), yoke.transform.position);
        Assert.Equal(350, yoke.transform.localEulerAngles.z, 3);
        Assert.Equal(1, CrossInput.GetAxis("Horizontal"));
        Assert.Equal(0.5f, CrossInput.GetAxis("Pitch"));

        yoke.OnEndDrag(At(1000, 175));
        // Only x recentres; y and Pitch stay where the drag left them.
        Assert.Equal(new Vector3(640, 175, 0), yoke.transform.position);
        Assert.Equal(0, yoke.transform.localEulerAngles.z, 3);
        Assert.Equal(0, CrossInput.GetAxis("Horizontal"));
        Assert.Equal(0.5f, CrossInput.GetAxis("Pitch"));
    }

    [Fact]
    public void YokeDeadZoneZeroesSmallOffsetsAndRescalesTheRest()
    {
        Screen.width = 1920;
        var yoke = Make<YokePad>("Yoke", 640, 100);
        yoke.max = 100;
        yoke.deadzone = 0.2f;
        Engine.Frames(2);
        // A panel toggled off and on scales max only once.
        yoke.gameObject.SetActive(false);
        yoke.gameObject.SetActive(true);
        Engine.Frames(2);

        // Width 1920 makes the reach 150, so 15 right is 0.1, inside the 0.2 dead zone. 75 left is
        // 0.5, rescaled to (0.5 - 0.2) / 0.8 = 0.375. A reach scaled twice, 225, would give about
        // 0.17.
        yoke.OnDrag(At(655, 100));
        Assert.Equal(0, CrossInput.GetAxis("Horizontal"));
        yoke.OnDrag(At(565, 100));
        Assert.Equal(-0.375f, CrossInput.GetAxis("Horizontal"), 4);
    }

    [Fact]
    public void ButtonForwardsItsTouchesToThePad()
    {
        var pad = Make<TouchPad2>("Pad", 200, 200);
        pad.max = 100;
        var button = Make<SendTouch>("Button");
        button.obj = pad.gameObject;
        Engine.Frame();

        button.OnPointerDown(At(250, 200));
        Assert.Equal(0.5f, CrossInput.GetAxis("Horizontal"));
        button.OnDrag(At(200, 150));
        Assert.Equal(-0.5f, CrossInput.GetAxis("Vertical"));
        Assert.Equal(new Vector3(200, 150, 0), pad.transform.position);
        // Lifting the finger on the button returns the pad to rest and zeroes the axes, as an end
        // of drag does.
        button.OnPointerUp(At(200, 150));
        Assert.Equal(new Vector3(200, 200, 0), pad.transform.position);
        Assert.Equal(0, CrossInput.GetAxis("Vertical"));
    }
}
