/*
 * Holds the editor's handler tool buttons and hands the shared Game to each of them in
 * Initialization. Drag start and stop events go only to the remove button.
 */
using UnityEngine;
using UnityEngine.UI;
using Talnovo.Multiplayer;
using Talnovo.DialogueSystem;

public class HandlerButtons : MonoBehaviour
{
    private Game game;
    public UndoButton undoButton;
    public RemoveButton removeButton;
    public EditorPlayButton editorPlayButton;
    public GameObject toolList;
    public CallHelp callHelp;
    public WipeAssets wipeAssets;

    public void Initialization(Game game)
    {
        this.game = game;

        undoButton.Initialization(game);
        removeButton.Initialization(game);
        editorPlayButton.Initialization(game);
        callHelp.Initialization(game);
        wipeAssets.Initialization(game);
    }

    public void StartDragging()
    {
        // The remove button is the only handler button that reacts to dragging.
        removeButton.StartDragging();
    }

    public void StopDragging()
    {
        removeButton.StopDragging();
    }
}
