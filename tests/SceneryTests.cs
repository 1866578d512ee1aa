/*
 * Drives the game through scripted steps and checks its scenery: camera presets and tilt roll,
 * timed obstacle tweens, an obstacle stopped by the car, a sensor-opened gate, the showroom car
 * and lightmap cycle, the anchored viewport camera, and the prefs-driven level label and light
 * shadows. Each test starts either a level or the menu shell, advances a counted number of frames
 * with Do, then reads objects by name through Get, Active or GameObject.Find.
 */
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
    [Fact]
    public void CameraSwitchCyclesEightPresetsAndFollowsTheCar()
    {
        StartLevel();
        Do("frames 15");
        CarSmoothFollow follow = Get<CarSmoothFollow>("cam");
        // Fifteen frames after start the follow camera holds preset 0, whose distance is 7.
        Assert.Equal(7f, follow.distance);
        Do("click camSwitch", "click camSwitch", "click camSwitch", "click camSwitch", "click camSwitch");
        // Five clicks from index 0 land on preset 5, and that index is saved to the CAMIINDEX
        // pref.
        Assert.Equal(4.5f, follow.distance);
        Assert.Equal(-80f, follow.leftright);
        Assert.Equal(5, PlayerPrefs.GetInt("CAMIINDEX"));
        Do("click camSwitch", "click camSwitch", "click camSwitch");
        // Eight clicks in all wrap back to index 0 (8 mod 8), so the first preset's distance,
        // height and side angle return.
        Assert.Equal(7f, follow.distance);
        Assert.Equal(16.4f, follow.height);
        Assert.Equal(0f, follow.leftright);
        Do("frames 300");
        Vector3 car = GameObject.Find("car").transform.position;
        // After 300 frames the camera has eased to 16.4 above the car and 7 behind it along world
        // z, within 0.05.
        Assert.True(Vector3.Distance(car + new Vector3(0, 16.4f, -7), follow.transform.position) < 0.05f);
        // Stepping from the camera along its forward axis by its distance to the car must reach
        // the car, so the camera is aimed at it.
        Assert.True(Vector3.Distance(car, follow.transform.position + follow.transform.rotation * Vector3.forward * Vector3.Distance(car, follow.transform.position)) < 0.05f);
        Do("click camSwitch");
        Assert.Equal(5f, follow.distance);
        // A ninth click moves to index 1, whose distance is 5.
        Assert.Equal(1, PlayerPrefs.GetInt("CAMIINDEX"));
    }

    [Fact]
    public void TiltRollsTheCameraEased()
    {
        StartLevel();
        Do("tilt 0.5 0.5 0", "frames 1");
        float first = Get<Camera>("Main Camera").transform.eulerAngles.z;
        // One frame after the tilt the roll has only begun: a small negative angle, which
        // eulerAngles reports as just under 360.
        Assert.InRange(first, 355f, 359.9f);
        Do("frames 300");
        // After 300 frames the eased roll settles at -45 degrees, reported as 315.
        Assert.Equal(315f, Get<Camera>("Main Camera").transform.eulerAngles.z, 0);
    }

    /// <summary>
    /// Local values are read so the checks hold wherever the obstacles' parents sit.
    /// </summary>
    static float Height(string name) { return GameObject.Find(name).transform.localPosition.y; }
    static Vector3 Angles(string name) { return GameObject.Find(name).transform.localRotation.eulerAngles; }

    [Fact]
    public void EachObstacleTypeOpensAndClosesOnItsTimers()
    {
        StartLevel();
        // Checks fall at 125, 275, 375 and 675 frames after start, each where a timed tween has
        // finished one phase.
        Do("frames 125");
        Assert.Equal(270f, Angles("mechanic2").x, 1);
        Assert.Equal(3f, Height("mechanic3"), 3);
        Assert.Equal(0f, Angles("mechanic4").z, 1);
        Do("frames 150");
        Assert.Equal(new Vector3(10, 0, 3), GameObject.Find("mechanic1").transform.localPosition);
        Assert.Equal(new Vector3(20, 0, 20), GameObject.Find("mechanic2").transform.localPosition);
        Assert.Equal(0f, Angles("mechanic2").x, 1);
        Assert.Equal(31f, Angles("mechanic4").z, 1);
        Assert.Equal(3f, Height("mechanic3"), 3);
        Do("frames 100");
        Assert.Equal(0f, Height("mechanic3"), 3);
        Do("frames 300");
        Assert.Equal(0f, GameObject.Find("mechanic1").transform.localPosition.z, 3);
    }

    [Fact]
    public void CarContactStopsAnObstacleAndTheSensorOpensAGate()
    {
        StartLevel();
        // The contact comes after the obstacle has started moving; 600 frames later its tween is
        // off and it rests below z 1, short of the z 3 it reaches when left alone.
        Do("frames 20", "hit car mechanic1", "frames 600");
        Assert.False(Get<TweenPosition>("mechanic1").enabled);
        Assert.True(GameObject.Find("mechanic1").transform.localPosition.z < 1);
        // Hitting the sensor raises the mechanic3 gate to height 3 within 60 frames.
        Do("frames 20", "hit car gateSensor", "frames 60");
        Assert.Equal(3f, Height("mechanic3"), 3);
    }

    [Fact]
    public void ShowroomSwitchesCarsAndLightmaps()
    {
        Shell.Start();
        Assert.True(Active("car1"));
        Assert.False(Active("car2"));
        // The showroom starts on car1, with its lightmap in slot 0 and its body renderer using
        // that slot.
        Assert.Equal("car1_lightmap", LightmapSettings.lightmaps[0].lightmapFar.name);
        Assert.Equal(0, Get<MeshRenderer>("car1Body").lightmapIndex);
        // Cars and lightmaps swap every 250 frames, so two swaps bring car1 and its lightmap back.
        Do("frames 250");
        Assert.False(Active("car1"));
        Assert.Equal("car2_lightmap", LightmapSettings.lightmaps[0].lightmapFar.name);
        Assert.Equal(0f, Get<MeshRenderer>("car2Body").lightmapTilingOffset.w);
        Do("frames 250");
        Assert.True(Active("car1"));
        Assert.Equal("car1_lightmap", LightmapSettings.lightmaps[0].lightmapFar.name);
    }

    [Fact]
    public void ViewportFollowsItsAnchorsAndHidesWithTheTopLeftOne()
    {
        Shell.Start();
        Camera view = Get<Camera>("viewport");
        // 240/720 puts the bottom edge of the viewport a third of the way up the screen.
        Assert.Equal(new Rect(0.25f, 240f / 720, 0.5f, 0.5f), view.rect);
        Assert.Equal(0.5f, view.orthographicSize);
        Assert.True(view.enabled);
        GameObject.Find("viewTopLeft").SetActive(false);
        // The camera is switched off one frame after the anchor object is deactivated, not at
        // once.
        Do("frames 1");
        Assert.False(view.enabled);
    }

    [Fact]
    public void LevelLabelAndShadowsFollowThePrefs()
    {
        PlayerPrefs.SetInt("ALV", 7);
        PlayerPrefs.SetInt("FIRST_SHADOW", 1);
        PlayerPrefs.SetInt("RTS", 1);
        Shell.Start();
        // ALV is shown zero-padded to two digits, so 7 becomes "Level 07".
        Assert.Equal("Level 07", Get<UILabel>("levelLabel").text);
        Do("click fastStart", "frames 3");
        Assert.Equal("Level 07", Get<UILabel>("levelLabel").text);
        // With RTS at 1 the light casts no shadows; the pref is read again when the level
        // restarts, so setting it to 0 yields hard shadows.
        Assert.Equal(LightShadows.None, Get<Light>("light").shadows);
        PlayerPrefs.SetInt("RTS", 0);
        Do("click pause", "click pauseRestart", "frames 3");
        Assert.Equal(LightShadows.Hard, Get<Light>("light").shadows);
    }
}
