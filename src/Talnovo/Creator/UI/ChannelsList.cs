/*
 * Fetches pages of channels from the channels endpoint and clones a template row for each channel
 * it receives. Start shows the loading indicator and, when loadMoreOnStart is set, requests the
 * first page. LoadMore and LoadChannels send the inspector form fields followed by the base class
 * count and offset fields. The response handler fills the rows, asks the texture loader for cover
 * and profile images, advances Offset and then unsubscribes itself. ClearChannels removes the
 * cloned rows and rewinds Offset to the first page.
 */
using System.Linq;
using Talnovo.Data;
using Talnovo.Web;
using UnityEngine;
using UnityEngine.Events;

namespace Talnovo.Creator.UI
{
    public class ChannelsList : List
    {
        [SerializeField]
        private ChannelDetails channelTemplate;

        [SerializeField]
        private CreatorLoadingIndicator loadingIndicator;

        [SerializeField]
        private UnityEvent onLoadingChannels;

        [SerializeField]
        private UnityEvent onLoadedChannels;
        
        [SerializeField]
        private bool loadMoreOnStart = true;
        
        // Form fields that should additionally be posted against the specified JSON endpoint
        [SerializeField]
        private WebFormField[] formFields = new WebFormField[0];
        
        private void Start()
        {
            if (loadingIndicator != null)
            {
                loadingIndicator.transform.SetAsLastSibling();
                loadingIndicator.gameObject.SetActive(true);
                loadingIndicator.StartLoading();
            }

            if (loadMoreOnStart)
            {
                // The offset form field is static and shared by every List, so it is reset here
                // before the first request.
                Offset = 0;
                LoadMore();
            }
            
            if(!remoteTextureLoader)
            {
                throw new System.NullReferenceException( $"remote texture loader on {nameof(ChannelsList)} is not assigned!" );
            }
        }

        public override void LoadMore()
        {
            onLoadingChannels?.Invoke();
            LoadChannels(formFields);
        }

        public void ClearChannels()
        {
            Offset = 0;
            
            // Clones are created under the template's parent, so that parent holds every row. Only
            // active objects are destroyed, which leaves an inactive template in place to be
            // cloned again.
            ChannelDetails[] channels = channelTemplate.transform.parent.GetComponentsInChildren<ChannelDetails>();
            for(int i = 0; i < channels.Length; i++)
            {
                GameObject channel = channels[i].gameObject;

                if(channel.activeSelf)
                {
                    Destroy(channel);
                }
            }
        }
        
        public void LoadChannels( params WebFormField[] webFormFields )
        {
            if(channelTemplate == null)
            {
                Debug.LogError( $"{nameof(ChannelsList)}: No channel template specified in {nameof(ChannelsList)} inspector! " +
                    $"There's no UI to fill up with data. Procedure aborted...");
                return;
            }

            if (loadMoreButton != null)
            {
                loadMoreButton.gameObject.SetActive(false);
            }

            if (loadingIndicator != null)
            {
                loadingIndicator.transform.SetAsLastSibling();
            }
            if (loadingIndicator != null)
            {
                loadingIndicator.gameObject.SetActive(true);
            }

            // The handler is added on each request and removes itself at the end of its run.
            remoteJsonLoader.LoadedRemoteJson += RemoteJsonLoader_OnLoadedRemoteJson;

            // The caller's fields come first and the shared count and offset fields are appended
            // after them. For example, with a count of 20, an offset of 40 asks for the third
            // page.
            remoteJsonLoader.LoadFromRemoteJson<ChannelDataWrapper>( URLs.ChannelsUrl,  webFormFields.Concat( ADDITIONAL_FORM_FIELDS ).ToArray() );
        }

        private void RemoteJsonLoader_OnLoadedRemoteJson(object sender, LoadedRemoteJsonEventArgs loadedRemoteJsonEventArgs)
        {
            ChannelDataWrapper channelDataWrapper = loadedRemoteJsonEventArgs.DeserializedObject as ChannelDataWrapper;
            // If the response is missing or is not a ChannelDataWrapper, no rows are created and
            // Offset does not change, so the next LoadMore asks for the same page. The button and
            // the indicator are still restored below.
            if (channelDataWrapper?.array != null)
            {
                channelDataWrapper.array.ToList().ForEach( channel =>
                {
                    // A null entry is skipped without creating a row.
                    if(channel == null)
                    {
                        return;
                    }
                    
                    GameObject newChannel = Instantiate( channelTemplate.gameObject, channelTemplate.transform.parent );
                    ChannelDetails newChannelDetails = newChannel.GetComponent<ChannelDetails>();

                    // The clone copies the template's active state, so it is switched on
                    // explicitly.
                    newChannel.gameObject.SetActive(true);
                    
                    newChannelDetails.LoadChannelData(channel);
                        
                    if (newChannelDetails.coverImage != null)
                    {
                        remoteTextureLoader.LoadRemoteTexture( newChannelDetails.coverImage, channel.cover_picture.medium );
                    }
                
                    if (newChannelDetails.profilePicture != null)
                    {
                        remoteTextureLoader.LoadRemoteTexture( newChannelDetails.profilePicture, channel.profile_picture.thumbnail );
                    }
                });

                // With loadMoreAmount at 20, Offset goes 0, 20, 40 across successive pages that
                // arrive with data.
                Offset += loadMoreAmount;
            }
            
            onLoadedChannels?.Invoke();

            if (loadMoreButton != null)
            {
                // Moving the button to the last sibling keeps it below the rows just added.
                loadMoreButton.transform.SetAsLastSibling();
                loadMoreButton.gameObject.SetActive(true);
            }
            
            if (loadingIndicator != null)
            {
                loadingIndicator.gameObject.SetActive(false);
            }

            remoteJsonLoader.LoadedRemoteJson -= RemoteJsonLoader_OnLoadedRemoteJson;
        }
    }
}
