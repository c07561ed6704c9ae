/*
 * Label entry for one collection category that applies that category as the Collection's filter
 * when activated.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Talnovo.Creator.UI
{
    public class CategoryItem : MonoBehaviour
    {
        private CollectionCategory category;
        private Talnovo.Creator.UI.Collection collection;
    
        [SerializeField]
        private Text categoryLabel;
        public UnityEvent onSetCategoryFilter;

        private void OnEnable()
        {
            // Forces unit scale each time the item is shown, for example after a layout has scaled
            // it.
            if (transform is RectTransform rectTransform)
                rectTransform.localScale = Vector3.one;
        }

        public void Setup(CollectionCategory category, Talnovo.Creator.UI.Collection collection)
        {
            this.category = category;
            this.collection = collection;

            categoryLabel.text = category.name;
        }

        /// <summary>
        /// Setup must have run first; the event listeners run before the filter is applied.
        /// </summary>
        public void SetCategoryFilter()
        {
            onSetCategoryFilter.Invoke();
            collection.SetCategoryFilter(category);
        }

        public CollectionCategory GetCollectionCategory() => category;
    }
}
