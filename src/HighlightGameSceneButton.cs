/*
 * A game scene button that also shows a star tag, like and play counts, and an optional
 * announcement text; both setters return the button so calls can be chained.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HighlightGameSceneButton : GameSceneButton {


    private string announcement;

    public NewUIText announcementLabel;
    public NewUIImage starTag;


    public HighlightGameSceneButton SetAnnouncement(string announcement) {

        if (!string.IsNullOrEmpty(announcement)) {
            this.announcement = announcement;
            // The horizontal offsets are truncated to int and saved before SetText, then written
            // back with zero vertical offsets, so the left and right edges stay put.
            var left = (int) announcementLabel.rect.offsetMin.x;
            var right = (int)announcementLabel.rect.offsetMax.x;
            announcementLabel.SetText(announcement);
            announcementLabel.rect.offsetMin = new Vector2(left, 0f);
            announcementLabel.rect.offsetMax = new Vector2(right, 0f);
        } else {
            // A null or empty announcement hides the label, and the stored announcement field
            // keeps its earlier value.
            announcementLabel.Hide();
        }

        return this;
    }

    public HighlightGameSceneButton SetupGameSceneButton() {

        base.SetupGameSceneButton();

        starTag.Show();
        likesLabel.Show();
        playsLabel.Show();

        return this;
    }
}
