using Xunit;

namespace blocky.tests
{
    public class HighscoreTests
    {
        [Fact]
        public void higher_scores_rank_above_ties_go_by_wave_and_an_eleventh_does_not_enter()
        {
            highscore table = new highscore();
            table.empty();
            for (int i = 1; i <= 10; i++)
            {
                table.add(i * 100, "p" + i, 5);
            }
            Assert.Equal(1000, table.returnlist()[0].hscore);
            Assert.Equal(100, table.returnlist()[9].hscore);
            // A tie on score is broken by the wave: the higher wave ranks above, the lower below.
            Assert.Equal(4, table.rankcheck(600, 6));
            Assert.Equal(5, table.rankcheck(600, 4));
            table.add(600, "tie", 6);
            Assert.Equal("tie", table.returnlist()[4].name);
            Assert.Equal("p6", table.returnlist()[5].name);
            Assert.Equal("p2", table.returnlist()[9].name);
            // Below the tenth entry a score does not enter, and the table is unchanged.
            Assert.Equal(-1, table.rankcheck(150, 5));
            table.add(150, "late", 5);
            Assert.Equal("p2", table.returnlist()[9].name);
        }
    }
}
