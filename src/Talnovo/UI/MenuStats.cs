/*
 * Collects every stats item below this menu, including inactive ones, and turns them all back on
 * whenever the menu is enabled. Items that hid themselves, such as the jump power item for
 * non-character assets, can then reappear for the next selection.
 */
using Talnovo.Ai;
using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.UI
{
    public class MenuStats : MonoBehaviour
    {
        private StatsItem[] statsItems;
        
        private void Awake()
        {
            statsItems = GetComponentsInChildren<StatsItem>(true);
        }
	    
        private void OnEnable()
        {
            foreach (var statsItem in statsItems)
            {
                statsItem.gameObject.SetActive(true);
            }
        }
        
        public void Close()
        {
            Game.game.saveGameController.QuickSave(true);
        }
    }
}
