/*
 * Toggle that records which AI behaviour type it stands for.
 */
using Talnovo.Ai;
using UnityEngine;

namespace Talnovo.UI
{
    public class BehaviourButton : TalnovoToggle
    {
        public AiBehaviorType behaviour;
    }
}
