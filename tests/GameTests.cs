/*
 * Drives Program.Run with the same command lines a player would type and checks the printed
 * summary. The tests cover aiming, shot and penalty counting, potting, respawn timing, the end of
 * the game and the shape of the table's edge. xUnit creates a new instance of the class for each
 * test, so the constructor's SetUp gives every test a fresh scene. Run keeps only the summary of
 * the last line.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// One class, so that the tests take the one scene in turn.
public class GameTests
{
    public GameTests()
    {
        Program.SetUp();
    }

    static string Run(params string[] lines)
    {
        string seen = null;
        foreach (string line in lines)
            seen = Program.Run(line);
        return seen;
    }

    // A 100-pixel drag down the table, allowed anywhere on x = 0.
    static string Shoot(params string[] after)
    {
        // Pixel y 300 maps to world y 0 and pixel y 400 to world y 2, so the drag covers two world
        // units.
        return Run(new[] { "down 400 300", "up 400 400" }.Concat(after).ToArray());
    }

    [Fact]
    public void AimShowsHalfTheDragOppositeAndHidesOnTheBlockedSide()
    {
        Assert.Contains("arrow off", Run("wait 0.1"));
        // Pixel (400, 425) is world (0, 2.5), the cue; dragging to world (-2, 2.5) puts the arrow
        // at 0 - (-2) / 2 = 1.
        Assert.Contains("arrow (1.00, 2.50)", Run("down 400 425", "drag 300 425"));
        Assert.Contains("arrow off", Run("drag 500 425"));
        // Releasing on that side adds no shot.
        Assert.StartsWith("shots 0 ", Run("up 500 425"));
    }

    [Fact]
    public void ShotCountsOnceAndNoneWhileTheBallMoves()
    {
        Assert.Contains("shots 1 | penalties 0 | score 1 | label -", Shoot());
        Assert.StartsWith("shots 1 ", Shoot());
    }

    [Fact]
    public void ShotThatTouchesNothingCostsOneWhenItRests()
    {
        // A frame with no physics step after the release, as when frames outpace the physics.
        Shoot();
        // Update is non-public, so the reflection call needs the NonPublic flag to reach it.
        typeof(Cue).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Object.FindObjectOfType<Cue>(), null);
        Assert.Contains("penalties 0", Run("wait 0.5"));
        // In every expected line here, the score equals shots plus penalties, for example 1 + 1 =
        // 2.
        Assert.Contains("shots 1 | penalties 1 | score 2 | label - | arrow off | cue (0.00, 1.00)", Run("wait 4.5"));
    }

    [Fact]
    public void OnlyTheFirstBallTouchedIsJudged()
    {
        // Yellow touched first costs one penalty, and the later black touch adds nothing.
        Assert.Contains("penalties 1", Shoot("hit Cue YellowBall", "hit Cue Black", "wait 5"));
        Assert.Contains("penalties 2", Shoot("hit Cue Black", "wait 5"));
        Assert.Contains("penalties 2", Shoot("hit Cue Red1", "hit Cue YellowBall", "wait 5"));
        // Once all three reds are potted, touching the black first costs nothing, so the count
        // stays at 2.
        Run("hit Red1 Hole1", "hit Red2 Hole1", "hit Red3 Hole1");
        Assert.Contains("penalties 2", Shoot("hit Cue Black"));
    }

    [Fact]
    public void PottedBallsLeaveTheTableAndAYellowCostsOnePerRed()
    {
        Assert.Contains("penalties 0 | score 0 | label - | arrow off | cue (0.00, 2.50) | balls Black Red2 Red3 YellowBall", Run("hit Red1 Hole1"));
        // Two reds remain on the table, so the yellow costs 2.
        Assert.Contains("penalties 2 | score 2 | label - | arrow off | cue (0.00, 2.50) | balls Black Red2 Red3", Run("hit YellowBall Hole2"));
    }

    [Fact]
    public void PottedYellowComesBackAfterThreeQuartersOfASecond()
    {
        // After 0.7 s the yellow is still missing; by 0.8 s it is back as a copy.
        Assert.EndsWith("balls Black Red1 Red2 Red3", Run("hit YellowBall Hole1", "wait 0.7"));
        Assert.EndsWith("balls Black Red1 Red2 Red3 YellowBall(Clone)", Run("wait 0.1"));
        BallColour yellow = Object.FindObjectsOfType<BallColour>().Single(b => b.colour == BallColour.Colour.Yellow);
        Assert.InRange(yellow.transform.position.sqrMagnitude, 1.5f * 1.5f, 3.5f * 3.5f);
    }

    [Fact]
    public void PottedCueBallCostsTwoAndComesBackAtItsSpot()
    {
        // The cue is listed second in this hit, so order in a hit pair does not matter for the
        // potting.
        Assert.Contains("penalties 2 | score 2 | label - | arrow off | cue off", Run("hit Hole1 Cue"));
        Assert.Contains("cue off", Run("wait 0.7"));
        Assert.Contains("penalties 2 | score 2 | label - | arrow off | cue (0.00, 2.50)", Run("wait 0.1"));
        // Pixel x 0 is world x -8, so this release gives a long drag.
        Assert.Contains("shots 1 | penalties 5 | score 6 | label - | arrow off | cue (0.00, 2.50)", Run("down 400 425", "up 0 425", "wait 5"));
    }

    [Fact]
    public void BlackEndsTheGameAndTheCueNoLongerShoots()
    {
        Assert.Contains("label GAME OVER", Run("hit Black Hole1"));
        // SetUp is called again to reset the scene within this test.
        Program.SetUp();
        Assert.Contains("label YOU WIN", Run("hit Red1 Hole1", "hit Red2 Hole1", "hit Red3 Hole1", "hit Black Hole1"));
        Assert.Contains("shots 0 | penalties 0 | score 0 | label YOU WIN | arrow off", Run("down 400 425", "drag 300 425", "up 300 425"));
    }

    [Fact]
    public void TableEdgeIsAClosedCircleThatFollowsItsRadius()
    {
        // One frame lets the collider build its points.
        Run("wait 0.02");
        var table = Object.FindObjectOfType<CircleEdgeCollider2D>();
        Vector2[] points = table.GetComponent<EdgeCollider2D>().points;
        Assert.Equal(33, points.Length);
        Assert.Equal(4.5f, points[0].y);
        // The first and last points both sit at y = 4.5, which closes the loop.
        Assert.Equal(4.5f, points[32].y, 4);
        Assert.All(points, p => Assert.Equal(4.5f * 4.5f, p.sqrMagnitude, 3));

        table.Radius = 2;
        Run("wait 0.02");
        Assert.All(table.GetComponent<EdgeCollider2D>().points, p => Assert.Equal(4, p.sqrMagnitude, 3));
    }
}
