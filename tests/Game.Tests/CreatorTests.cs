/*
 * Checks the editor's building jobs end to end by feeding the Player's scripted commands (taps,
 * drags, keys and frame waits) and then reading the game's state. Most tests start from
 * OpenAndPlace, which opens the template and drops one inventory item. They then compare positions
 * with AssertAt's 0.01 tolerance, count the scene's assets with Assets, or read the draft saved
 * under the persistent data folder.
 */
using System.IO;
using System.Linq;
using Talnovo.Conditions;
using UnityEngine;
using Xunit;
using static Start;

// The creator's jobs, from the start, with the Player's commands: the "Create New" template opened in
// the editor, the block placed from the inventory under the finger at (1100, 600), which the grid snaps
// to (2, 0, 1), standing on the ground.
public class CreatorTests
{
    /// <summary>
    /// Positions are compared by distance rather than equality because they come out of float
    /// maths; on failure the message shows both vectors.
    /// </summary>
    static void AssertAt(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", was " + actual);
    }

    /// <summary>
    /// Returns every X_Asset now in the scene; the tests count these to see clones, deletions,
    /// wipes and undos.
    /// </summary>
    static X_Asset[] Assets()
    {
        return Object.FindObjectsOfType<X_Asset>();
    }

    // The editor open on the "Create New" template (its build tutorial already done), one item placed.
    static X_Asset OpenAndPlace(int item = 1)
    {
        CreateNew();
        // The clone index is one-based and follows the inventory order checked in the first test:
        // 1 is the cube and 2 is the character.
        Run("drag AssetInventoryItem(Clone)#" + item + " 1100 600", "frames 20");
        // Single fails the test if the drop placed nothing or more than one asset.
        return Assets().Single();
    }

    [Fact]
    public void CreateNewOpensTheEditorWithTheTemplatesStyleAndInventory()
    {
        // Starts from the first screen: the tutorial is closed, then Build New Game highlights the
        // Create New entry.
        PhotonNetwork.Reset();
        Start.Load();
        Run("tap Tutorial/PartOne/Button_Close", "tap Button_Build_New_Game");
        Assert.True(Commands.Find("CreateNew/Highlight").activeSelf);

        Run("tap CreateNew", "frames 30");

        Assert.Equal(GuiSubState.editorActive, Game.game.gui.guiSubState);
        Assert.Equal("Create New", Game.game.loadedTemplate);
        Assert.IsType<X_Style_Journey1>(Game.game.assets.styleAsset);
        Assert.Equal(new[] { "x_cubelightblue", "x_characteraristocrat" }, Game.game.gui.guiEditor.editorButtons.inventory.assetInventoryItems.Select(i => i.slug));
        Assert.True(Game.game.buildTutorialRunning);
    }

    [Fact]
    public void AnItemDraggedInIsPlacedOnTheGridSelectedAndSavedAsANewDraftAndATapOnTheGroundOrOnItDeselectsOrSelectsIt()
    {
        X_Asset cube = OpenAndPlace();
        AssertAt(new Vector3(2f, 0f, 1f), cube.transform.position);
        Assert.Same(cube, Game.game.controls.selectAndDrag.GetSelectedAsset());
        Assert.True(Game.game.gui.GetContextMenu().gameObject.activeSelf);
        // A new scene's first quick save (the drag's end) names its draft by a new id.
        string draft = Assert.Single(Directory.GetFiles(Path.Combine(Application.persistentDataPath, "TalnovoSavegames"), "*.txt"));
        Assert.True(System.Guid.TryParse(Path.GetFileNameWithoutExtension(draft), out _), draft);
        Assert.Equal("x_cubelightblue", JsonUtility.FromJson<SaveGame>(File.ReadAllText(draft)).assetsInScene[0].slug);

        // A touch at (300, 300), away from the cube, deselects it; touching (1100, 600) again
        // selects the same cube.
        Run("touch 300 300");
        Assert.Null(Game.game.controls.selectAndDrag.GetSelectedAsset());
        Assert.False(Game.game.gui.GetContextMenu().gameObject.activeSelf);

        Run("touch 1100 600");
        Assert.Same(cube, Game.game.controls.selectAndDrag.GetSelectedAsset());
        Assert.True(Game.game.gui.GetContextMenu().gameObject.activeSelf);
    }

    [Fact]
    public void TheRotationGizmoTurnsTheAssetBySnapSteps()
    {
        X_Asset cube = OpenAndPlace();

        // Dragging the rotation gizmo to this point gives 75 degrees.
        Run("drag RotationGizmo 1194 437");

        Assert.Equal(75f, cube.transform.eulerAngles.y, 3);
        // A zero remainder shows the angle is a whole number of rotationSnap steps.
        Assert.Equal(0f, cube.transform.eulerAngles.y % Game.game.controls.grid.rotationSnap, 3);
    }

    [Fact]
    public void TheScalerGrowsTheAssetToThreeTimesAtMostWithItsHitpointsAndWeightAndShrinksItToAThirdAtLeast()
    {
        X_Asset cube = OpenAndPlace();

        // A drag far outward stops at scale 3, and hit points and weight grow by the same factor,
        // so MaxHitpoints and Weight are three times their base values.
        Run("drag Scaler 1594 1004", "frames 30");

        Assert.Equal(3f, cube.transform.localScale.x, 2);
        Assert.Equal(3f * cube._hitpoints, cube.MaxHitpoints);
        Assert.Equal(3f * cube.weight, cube.Weight);

        // A drag to the corner shrinks the cube to the lower bound of one third, which
        // createdScale records.
        Run("drag Scaler 0 0", "frames 30");
        Assert.Equal(Vector3.one / 3f, cube.createdScale);
        // A middle drag lands strictly between the bounds, checked here as between 0.4 and 2.9.
        Run("drag Scaler 1492 985", "frames 30");
        Assert.InRange(cube.createdScale.x, 0.4f, 2.9f);
    }

    [Fact]
    public void ADoubleTapClonesAndTheXKeyDeletesTheSelectedAsset()
    {
        OpenAndPlace();

        // Two touches on the selected cube form a double tap, which clones it.
        Run("touch 1100 600", "touch 1100 600", "frames 30");
        Assert.Equal(2, Assets().Length);

        // X deletes the selected asset, leaving only one.
        Run("key X", "frames 60");
        Assert.Single(Assets());
    }

    [Fact]
    public void NoAssetIsDeletedWhileDeletionIsBlocked()
    {
        X_Asset cube = OpenAndPlace();
        // Blocks deletion under key 1 and releases it in finally. AssetDeletion is shared through
        // the type, so a leftover block would stop deletions in later tests.
        ConditionHandler.AssetDeletion.Block(1);
        try
        {
            Run("key X", "frames 10");
            Assert.Same(cube, Assets().Single());
        }
        finally
        {
            ConditionHandler.AssetDeletion.Allow(1);
        }
    }

    [Fact]
    public void DroppingTheAssetOnTheTrashRemovesIt()
    {
        OpenAndPlace();

        // A press on the cube, a move to (960, 940) and a release drop it on the trash.
        Run("press 1100 600", "move 960 940 60", "release", "frames 60");

        Assert.Empty(Assets());
    }

    [Fact]
    public void WipingTheSceneRemovesEveryAssetAndUndoBringsThemBack()
    {
        OpenAndPlace();

        // The first wipe is dismissed with the close button, so the cube survives. The second is
        // confirmed with the overlay's main button and removes every asset.
        Run("tap wipeAssets", "tap Canvas/InfosOverlay/Button_Close", "frames 10");
        Assert.False(Shown("Canvas/InfosOverlay"));
        Assert.Single(Assets());
        Run("tap wipeAssets", "tap Canvas/InfosOverlay/Button", "frames 10");
        Assert.Empty(Assets());

        // Undo restores the wiped scene, with the cube back at its snapped position.
        Run("tap undoButton", "frames 10");
        AssertAt(new Vector3(2f, 0f, 1f), Assets().Single().transform.position);
    }

    [Fact]
    public void DraggingTheSelectedAssetSnapsItAndUndoRestoresTheSnapshotsLastFirst()
    {
        X_Asset cube = OpenAndPlace();
        // A swipe from (1100, 600) to (800, 500) moves the cube to the snapped point (-2, 0, -1).
        Run("swipe 1100 600 800 500 10", "frames 10");
        AssertAt(new Vector3(-2f, 0f, -1f), cube.transform.position);
        Run("swipe 800 500 1300 500 10", "frames 10");
        Vector3 second = cube.transform.position;

        // Each undo restores one snapshot, latest first: the first undo goes back to the first
        // drag's spot and the second to the placement, so the second drag's position is not
        // restored.
        Run("tap undoButton", "frames 10");
        AssertAt(new Vector3(-2f, 0f, -1f), Assets().Single().transform.position);
        Run("tap undoButton", "frames 10");
        AssertAt(new Vector3(2f, 0f, 1f), Assets().Single().transform.position);
        Assert.NotEqual(second, Assets().Single().transform.position);
    }

    [Fact]
    public void TheGridButtonSwitchesSnappingOff()
    {
        CreateNew();
        // With snapping on, (1.4, 0, 0.6) rounds to (1, 0, 1); with it off, GridPosition returns
        // the point unchanged.
        Vector3 point = new Vector3(1.4f, 0f, 0.6f);

        Assert.Equal(new Vector3(1f, 0f, 1f), Game.game.controls.grid.GridPosition(point));
        Run("tap gridButton");
        Assert.False(Game.game.controls.grid.gridOn);
        Assert.Equal(point, Game.game.controls.grid.GridPosition(point));
    }

    [Fact]
    public void TheCameraPansWithOneFingerKeepingThePlacedAssetUnderItAndTurnsAndZoomsWithTwo()
    {
        X_Asset cube = OpenAndPlace();
        Transform rig = Game.game.controls.cameras.editorCamera.transform;
        Transform camera = Game.game.controls.cameras.editorCamera.mainCamera.transform;

        // A one-finger swipe from x 700 to x 900 moves the rig below x -1, and a touch at (1300,
        // 600), where the cube now shows, still selects it.
        Run("frames 70", "touch 700 300", "swipe 700 300 900 300", "frames 30", "touch 1300 600");
        Assert.True(rig.position.x < -1f);
        Assert.Same(cube, Game.game.controls.selectAndDrag.GetSelectedAsset());

        // The two-finger gesture turns the rig to 200 degrees and zooms the camera in, raising its
        // local z above -12.
        Run("gesture 0 0 1.5 20 10", "frames 30");
        Assert.Equal(200f, rig.eulerAngles.y, 1);
        Assert.True(camera.localPosition.z > -12f);
    }

    [Fact]
    public void TheTeamMenuSetsTheSelectedCharactersTeam()
    {
        X_FractionAsset character = (X_FractionAsset)OpenAndPlace(2);

        // The third team button sets the character's fraction to Evil.
        Run("tap menuTeamButton", "tap teamButtonTemplate(Clone)#3");

        Assert.Equal(Fraction.Evil, character.Fraction);
    }

    [Fact]
    public void AfterATestPlayTheEditorCameraIsBackAndTheInventoryAndUtilityButtonsDoTheirJobs()
    {
        OpenAndPlace();
        Transform rig = Game.game.controls.cameras.editorCamera.transform;

        // During test play a swipe moves the rig past x 1. Stopping play must return the rig to
        // the origin and the camera to local z -12.
        Run("frames 70", "tap EditorPlayButton", "swipe 900 300 700 300");
        Assert.True(rig.position.x > 1f);
        Run("tap EditorPlayStopButton", "frames 120");
        Assert.True(rig.position.magnitude < 0.05f, "rig at " + rig.position);
        Assert.Equal(-12f, Game.game.controls.cameras.editorCamera.mainCamera.transform.localPosition.z, 1);

        // Closing the inventory parks it at y -10000, off screen, and Restart removes every placed
        // asset.
        Run("tap Canvas/GUIEditor/EditorButtons/inventory/Button_Close", "tap Canvas/GUIEditor/utilityButtons/Button_Restart", "frames 5");
        Assert.Equal(-10000f, Game.game.gui.guiEditor.editorButtons.inventory.transform.position.y);
        Assert.Empty(Assets());
    }
}
