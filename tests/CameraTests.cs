/*
 * Checks VelocityFollow against a Rigidbody player, which the stub engine moves by its velocity
 * and spin each 0.02 s frame. Each test sets the player through GameManager and builds a rig with
 * a Camera child, whose local position is the offset the rig gives the camera. It then reads the
 * rig's position, facing and that offset.
 */
using UnityEngine;
using Xunit;

public class CameraTests : Scene
{
    static Rigidbody Vehicle(string name, float yaw = 0)
    {
        var body = Make<Rigidbody>(name);
        // A yaw of 90 turns the vehicle's forward to +x, so velocities along x drive it forward or
        // in reverse.
        body.transform.rotation = Quaternion.Euler(0, yaw, 0);
        return body;
    }

    static VelocityFollow Rig()
    {
        var rig = Make<VelocityFollow>("Rig");
        var cam = new GameObject("Camera");
        cam.AddComponent<Camera>();
        cam.transform.parent = rig.transform;
        return rig;
    }

    static Vector3 Offset(VelocityFollow rig)
    {
        return rig.transform.GetChild(0).localPosition;
    }

    [Fact]
    public void RigChasesThePlayerAndLeansBackAndSideways()
    {
        var car = Vehicle("Car", 90);
        GameManager.SetPlayer(car.gameObject);
        var rig = Rig();
        car.velocity = new Vector3(20, 0, 0);
        // 250 frames are 5 s, long enough for the rig to settle.
        Engine.Frames(250);
        Assert.Equal(car.transform.position, rig.transform.position);
        Assert.True(rig.transform.forward.x > 0.99f);
        Assert.Equal(-1.5f, Offset(rig).z, 2);
        Assert.Equal(0, Offset(rig).x, 2);

        car.velocity = new Vector3(5, 0, 0);
        // -0.6 rad/s about y turns the car while it moves slowly. The offset swings sideways to x
        // -2 and z 0.
        car.angularVelocity = new Vector3(0, -0.6f, 0);
        Engine.Frames(250);
        Assert.Equal(0, Offset(rig).z, 2);
        Assert.Equal(-2, Offset(rig).x, 2);
    }

    [Fact]
    public void RigFacesBackwardOnlyWhenReversingFasterThan5()
    {
        var car = Vehicle("Car", 90);
        GameManager.SetPlayer(car.gameObject);
        var rig = Rig();
        car.velocity = new Vector3(-4, 0, 0);
        Engine.Frames(250);
        Assert.True(rig.transform.forward.x > 0.99f);
        car.velocity = new Vector3(-6, 0, 0);
        Engine.Frames(250);
        Assert.True(rig.transform.forward.x < -0.99f);
    }

    [Theory]
    [InlineData(60, 5, 6)]
    [InlineData(100, 0, 1)]
    public void RigStopsTurningWhileThePlayerSpinsAt90DegreesASecondOrMore(float spin, float least, float most)
    {
        var car = Vehicle("Car");
        GameManager.SetPlayer(car.gameObject);
        var rig = Rig();
        Engine.Frame();
        // One frame before the spin lets the rig start. 25 frames are 0.5 s, so the car turns 30
        // degrees at 60 per second and 50 at 100, while the rig turns only 5 to 6 and 0 to 1.
        car.angularVelocity = new Vector3(0, spin * Mathf.Deg2Rad, 0);
        Engine.Frames(25);
        Assert.InRange(rig.transform.rotation.eulerAngles.y, least, most);
    }

    [Fact]
    public void EveryLiveRigFollowsTheNewPlayer()
    {
        var car = Vehicle("Car");
        var plane = Vehicle("Plane");
        GameManager.SetPlayer(car.gameObject);
        var rig = Rig();
        var other = Rig();
        var fixedRig = Rig();
        fixedRig.m_Target = plane.transform;
        Engine.Frame();
        // A target set before the first frame is kept.
        Assert.Equal(plane.transform, fixedRig.m_Target);

        GameManager.SetPlayer(plane.gameObject);
        Assert.Equal(plane.transform, rig.m_Target);
        plane.velocity = new Vector3(0, 0, 20);
        Engine.Frames(10);
        Assert.Equal(plane.transform.position, rig.transform.position);

        // A destroyed rig takes no new player and keeps the plane.
        Object.Destroy(other.gameObject);
        GameManager.SetPlayer(car.gameObject);
        Assert.Equal(car.transform, rig.m_Target);
        Assert.Equal(plane.transform, other.m_Target);
    }
}
