/*
 * Toggle for a collection element, identified by its slug, that adds or removes that slug from the
 * creator Collection's list of elements to load.
 */
using System.Collections.Generic;
using Talnovo.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.Creator.UI
{
    public class CollectionItem : TalnovoToggle
    {
        public RawImage icon;
        public string slug;
        public Text elementName;
        public Button button;
        
        public List<string> categorySlugs = new List<string>();

        /// <summary>
        /// Goes through the global Game instance, so the creator UI must already exist.
        /// </summary>
        public void AddToElementsToLoad()
        {
            Game.game.GetCreatorUI().collection.AddToListToLoad(slug);
        }

        public void RemoveFromElementsToLoad()
        {
            Game.game.GetCreatorUI().collection.RemoveFromListToLoad(slug);
        }
    }
}
