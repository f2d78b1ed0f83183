/*
 * Checks the board rules on a Board and its hole map Board.Holes, which is reached through the
 * type and so is shared state. The tests cover neighbours, hops, ball moves and the end-of-game
 * check. Holes are keyed by names such as M31, A8 or B10 and hold a player letter, or "*" when
 * free.
 */
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using Xunit;

public class BoardRulesTests
{
    [Fact]
    public void AdjacentsAreTheFreeNeighboursInAllSixDirections()
    {
        Board board = new Board();
        // On an empty board M31 has six free neighbours. The result's order is not relied on, so
        // it is sorted before comparing.
        Assert.Equal(new[] { "M22", "M23", "M30", "M32", "M39", "M40" }, board.GetPossibleAdjacents("M31").OrderBy(h => h));

        // Taking two of the neighbours drops exactly those two from the list.
        Board.Holes["M23"] = "A";
        Board.Holes["M40"] = "B";
        Assert.Equal(new[] { "M22", "M30", "M32", "M39" }, board.GetPossibleAdjacents("M31").OrderBy(h => h));
    }

    [Fact]
    public void HopsGoOverTheNearestTakenHoleToTheHoleAsFarPastIt()
    {
        Board board = new Board();
        // M32 next to M31 lands on M33; M29 two away lands on M27, two past it.
        Board.Holes["M32"] = "A";
        Board.Holes["M29"] = "A";
        // The landing hole M16 is taken.
        Board.Holes["M23"] = "A";
        Board.Holes["M16"] = "A";
        // M1, four away, would land off the grid; M55, three away, past the board's edge.
        Board.Holes["M1"] = "A";
        Board.Holes["M55"] = "A";
        // Only the two hops whose landing is free and on the board remain.
        Assert.Equal(new[] { "M27", "M33" }, board.GetPossibleHops("M31").OrderBy(h => h));
    }

    [Fact]
    public void MoveBallMovesOntoAFreeHoleOnly()
    {
        Board board = new Board();
        Board.Holes["A8"] = "A";
        Board.Holes["B8"] = "B";

        board.MoveBall("A8", "M2");
        Assert.Equal("*", Board.Holes["A8"]);
        Assert.Equal("A", Board.Holes["M2"]);

        // B8 is taken, so this move is refused and both balls stay where they are.
        board.MoveBall("M2", "B8");
        Assert.Equal("A", Board.Holes["M2"]);
        Assert.Equal("B", Board.Holes["B8"]);

        // A corner hole as the rules give it carries a trailing space.
        Board.Holes["C2"] = "C";
        string corner = board.GetPossibleAdjacents("C2").Single(h => h.TrimEnd() == "C1");
        board.MoveBall("C2", corner);
        Assert.Equal("C", Board.Holes["C1"]);
        board.MoveBall(corner, "C2");
        Assert.Equal("*", Board.Holes["C1"]);
        // Both moves go through the trimmed name, so the key with the space is never added to the
        // map.
        Assert.False(Board.Holes.ContainsKey(corner));
    }

    [Theory]
    [InlineData(2, "A", "B")]
    [InlineData(2, "B", "A")]
    [InlineData(3, "A", "B")]
    [InlineData(3, "D", "C")]
    [InlineData(3, "F", "E")]
    [InlineData(4, "C", "D")]
    [InlineData(4, "F", "E")]
    [InlineData(4, "D", "C")]
    [InlineData(4, "E", "F")]
    [InlineData(6, "A", "B")]
    [InlineData(6, "B", "A")]
    [InlineData(6, "C", "D")]
    [InlineData(6, "D", "C")]
    [InlineData(6, "E", "F")]
    [InlineData(6, "F", "E")]
    public void AFullTargetBaseWinsAndOneHoleShortDoesNot(int players, string player, string target)
    {
        Board board = new Board();
        // NumberOfPlayers is static, so each case sets it before the check. Each row pairs a
        // player letter with the ten-hole base that player must fill.
        BoardManager.NumberOfPlayers = (byte)players;
        for (int i = 1; i <= 10; i++)
            Board.Holes[target + i] = player;
        Assert.True(BoardManager.EndGameEvaluator(player, board));

        // Freeing just the tenth hole makes the same check fail.
        Board.Holes[target + "10"] = "*";
        Assert.False(BoardManager.EndGameEvaluator(player, board));
    }
}
