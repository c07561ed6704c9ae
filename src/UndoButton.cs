/*
 * On click, restores the most recent snapshot and plays a rewind sound. Undo takes the last
 * snapshot out of the controller's list, does nothing when the list is empty, and hands the
 * snapshot to both controllers.
 */
using System.Collections.Generic;
using UnityEngine;

public class UndoButton : TalnovoButton
{
    public AudioClip rewindSound;

    public override void OnClick()
    {
        base.OnClick();
        Undo();
        SoundManager.Instance.Play2DClip(rewindSound);
    }

    public void Undo()
    {
        List<SaveGame> snapshots = game.saveGameController.GetSnapshots();

        if (snapshots.Count < 1) return;

        SaveGame save = snapshots[snapshots.Count - 1];
        snapshots.Remove(save);

        game.saveGameController.SetSnapshot(save);
        game.sceneController.RestoreSnapshot(save);
    }
}
