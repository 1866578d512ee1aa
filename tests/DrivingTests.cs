/*
 * Checks how the car in level 1 answers driving input: gas and brake touches, the gear button, the
 * touch steering wheel, and tilt and left/right buttons. Each result is read back as the wheel
 * colliders' torques and steer angles. All input goes through GameTest's Do as player command
 * lines, so time passes only by the frames those lines ask for.
 */
using UnityEngine;
using Xunit;

public class DrivingTests : GameTest
{
    static WheelCollider Wheel(string name) { return Get<WheelCollider>(name); }

    /// <summary>A finger put on the wheel at its top and moved round it clockwise, a frame a step.</summary>
    static void TurnWheel(int steps, float degreesEach)
    {
        Do("touch wheelHit 0 100", "frames 1");
        for (int step = 1; step <= steps; step++)
        {
            float angle = step * degreesEach * Mathf.Deg2Rad;
            // The invariant culture keeps a dot as the decimal sign in the command, whatever
            // culture a test has set.
            Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "touch wheelHit {0} {1}", 100 * Mathf.Sin(angle), 100 * Mathf.Cos(angle)), "frames 1");
        }
    }

    [Fact]
    public void PedalsGearAndWheelDriveTheCarAfterItsStart()
    {
        StartLevel();
        // Ten frames into holding gas, the asserts still expect braking at 30 and no motor torque.
        // After 45 more frames the rear and front wheels both get 15.
        Do("touch gas", "frames 10");
        Assert.Equal(30f, Wheel("wheelRR").brakeTorque);
        Assert.Equal(0f, Wheel("wheelRR").motorTorque);
        Do("frames 45");
        Assert.Equal(15f, Wheel("wheelRR").motorTorque);
        Assert.Equal(15f, Wheel("wheelFL").motorTorque);
        Assert.Equal("gas_down", Get<UISprite>("gas").spriteName);
        // The gear click is expected to flip the motor torque's sign and light the reverse lights.
        Do("click gear", "frames 2");
        Assert.Equal(-15f, Wheel("wheelRR").motorTorque);
        Assert.True(Active("reverseLights"));
        Do("touch brake", "frames 2");
        Assert.Equal(30f, Wheel("wheelRR").brakeTorque);
        Assert.Equal(0f, Wheel("wheelRR").motorTorque);
        Assert.True(Active("brakeLights"));
        Do("release", "frames 3");
        // Three 20-degree steps carry the finger 60 degrees round. Both front wheels must then
        // share one steer angle above 5, which returns to 0 within 20 frames of release.
        TurnWheel(3, 20);
        Do("frames 1");
        Assert.True(Wheel("wheelFL").steerAngle > 5);
        Assert.Equal(Wheel("wheelFL").steerAngle, Wheel("wheelFR").steerAngle);
        Do("release", "frames 20");
        Assert.Equal(0f, Wheel("wheelFL").steerAngle);
    }

    [Fact]
    public void SpeedLimitCutsTheEngineAndSoundFollowsTheSetting()
    {
        StartLevel();
        Do("touch gas", "frames 110");
        Assert.True(Get<AudioSource>("car").isPlaying);
        Do("rpm wheelFL 500", "frames 1");
        Assert.Equal(0f, Wheel("wheelRR").motorTorque);
        Assert.Equal(0f, Wheel("wheelRR").brakeTorque);
        Assert.Equal(0.75f, Get<AudioSource>("car").volume, 2);
        Do("rpm wheelFL 100", "frames 1");
        Assert.Equal(15f, Wheel("wheelRR").motorTorque);
        Do("click setting", "frames 1", "pick sfx Off", "frames 1");
        Assert.False(Get<AudioSource>("car").isPlaying);
    }

    [Fact]
    public void WheelStopsAtOneTurnEitherWayAndReturnsWhenLetGo()
    {
        StartLevel();
        Do("frames 55");
        // Forty 30-degree steps go 1200 degrees round, yet difAngle is expected to stop at 45
        // either way.
        TurnWheel(40, 30);
        float limit = Get<direksiyon_v1>("direksiyonControl").difAngle;
        Assert.Equal(45f, System.Math.Abs(limit));
        Assert.Equal(0f, Get<UISprite>("wheel").transform.eulerAngles.z, 1);
        Do("release", "frames 30");
        Assert.Equal(0f, Get<direksiyon_v1>("direksiyonControl").difAngle);
        Assert.Equal(0f, Wheel("wheelFL").steerAngle);
    }

    [Fact]
    public void TiltAndButtonControlsSteerByTheControlSetting()
    {
        // With CONTROL 1, neither the wheel nor the left/right buttons are active. A tilt with x
        // 0.5 is expected to give a 30-degree steer angle.
        PlayerPrefs.SetInt("CONTROL", 1);
        StartLevel();
        Assert.False(Active("wheel"));
        Assert.False(Active("leftRight"));
        Do("frames 55", "tilt 0.5 -1 0", "frames 2");
        Assert.Equal(30f, Wheel("wheelFL").steerAngle, 3);
        // CONTROL is changed before the restart, so the reloaded level uses buttons. Holding one
        // for 100 frames should reach ±45.
        PlayerPrefs.SetInt("CONTROL", 2);
        Do("click pause", "click pauseRestart", "frames 57", "touch right", "frames 100");
        Assert.Equal(45f, Wheel("wheelFR").steerAngle, 0);
        Do("release", "frames 1", "touch left", "frames 100");
        Assert.Equal(-45f, Wheel("wheelFR").steerAngle, 0);
        Do("release", "frames 30");
        Assert.Equal(0f, Wheel("wheelFR").steerAngle, 1);
    }
}
