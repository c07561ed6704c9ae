/*
 * Posts a search term to the game-element search endpoint and loads the response into a
 * collection. Terms shorter than three characters are ignored, so "ab" sends nothing and "abc" is
 * posted. Any post routine still running is stopped before the new one starts, so only the latest
 * search is in flight. The callback clears the collection and its selection, sets keepSelected,
 * then passes the raw response text to CollectionLoadCallback.
 */
using UnityEngine;
using Talnovo.Web;

namespace Talnovo.Creator.UI
{
    public class GameElementSearch : MonoBehaviour
    {
        [SerializeField]
        RemotePostRequest remotePostRequest;

        [SerializeField]
        Collection collection;

        public void Search( string searchTerm )
        {
            if ( searchTerm.Length < 3 )
            {
                return;
            }

            if ( remotePostRequest.GetPostRoutine() != null )
            {
                remotePostRequest.StopCoroutine(remotePostRequest.GetPostRoutine());
            }

            remotePostRequest.Post( URLs.SearchGameElementsUrl, SearchCallback, null,
                new WebFormField[]
                {
                    new WebFormField()
                    {
                        fieldName = "search_term",
                        fieldValue = searchTerm,
                    }
                }  );
        }

        void SearchCallback( string text )
        {
            collection.ClearCollection(false);
            collection.UpdateSelection(false);

            collection.keepSelected = true;

            collection.CollectionLoadCallback( text );
        }
    }
}
