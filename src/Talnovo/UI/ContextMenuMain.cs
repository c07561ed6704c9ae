/*
 * Refreshes the parent's ContextMenu each time this object is enabled, using the reference cached
 * in Awake.
 */
using UnityEngine;

namespace Talnovo.UI
{
    public class ContextMenuMain : MonoBehaviour
    {
        private ContextMenu contextMenu;

        private void Awake()
        {
            contextMenu = transform.parent.GetComponent<ContextMenu>();
        }

        private void OnEnable()
        {
            contextMenu.UpdateMenu();
        }
    }
}
