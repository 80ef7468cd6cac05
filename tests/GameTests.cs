using System;
using System.IO;
using System.Numerics;
using UnityEngine;
using Xunit;
using static Game;

public class GameTests
{
    static string Start()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Main();
        return output.ToString();
    }

    [Theory]
    [InlineData("scene 1 asked for")]
    [InlineData("S held 1 s +<0.00, 1.00, 0.00> .*Running True")]
    [InlineData("A held 1 s .*facing <0, 0, 0> .*Running False")]
    [InlineData("contact above, Space.*velocity 0 ")]
    [InlineData("landed, Space .*velocity 6 .*Jump True")]
    [InlineData("Space in air .*velocity 9 ")]
    [InlineData("Space again .*velocity 9 ")]
    [InlineData("dead zone +<0.00, 3.00, 6.00>")]
    [InlineData("zip line 0.5 s, W +<0.00, 1.50, 8.00> facing <37, 0, 90> .*blocked True kinematic True tilt -90;")]
    [InlineData("zip line 1 s, W .*blocked False kinematic False tilt 0;")]
    [InlineData("quit asked for: True")]
    public void The_start_shows_each_job(string line) => Assert.Matches(line, Start());

    [Fact]
    public void Robot_walks_its_facing_and_turns_every_quarter_second()
    {
        Load(1);
        Play(0.3125f);
        var facing = robot.transform.rotation;
        Play(0.25f);
        Assert.InRange(Vector3.Distance(new Vector3(10, 0, 0.25f) + Vector3.Transform(Vector3.UnitZ / 5, facing), robot.transform.position), 0, 1e-3f);
        Assert.InRange(facing.eulerAngles.Y, -30, 30);
        Assert.NotEqual(facing, robot.transform.rotation);
    }
}
