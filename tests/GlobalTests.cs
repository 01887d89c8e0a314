/*
 * Checks Global's counters and level logic directly, with no scene loaded. Each item name must map
 * to its own counter. CheckNextLevel must advance only when the current level's items are gone,
 * stepping over levels already empty.
 */
using System.Linq;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GlobalTests {
    [Fact]
    public void ItemCountsEachNameApartAndIgnoresAnUnknownOne() {
        string[] names = { "A PEA", "A PIECE OF STEAK", "A POTATO", "YOUR SODA", "YOUR SMALL PLATE", "YOUR PLATE", "YOUR STEAK KNIFE",
            "YOUR KNIFE", "YOUR FORK", "YOUR GLASS", "A TABLE", "A CHAIR", "THE MENU", "THE RESTAURANT" };
        // Every public int field except level counts one kind of item. Select is lazy, so each
        // Reset and Item pair runs only when Distinct enumerates it; fourteen distinct fields mean
        // no two names share a counter.
        var counts = typeof(Global).GetFields().Where(f => f.FieldType == typeof(int) && f.Name != "level").ToArray();
        var counted = names.Select(name => {
            Global.Reset();
            Global.Item(name, 1);
            return Assert.Single(counts, f => (int)f.GetValue(null) == 1);
        });
        Assert.Equal(names.Length, counted.Distinct().Count());
        Global.Reset();
        Global.Item("A SPOON", 1);
        Assert.All(counts, f => Assert.Equal(0, (int)f.GetValue(null)));
    }

    [Fact]
    public void CheckNextLevelMovesOnOnlyWhenTheLevelIsEaten() {
        Global.Reset();
        // At level 0 nothing moves the game on, even with no items counted.
        Assert.False(Global.CheckNextLevel());
        Global.level = 1;
        Global.Item("YOUR SODA", 1);
        Global.Item("YOUR FORK", 1);
        Global.Item("A CHAIR", 1);
        // With the soda, fork and chair each counted once, level one is not finished while the
        // soda remains. Removing each item then advances exactly one level, and only the last sets
        // ending.
        Assert.False(Global.CheckNextLevel());
        Global.Item("YOUR SODA", -1);
        Assert.True(Global.CheckNextLevel());
        Assert.Equal(2, Global.level);
        Global.Item("YOUR FORK", -1);
        Assert.True(Global.CheckNextLevel());
        Assert.Equal(3, Global.level);
        Assert.False(Global.ending);
        Global.Item("A CHAIR", -1);
        Assert.True(Global.CheckNextLevel());
        Assert.Equal(4, Global.level);
        Assert.True(Global.ending);
        Global.Reset();
        Assert.Equal(0, Global.level);
        Assert.False(Global.ending);
    }

    [Fact]
    public void CheckNextLevelCascadesPastLevelsAlreadyEaten() {
        Global.Reset();
        Global.level = 1;
        Global.Item("A TABLE", 1);
        // Level one and two items are all zero here, so one call steps from 1 to 3; the table
        // keeps level three open.
        Assert.True(Global.CheckNextLevel());
        Assert.Equal(3, Global.level);
    }
}
