/*
 * Shows a paged, category-filterable list of remote game elements as UI items and tracks which
 * element slugs are picked for loading. LoadCollection or LoadMore start a coroutine that posts
 * count and offset to a remote endpoint. CollectionLoadCallback then parses the JSON reply, reuses
 * pooled items by slug or clones the template, and advances offset. The shared list
 * gameElementsToLoad is the selection: UpdateSelection rebuilds it from the editor's asset
 * inventory and switches matching items on, and LoadGameElements hands it to the collection
 * overlay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using Talnovo.Conditions;

namespace Talnovo.Creator.UI
{
    public class Collection : MonoBehaviour
    {
        public CollectionItem itemTemplate;
        
        public RectTransform itemContainer;

        /// <summary>
        /// Set to true as soon as a fetch coroutine passes its wait, not when the reply arrives,
        /// and reset only by ClearCollection; LoadCollection uses it to skip refetching.
        /// </summary>
        bool isLoaded;
        /// <summary>
        /// Only set after a category reply parses without throwing, so a failed request is retried
        /// on the next LoadCollection.
        /// </summary>
        bool categoriesLoaded;
        [SerializeField] UnityEvent onLoadStart;
        [SerializeField] UnityEvent onLoadComplete;
        [SerializeField] Talnovo.Web.RemoteTextureLoader remoteTextureLoader;
        [SerializeField] Talnovo.Web.RemotePostRequest remotePostRequest;
        
        [SerializeField] Text currentCategorylabel;
        CollectionCategory currentCategory;
        [SerializeField] CategoryItem categoryItemTemplate;
        [SerializeField] RectTransform categoryItems;
        [SerializeField] UnityEvent onLoadElementsComplete;
        public UnityEvent onStartLoadElements;
        public List<string> gameElementsToLoad = new List<string>();
        List<CollectionItem> gameElementItems = new List<CollectionItem>();
        /// <summary>
        /// Sent as the "count" form field, so it is the page size asked of the server.
        /// </summary>
        [SerializeField, Range(1, 100), Tooltip("How many elements to laod at once (post request param)")] int count = 20;
        /// <summary>
        /// Counts non-null elements received so far and is sent as "offset"; only the category
        /// filter methods reset it to 0.
        /// </summary>
        int offset = 0;
        public UnityEvent onShowCollection;
        /// <summary>
        /// Items hidden by ClearCollection are added here and looked up again by slug when the same
        /// element comes back in a reply.
        /// </summary>
        List<CollectionItem> collectionItemsPool = new List<CollectionItem>();
        /// <summary>
        /// When true, the next load callback keeps the current selection instead of clearing it;
        /// LoadMore sets it and CollectionLoadCallback sets it back to false.
        /// </summary>
        public bool keepSelected = false;
        /// <summary>
        /// Camera zoom is blocked under this instance's ID while the panel is enabled; OnDisable
        /// allows it with the same ID.
        /// </summary>
        void OnEnable()
        {
            Talnovo.Conditions.ConditionHandler.CameraZoom.Block(GetInstanceID());
            onShowCollection.Invoke();
        }

        void OnDisable()
        {
            onLoadElementsComplete.Invoke();
            Talnovo.Conditions.ConditionHandler.CameraZoom.Allow(GetInstanceID());
        }

        public RectTransform GetCategoryItems()
        {
            return categoryItems;
        }

        /// <summary>
        /// On first load the shown items and the selection are cleared before fetching; once
        /// loaded, only the selection is refreshed from the inventory.
        /// </summary>
        public void LoadCollection()
        {
            if (!isLoaded)
            {
                ClearCollection(true);
                UpdateSelection(true);
                Game.game.StartCoroutine(GetCollectionRoutine());
            }
            else
            {
                UpdateSelection(true);
            }
            if (!categoriesLoaded)
            {
                LoadCategories();
            }

        }
        public void LoadMore()
        {
            keepSelected = true;
            Game.game.StartCoroutine(GetCollectionRoutine());
        }
        void LoadCategories()
        {
            remotePostRequest.Post(Talnovo.Web.URLs.CollectionCategoriesUrl, LoadCategoriesCallback, null);
        }
        /// <summary>
        /// Each category gets a clone of the category template parented under categoryItems, and
        /// the template is then hidden; any exception, including a bad parse, only logs the raw
        /// reply.
        /// </summary>
        private void LoadCategoriesCallback(string text)
        {
            try
            {
                CollectionCategories collectionCategories = JsonUtility.FromJson<CollectionCategories>(text);
                foreach (CollectionCategory category in collectionCategories.collection_categories)
                {
                    var item = Instantiate(categoryItemTemplate);
                    item.Setup(category, this);
                    item.transform.SetParent(categoryItems);
                }
                categoryItemTemplate.gameObject.SetActive(false);
                categoriesLoaded = true;
            }
            catch
            {
                Debug.LogError(text);
            }
        }
        /// <summary>
        /// Items are hidden and moved to the pool rather than destroyed, so a later reply can reuse
        /// them by slug.
        /// </summary>
        public void ClearCollection(bool clearGameElementsToLoad)
        {
            foreach (var item in gameElementItems)
            {
                item.gameObject.SetActive(false);
                collectionItemsPool.Add(item);
            }
            isLoaded = false;
            gameElementItems.Clear();
            if (clearGameElementsToLoad)
            {
                ClearGameElementsToLoad();
            }
        }
        public void ClearSelection()
        {
            foreach (var item in gameElementItems)
            {
                item.Off();
            }
        }
        public void ClearGameElementsToLoad()
        {
            gameElementsToLoad.Clear();
        }
        /// <summary>
        /// The endpoint depends on whether a category filter is set; with no category the term_id
        /// field is sent with a null value.
        /// </summary>
        IEnumerator GetCollectionRoutine()
        {
            onLoadStart.Invoke();
            while (Game.game == null)
            {
                yield return null;
            }
            isLoaded = true;

            remotePostRequest.Post(currentCategory != null ? Talnovo.Web.URLs.CollectionLoadByCategoryUrl : Talnovo.Web.URLs.CollectionUrl,
            CollectionLoadCallback, null,
            new Web.WebFormField { fieldName = "count", fieldValue = count.ToString() },
            new Web.WebFormField { fieldName = "offset", fieldValue = offset.ToString() },
            new Web.WebFormField { fieldName = "term_id", fieldValue = currentCategory == null ? null : currentCategory.term_id.ToString() });
        }

        CollectionItem GetCollectionItemFromPool(string slug)
        {
            foreach (var item in collectionItemsPool)
            {
                if (item.slug == slug)
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Null entries are skipped before offset is advanced. For example, with offset 0 and a
        /// reply of 20 entries where one is null, 19 items are added and offset becomes 19.
        /// </summary>
        public void CollectionLoadCallback(string json)
        {
            GameElements gameElements = JsonUtility.FromJson<GameElements>(json);
            for (int i = 0; i < gameElements.game_elements.Length; i++)
            {
                var element = gameElements.game_elements[i];
                if (element == null)
                {
                    continue;
                }
                var item = GetCollectionItemFromPool(element.slug);
                if (item == null)
                {
                    item = Instantiate(itemTemplate);
                }
                item.gameObject.SetActive(true);
                item.transform.SetParent(itemContainer);
                // Scale is reset after reparenting because SetParent keeps world position by
                // default, which can change the local scale.
                item.GetComponent<RectTransform>().localScale = Vector3.one;
                item.slug = element.slug;
                item.categorySlugs = element.category_slugs;
                remoteTextureLoader.LoadRemoteTexture(item.icon, element.icon.medium);
                if (item.elementName)
                {
                    item.elementName.text = element.title;
                }
                // An element already in the selection list is switched on as soon as it is shown.
                if (gameElementsToLoad.Contains(element.slug))
                {
                    item.On();
                    item.gameObject.SetActive(true);
                }
                gameElementItems.Add(item);
                offset += 1;
            }
            itemTemplate.gameObject.SetActive(false);

            // After LoadMore the existing selection is kept; after any other load it is cleared
            // and rebuilt from the inventory.
            UpdateSelection(!keepSelected);
            onLoadComplete.Invoke();

            keepSelected = false;
        }
        /// <summary>
        /// With clearSelection the list and every item's on state are cleared first; the inventory
        /// slugs are then added, so assets already in the inventory always end up selected.
        /// </summary>
        public void UpdateSelection(bool clearSelection)
        {
            if (clearSelection)
            {
                ClearGameElementsToLoad();
                ClearSelection();
            }
            var assets = Game.game.gui.GetGuiEditor().editorButtons.inventory.assetInventoryItems;
            foreach (var asset in assets)
            {
                AddToListToLoad(asset.slug);
            }
            foreach (var item in gameElementItems)
            {
                if (gameElementsToLoad.Contains(item.slug))
                {
                    item.On();
                }
            }
        }
        /// <summary>
        /// Keeps the selection free of duplicate slugs.
        /// </summary>
        public void AddToListToLoad(string slug)
        {
            if (!gameElementsToLoad.Contains(slug))
            {
                gameElementsToLoad.Add(slug);
            }
        }
        public void RemoveFromListToLoad(string slug)
        {
            gameElementsToLoad.Remove(slug);
        }
        /// <summary>
        /// Sends the current selection as an array to the collection overlay; the list itself is
        /// not cleared here.
        /// </summary>
        public void LoadGameElements()
        {
            CollectionGameElements collection = new CollectionGameElements
            {
                elements = gameElementsToLoad.ToArray()
            };
            Game.game.gui.collectionOverlay.LoadGameElements(collection);
        }
        /// <summary>
        /// A null category is ignored. Otherwise the selection is kept, the shown items are pooled,
        /// offset is reset and a first page for the category is fetched.
        /// </summary>
        public void SetCategoryFilter(CollectionCategory category)
        {
            if (category == null)
            {
                return;
            }
            ClearCollection(false);
            currentCategory = category;
            currentCategorylabel.text = category.name;
            foreach (var item in gameElementItems)
            {
                item.gameObject.SetActive(item.categorySlugs.Contains(category.slug));
            }
            offset = 0;
            LoadMore();
        }
        /// <summary>
        /// Returns to the unfiltered list with the label "All". The fetch is skipped when this
        /// object is inactive in the hierarchy, leaving offset at 0 for the next load.
        /// </summary>
        public void UnsetCategoryFilter()
        {
            ClearCollection(false);
            currentCategory = null;
            currentCategorylabel.text = "All";
            foreach (var item in gameElementItems)
            {
                item.gameObject.SetActive(true);
            }
            offset = 0;
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            LoadMore();
        }
    }

    /// <summary>
    /// The field names below match the JSON keys, because JsonUtility maps keys to public fields by
    /// name.
    /// </summary>
    [System.Serializable]
    public class GameElements
    {
        public GameElement[] game_elements;
    }

    [System.Serializable]
    public class CollectionCategories
    {
        public CollectionCategory[] collection_categories;
    }
    [System.Serializable]
    public class CollectionCategory
    {
        public int term_id;
        public string name;
        public string slug;
    }
}
