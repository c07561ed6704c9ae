/*
 * Lets any number of callers veto a shared action through named global condition sets. A caller
 * blocks with its instance ID and later allows with the same ID, and the action is permitted only
 * when no IDs remain.
 */
using System.Collections.Generic;

namespace Talnovo.Conditions
{
    public class ConditionSet
    {
        /// <summary>
        /// A set, so blocking twice with one ID counts once, and a single Allow clears it.
        /// </summary>
        private readonly HashSet<int> _blockInstanceIds = new HashSet<int>();
        
        public void Block(int callerInstanceId)
        {
            _blockInstanceIds.Add(callerInstanceId);
        }

        /// <summary>
        /// Removing an ID that never blocked has no effect.
        /// </summary>
        public void Allow(int callerInstanceId)
        {
            _blockInstanceIds.Remove(callerInstanceId);
        }

        public bool IsAllowed()
        {
            return _blockInstanceIds.Count == 0;
        }
    }
    
    /// <summary>
    /// Each field is one independent, process-wide condition shared by every caller.
    /// </summary>
    public static class ConditionHandler
    {
        public static ConditionSet Controls = new ConditionSet();
        public static ConditionSet AssetDeletion = new ConditionSet();
        public static ConditionSet CreatorKeys = new ConditionSet();
        public static ConditionSet CameraZoom = new ConditionSet();
        public static ConditionSet ContextMenu = new ConditionSet();
        public static ConditionSet DialogueNotification = new ConditionSet();
        public static ConditionSet LoadingScene = new ConditionSet();
        public static ConditionSet DeleteDraft = new ConditionSet();
    }
}
