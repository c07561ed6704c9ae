/*
 * Subclass that adds nothing, so the base charge, attack and idle logic applies unchanged.
 */
using Talnovo.Multiplayer;
using UnityEngine;

namespace Talnovo.Ai
{
    public class DefaultBehavior : AiCharacterBehavior
    {
        public DefaultBehavior(X_CharacterAsset asset) : base(asset) {}
    }
}
