/*
 * Checks that one Load of the main scene initializes Game.game without logging any exception,
 * opens creator view 0 in the playEmpty sub-state and shows the tutorial.
 */
using Talnovo.Creator.UI;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheMainSceneStartsTheGameAndTheTutorial()
    {
        int exceptions = Debug.exceptionCount;

        Start.Load();

        Assert.True(Game.game.isInitialized);
        Assert.Equal(exceptions, Debug.exceptionCount);
        Assert.Equal(0, Game.game.GetCreatorUI().GetActiveViewIndex());
        Assert.Equal(GuiSubState.playEmpty, Game.game.gui.guiSubState);
        Assert.True(Object.FindObjectOfType<TalnovoTutorial>().isActiveAndEnabled);
    }
}
