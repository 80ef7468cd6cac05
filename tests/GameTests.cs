/*
 * Sends console output into a writer and runs the example's Main once, in the static constructor,
 * before any case. Each case then checks one expected pattern against everything printed.
 */
using System;
using System.IO;
using Xunit;

public class GameTests
{
    static readonly StringWriter output = new();

    static GameTests()
    {
        Console.SetOut(output);
        Game.Main();
    }

    /// <summary>
    /// Each pattern is a regex searched over the whole output, so ".*" stays inside one printed
    /// line, " +" allows Show's padding, "-?0.00" allows a negative zero, and the order of the
    /// lines is not checked.
    /// </summary>
    [Theory]
    [InlineData("no key: scene asked for: none")]
    [InlineData("a key: scene asked for: 1")]
    [InlineData("S held 1 s +<4.00, 1.00, -?0.00> .*Running True")]
    [InlineData("A held 1 s .*facing <0, 0, 0> .*Running False")]
    [InlineData("side contact, Space .*velocity 0 ")]
    [InlineData("landed, Space .*velocity 6 .*Jump True")]
    [InlineData("Space in air .*velocity 9 ")]
    [InlineData("Space again .*velocity 9 ")]
    [InlineData("robot <9.73, 0.00, 0.71> facing <0, -40, 0>")]
    [InlineData("dead zone +<0.00, 3.00, 6.00>")]
    [InlineData("zip line 0.5 s, W +<0.00, 1.50, 8.00> facing <37, 0, 90> velocity 9 Running False .*blocked True kinematic True tilt -90;")]
    [InlineData("zip line 1 s, W .*blocked False kinematic False tilt 0;")]
    [InlineData("walk, fall, no point +<0.00, 1.00, 0.00>")]
    [InlineData("quit asked for: True")]
    public void The_start_shows_each_job(string line) => Assert.Matches(line, output.ToString());
}
