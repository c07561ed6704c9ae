/*
 * Checks that a ConditionSet stays blocked while any key blocks it, and that one Allow releases a
 * key blocked twice.
 */
using Talnovo.Conditions;
using Xunit;

public class ConditionTests
{
    [Fact]
    public void ASetStaysBlockedUntilEveryBlockerAllows()
    {
        ConditionSet set = new ConditionSet();
        set.Block(1);
        set.Block(1);
        set.Block(2);
        set.Allow(1);
        Assert.False(set.IsAllowed());
        set.Allow(2);
        Assert.True(set.IsAllowed());
    }
}
