/*
 * Base class for paged lists that load data through a remote JSON loader. The Count and Offset
 * setters write their values into the static ADDITIONAL_FORM_FIELDS array. Because that array is
 * static, it is shared by every List instance, and subclasses append it to each request.
 * Subclasses supply LoadMore.
 */
using Talnovo.Data;
using Talnovo.Web;
using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.Creator.UI
{
    public abstract class List : MonoBehaviour
    {
        [SerializeField]
        [Range(5, 100)]
        protected int loadMoreAmount = DEFAULT_COUNT;
        
        [SerializeField]
        protected RemoteJsonLoader remoteJsonLoader;

        [SerializeField]
        protected RemoteTextureLoader remoteTextureLoader;

        [SerializeField]
        protected Button loadMoreButton;

        private const int DEFAULT_COUNT = 20;

        private int count = DEFAULT_COUNT;
        
        protected int Count 
        {
            get => count;
            set
            {
                count = value;
                // Index 0 of the shared array holds the count field.
                ADDITIONAL_FORM_FIELDS[0].fieldValue = count.ToString();
            }
        }

        private int offset;

        protected int Offset
        {
            get => offset;
            set
            {
                offset = value;
                // Index 1 of the shared array holds the offset field. For example, setting Offset
                // to 40 makes the next request send offset "40".
                ADDITIONAL_FORM_FIELDS[1].fieldValue = offset.ToString();
            }
        }
        
        /// <summary>
        /// The Count and Offset setters depend on this order: the count field first, then the
        /// offset field.
        /// </summary>
        protected static readonly WebFormField[] ADDITIONAL_FORM_FIELDS = new WebFormField[]
        {
            new WebFormField
            {
                fieldName = "count", 
                fieldValue = DEFAULT_COUNT.ToString()
            },
            new WebFormField
            {
                fieldName = "offset", 
                fieldValue = "0"
            }
        };

        public abstract void LoadMore();
    }
}
