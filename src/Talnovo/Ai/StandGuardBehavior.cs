using Talnovo.Multiplayer;
using UnityEngine;

namespace Talnovo.Ai
{
    /// <summary>
    /// Behavior to stand it its position, and in charge state
    /// only face the target without moving
    /// </summary>
    public class StandGuardBehavior : AiCharacterBehavior
    {
        public StandGuardBehavior(X_CharacterAsset asset) : base(asset) {}

        public override void ExecCheckAttackingState()
        {
            if (AiGetChargingTarget() != null)
            {
                if (AiGetAttackingTarget() != null)
                {
                    GoAttack();
                }
                else
                {
                    GoFaceEnemyWithoutMoving();
                }
            }
            else
            {
                GoIdle();
            }
        }
    }
}
