/*
 * A start-scene button for a saved scene. A click fades the screen and hands the save, serialized
 * to JSON, to SceneHandler to load. A long click asks for confirmation before deleting the save.
 * Neither does anything while isAbleToClick is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Talnovo.UI.Localization;

public class LoadSavegameButton : StartSceneButton {

    public IEnumerator loadScreenshotRoutine;

    public Text dateLabel;

    public LoadSavegameButton() {

    }

    public override void OnClick() {
        if(!isAbleToClick) {
            return;
        }
        base.OnClick();

        game.gui.fader.FadeIn(() => {

            // These calls run inside the fader callback, so the task and the JSON are set before
            // CallSceneHandler acts on them.
            SceneHandler.sceneHandler.SetTask(SceneHandler.Task.LoadSavegame);
            SceneHandler.sceneHandler.SetSavegameString(JsonUtility.ToJson(saveGame));
            SceneHandler.sceneHandler.CallSceneHandler();
        });

    }

    public override void OnLongClick() {
        if (!isAbleToClick) {
            return;
        }
        base.OnLongClick();

        // The listener is attached before the alert is shown. Pressing confirm resets the confirm
        // button, closes the alert and deletes this save.
        game.gui.alertOverlay.confirmButton.onClick.AddListener(() => {
            //delete here
            game.gui.alertOverlay.ResetConfirmButton().FadeOut(0);
            game.saveGameController.DeleteSaveGame(saveGame);
            
        });

        game.gui.alertOverlay.SetCallingButton(this.button).SetTitle(LocalizationManager.instance.GetLocalizedValue("tkey_attention")).SetMessage(LocalizationManager.instance.GetLocalizedValue("tkey_delete_this_scene")).FadeIn(1f);
    }

    public override void OnDrag(PointerEventData pointerEventData) {
        base.OnDrag(pointerEventData);
    }

    public override void OnEndDrag(PointerEventData pointerEventData) {
        base.OnEndDrag(pointerEventData);
    }

    public void OnDestroy() {
        // The coroutine is stopped through game because StopCoroutine must be called on the
        // behaviour that started it. The call is skipped when either value is null.
        if (loadScreenshotRoutine != null && game != null) {
            game.StopCoroutine(this.loadScreenshotRoutine);
        }
    }
}
