/*
 * Plays scripted mouse input on the example level and checks the game scripts' shared state,
 * positions, tags and audio. Those scripts keep static fields, so the constructor resets them,
 * clears HomeAction's private static OnHouseEnter and rebuilds the level before each test. One
 * released frame then runs Awake and Start. Walk aims at a world point, WalkUntil repeats single
 * frames until a condition holds or 300 frames pass, and Output captures console text written
 * during a call.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Each test plays a new level, built by example/, from one frame with the button released.
public class JobTests
{
    public JobTests()
    {
        typeof(HomeAction).GetField("OnHouseEnter", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        (Movement.canMove, PlayerLight.changeRate, PlayerLight.maxAngle, Home.isAtHome, Home.hasCollected) = (true, -0.1f, 8f, false, false);
        Program.BuildLevel();
        Program.Play(false, 1);
    }

    static void Walk(float x, float y, int frames)
    {
        // 60 pixels per unit around the screen centre (400, 300) inverts the camera from
        // BuildLevel, so Walk(1, 0) aims at world (1, 0).
        Input.mousePosition = new Vector3(400 + 60 * x, 300 + 60 * y, 0);
        Program.Play(true, frames);
    }

    static void WalkUntil(float x, float y, Func<bool> done)
    {
        // The 300-frame cap, five seconds of game time, ends the loop even if done never turns
        // true; the asserts after it catch that case.
        for (int frame = 0; frame < 300 && !done(); frame++)
        {
            Walk(x, y, 1);
        }
    }

    internal static string Output(Action play)
    {
        var (console, output) = (Console.Out, new StringWriter());
        Console.SetOut(output);
        play();
        Console.SetOut(console);
        return output.ToString();
    }

    static Vector3 Player => GameObject.Find("Player").transform.position;
    static float Angle => PlayerLight.ilumination.spotAngle;
    static AudioSource Track(string name) => UnityEngine.Object.FindObjectOfType<AudioManager>().GetAudioSource(name);
    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    [Fact]
    public void PlayerWalksTowardTheCursorAndStopsWithinATenth()
    {
        Walk(0, 2.45f, 5);
        // Five frames aimed 2.45 units straight up are expected to give an upward velocity of 5
        // units a second, falling to zero once the button is released.
        Assert.Equal(new Vector2(0, 5), Movement.rigid.velocity);
        Program.Play(false, 1);
        Assert.False(Movement.isMoving);
        Assert.Equal(Vector2.zero, Movement.rigid.velocity);

        Walk(0, 2.45f, 60);
        Assert.True(Movement.isMoving);
        Assert.True(Vector2.Distance(Player, new Vector2(0, 2.45f)) < 0.1f);
        Assert.Equal(Vector2.zero, Movement.rigid.velocity);

        GameObject.Find("Player").GetComponent<Movement>().StopMovement();
        Walk(0, 2.45f, 10);
        Assert.Equal((Vector3.zero, false), (Player, Movement.canMove));
    }

    [Fact]
    public void LightShrinksWhileMovingAwayFromHomeUntilDark()
    {
        WalkUntil(0, 4.5f, () => !Home.isAtHome);
        float angle = Angle;
        Walk(0, 4.5f, 1);
        // The angle drops 0.1 in a 1/60 s frame; with the button still held, a 1/30 s step takes
        // 0.2 more, so the drop scales with deltaTime.
        Assert.Equal(angle - 0.1f, Angle, 4);
        // At angle 8 this expects a volume of 1 - 2.6/5.4, about 0.52, which reaches 1 when the
        // angle is down to 5.4.
        Assert.Equal(1 - (Angle - 5.4f) / 5.4f, Track("fadeMusic").volume, 4);
        Engine.Step(1f / 30);
        Assert.Equal(angle - 0.3f, Angle, 4);

        WalkUntil(0, 4.5f, () => !PlayerLight.iluminado);
        Assert.True(Angle <= 5.4f);
        Walk(0, 4.5f, 30);
        angle = Angle;
        Walk(0, 4.5f, 10);
        Assert.Equal(angle, Angle);
    }

    [Fact]
    public void LitPlayerCollectsAndTheCollectableFliesHome()
    {
        var collectable = GameObject.FindGameObjectsWithTag("Collectable")[0];
        // The first collectable is at (2.5, 0), and both circles have radius 0.5, so they touch
        // once the player passes x = 1.5 on the way to 1.8.
        Assert.Contains("Collected", Output(() => Walk(1.8f, 0, 30)));
        Assert.Equal((5, "Untagged", true, 9f), (Count("Collectable"), collectable.tag, Home.hasCollected, PlayerLight.maxAngle));
        Assert.True(Track("effect").isPlaying);
        Program.Play(false, 60);
        Assert.Equal(Vector3.zero, collectable.transform.position);
    }

    [Fact]
    public void BonusGrowsFromTheFifthPickupOn()
    {
        void Trip(float degrees)
        {
            Walk(1.8f * MathF.Cos(degrees * MathF.PI / 180), 1.8f * MathF.Sin(degrees * MathF.PI / 180), 30);
            Walk(0, 0, 40);
        }

        foreach (float degrees in new[] { 0f, 45, 135, 180 })
        {
            Trip(degrees);
        }
        // Each pickup raised the maximum angle by one, from 8 to 12; the fifth trip is expected to
        // add 6 and steepen the rate to -0.12.
        Assert.Equal((12f, -0.1f), (PlayerLight.maxAngle, PlayerLight.changeRate));
        Trip(225);
        Assert.Equal(18f, PlayerLight.maxAngle);
        Assert.Equal(-0.12f, PlayerLight.changeRate, 4);
    }

    [Fact]
    public void CollectablesShowOnlyToALitPlayerWhoAloneCollectsThem()
    {
        Assert.NotNull(GameObject.Find("Glow"));
        WalkUntil(0, 4.5f, () => !PlayerLight.iluminado);
        // (1.77, 1.77) lies about 2.5 units out at 45 degrees, on a collectable that the dark
        // player passes without picking up.
        Walk(1.77f, 1.77f, 60);
        Assert.Null(GameObject.Find("Glow"));
        Assert.Equal((6, 8f, false), (Count("Collectable"), PlayerLight.maxAngle, Home.hasCollected));
        Walk(0, 0, 60);
        Assert.NotNull(GameObject.Find("Glow"));
    }

    [Fact]
    public void HomeEntriesAreSilentFirstThenPlainThenUpgrade()
    {
        Assert.True(Home.isAtHome);
        Assert.Equal(1, Track("fadeMusic").volume);
        // Straight up is the gap left between the collectables, so this leaves home without a
        // pickup.
        Walk(0, 2.5f, 30);
        Assert.False(Home.isAtHome);

        Assert.DoesNotContain("entrou", Output(() => Walk(0, 0, 40)));
        Assert.Equal((true, 0f), (Home.isAtHome, Track("fadeMusic").volume));

        Walk(1.8f, 0, 30);
        Assert.Contains("entrou", Output(() => Walk(0, 0, 40)));
        Assert.False(Home.hasCollected);
    }

    [Fact]
    public void EnteringHomeAfterAPickupResetsTheLightAndStopsThePlayerAtTheOrigin()
    {
        Walk(1.8f, 0, 30);
        Assert.NotEqual(0, Count("LightPoint"));
        WalkUntil(0.3f, 0, () => Home.isAtHome);
        Assert.Equal((Vector3.zero, 9f, true, 0, 0f), (Player, Angle, PlayerLight.iluminado, Count("LightPoint"), Track("fadeMusic").volume));
    }

    [Fact]
    public void PlayerMovesAgainAfterTwoPickupsInOneTrip()
    {
        Walk(1.8f, 0, 30);
        Walk(1.27f, 1.27f, 30);
        Assert.Equal(4, Count("Collectable"));
        Walk(0, 0, 40);
        Walk(0, 2.5f, 40);
        Walk(0, 0, 40);
        Walk(0, 2.5f, 40);
        Assert.True(Movement.canMove);
        Assert.True(Player.y > 2);
    }

    [Fact]
    public void LightPointsAreLeftOneAtATimeAwayFromHomeOnly()
    {
        Walk(0, 0.9f, 12);
        Assert.Equal(0, Count("LightPoint"));
        WalkUntil(0, 2, () => !Home.isAtHome);
        Walk(0, 2, 1);
        var point = GameObject.FindGameObjectsWithTag("LightPoint").Single();
        Assert.Equal("Light Point(Clone)", point.name);
        Assert.True(MathF.Abs(point.transform.position.x - Player.x) <= 2 && MathF.Abs(point.transform.position.y - Player.y) <= 2.1f);
        Assert.Equal(-0.2f, point.transform.position.z);
        Walk(0, 2, 11);
        Assert.Equal(1, Count("LightPoint"));
        Walk(0, 2, 25);
        // The counts fit one point every 12 to 30 frames, which is BuildLevel's 0.2 to 0.5 s
        // delayRange at 60 frames a second: none in the next 11 frames, then one or two more in
        // the following 25.
        Assert.InRange(Count("LightPoint"), 2, 3);
    }

    [Fact]
    public void TrianglePatrolsBetweenItsTwoPoints()
    {
        var triangle = GameObject.Find("Triangulo").transform;
        Program.Play(false, 29);
        // At speed 2 the patrol covers the 2 units from -1 to 1 in 60 frames. Counting the
        // constructor's frame, the asserts expect x = 0 after 30 frames, back near 0 after 91 and
        // at -1 after 121.
        Assert.Equal(0, triangle.position.x, 2);
        Assert.Equal(-3.2f, triangle.position.y);
        Program.Play(false, 61);
        Assert.Equal(0, triangle.position.x, 1);
        Program.Play(false, 30);
        Assert.Equal(-1, triangle.position.x, 1);
    }

    [Fact]
    public void TriangleHitDropsALitPlayerToTheMinimumAndADarkOneNot()
    {
        WalkUntil(0, -3.6f, () => Angle <= 5.4f);
        // Walking down toward the triangle at y = -3.2, the angle is expected to reach 5.4 while
        // still lit, before the player drops below y = -2.5.
        Assert.Equal((5.4f, true), (Angle, PlayerLight.iluminado));
        Assert.True(Player.y > -2.5f);
        Walk(0, -3.6f, 1);
        Assert.False(PlayerLight.iluminado);
        Walk(0, -3.6f, 20);
        float angle = Angle;
        Program.Play(false, 120);
        Assert.Equal(angle, Angle);
    }
}
