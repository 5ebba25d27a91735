/*
 * Checks that a chained comparer breaks ties with its next key, and that time formatting lets the
 * hour field exceed sixty.
 */
using System.Collections.Generic;
using LittleEmpire2.Base.Util;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class UtilTests
    {
        class Row { public int Level; public string Name; }

        [Fact]
        public void CompareChainFallsThroughToTheNextKeyOnATie()
        {
            var rows = new List<Row> { new Row { Level = 1, Name = "b" }, new Row { Level = 2, Name = "c" }, new Row { Level = 1, Name = "a" } };
            rows.Sort(new CompareChain<Row>().Add(r => r.Level, true).Add(r => r.Name));
            // Level 2 sorts first, so the true flag gives descending order; the two Level 1 rows
            // fall through to Name ascending.
            Assert.Equal(new[] { "c", "a", "b" }, rows.ConvertAll(r => r.Name).ToArray());
        }

        [Fact]
        public void ParseTimeShowsHoursPastSixty()
        {
            // 219605 seconds is 61 × 3600 = 219600 plus 5.
            Assert.Equal("61:00:05", LittleEmpire2.GameLogic.UI.Utils.UIUtils.ParseTime(219605));
        }
    }
}
