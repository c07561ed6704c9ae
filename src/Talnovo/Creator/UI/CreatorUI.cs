/*
 * Coordinates the edit-mode UI. Initialization passes the Game to the overlays, the search bar and
 * the authenticator and caches the webview and build view. Views are switched only through
 * SwitchView, which resets and hides every view before showing one, and the active view is then
 * available by reference or index. The class also exposes the other panels and a quit
 * confirmation.
 */
using System;
using Talnovo.Conditions;
using Talnovo.UI;
using Talnovo.Web.Authentication;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Talnovo.Creator.UI
{
    //Represents the Creator UI Space (Edit Mode)
    public class CreatorUI : MonoBehaviour
    {
        /// <summary>
        /// Set only by SwitchView; null until the first switch.
        /// </summary>
        private View activeView;
        

        [SerializeField]
        private View[] views;

        [SerializeField]
        private UnityEvent onStart, onSwitchView;

        [SerializeField]
        private Drafts drafts;
        [SerializeField]
        private GameDetailsOverlay gameDetailsOverlay;
        [SerializeField]
        private TemplateDetailsOverlay templateDetailsOverlay;
        [SerializeField]
        private ShareController shareGameOverlay;
        [SerializeField]
        private SearchBar searchBar;

        [SerializeField]
        private Talnovo.Multiplayer.RoomSelectMenu roomSelect;

        [SerializeField]
        private GameObject fullscreenLoading;

        private BuildView buildView;
        private TalnovoWebview webview;
        public Collection collection;
        [SerializeField]
        private Authenticator authenticator;

        public Modal modal;
        public ShareController shareController;

        /// <summary>
        /// onStart listeners run before the child components are initialized.
        /// </summary>
        public void Initialization(Game game)
        {
            onStart?.Invoke();
            
            authenticator.Initialization(game);
            gameDetailsOverlay.Initialization(game);
            templateDetailsOverlay.Initialization(game);
            searchBar.Initialization(game);

            //GUI fix for not scaling on HDPI monitors on OSX. Actually a bug is filed
            //(http://issuetracker.unity3d.com/issues/low-resolution-gui-on-retina-mac-at-native-resolution-when-unity-editor-is-running-without-graphics-emulation) that concerns the editor.
            //But now we have the same issue with builds because the editor UI was created on a HDPI monitor metric. 
            QualitySettings.resolutionScalingFixedDPIFactor = 1;

            // The true flag also finds these components on inactive children, so hidden views are
            // included.
            webview = GetComponentInChildren<TalnovoWebview>(true);

            buildView = GetComponentInChildren<BuildView>(true);
        }


        public TalnovoWebview GetWebview()
        {
            return webview;
        }

        public void ToggleFullscreenLoading(bool onOff)
        {
            // Shows or hides the full-screen loading cover.
            fullscreenLoading?.SetActive(onOff);
        }

        public BuildView GetBuildView()
        {
            return buildView;
        }

        public Drafts GetDrafts()
        {
            return drafts;
        }

        public Talnovo.Multiplayer.RoomSelectMenu GetRoomSelect()
        {
            return roomSelect;
        }

        public GameDetailsOverlay GetGameDetailsOverlay()
        {
            return gameDetailsOverlay;
        }

        public TemplateDetailsOverlay GetTemplateDetailsOverlay()
        {
            return templateDetailsOverlay;
        }

        //Screens are just components that are toggled on and off e.g. characters
        //By using unity events or editing this file you can define what should happen...
        public void SwitchView(int index)
        {
            // A bad index throws before any view is touched, so the current view stays visible.
            if (index < 0 || index >= views.Length)
            {
                throw new IndexOutOfRangeException(string.Format("{0}: The index you passed in is out of the views array's range! Please provide valid indices when switching UI views...", nameof(CreatorUI)));
            }

            //First disable/reset all screens...
            foreach (View view in views)
            {
                // Every view is reset, including the one about to be shown, so it always opens
                // fresh.
                view.ResetView();
                view.gameObject.SetActive(false);
            }

            //Now enable the one the passed index variable is pointing to...
            View targetView = views[index];

            targetView.gameObject.SetActive(true);
            activeView = targetView;

            // Listeners run after activeView is updated, so they can query the new view.
            onSwitchView?.Invoke();
        }

        public View GetActiveView()
        {
            return activeView;
        }

        public int GetActiveViewIndex()
        {
            // Throws instead of returning an index when no view has been switched to yet.
            if (activeView == null)
            {
                throw new NullReferenceException(string.Format("{0}: The {1} is null, this shouldn't happen! Is it possible that the {2} array is empty or hasn't been properly initialized? Also remember that switching views should EXCLUSIVELY be done with the {3} method!", typeof(CreatorUI).Name, nameof(activeView), nameof(views), nameof(SwitchView)));
            }

            // Linear search by reference; for example, after SwitchView(2) this returns 2 unless
            // the same View appears earlier in the array.
            for (int i = 0; i < views.Length; i++)
            {
                if (views[i] == activeView)
                {
                    return i;
                }
            }

            // Reached only if the views array no longer contains the active view.
            throw new UnityEngine.MissingReferenceException(string.Format("{0}: Unexpected error! {1} couldn't be found inside the {2} array. Returning an index doesn't make any sense at this point anymore...", typeof(CreatorUI).Name, nameof(activeView), nameof(views)));
        }

        public void Quit()
        {
            modal.SetTitle("Quit Talnovo");
            modal.SetMessage("Do you really want to quit? All unsaved progress will be lost.");
            // Application.Quit runs only if the player confirms the modal.
            modal.ShowModal(Application.Quit);
        }
    }
}
