/*
 * Records each character asset that stays inside its trigger. X_TrapAsset clears the set every
 * FixedUpdate and reads the live set for damage and animation.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class X_TrapCollider : MonoBehaviour {
    private HashSet<X_CharacterAsset> currentHitAssets = new HashSet<X_CharacterAsset>();
    
    public HashSet<X_CharacterAsset> GetHitAssets() {
        return currentHitAssets;
    }

    public void ClearHitAssets() {
        currentHitAssets.Clear();
    }

    public void OnTriggerStay(Collider other) {
        // Looks only on the touching collider's own object, so a collider on a child of the
        // character is ignored.
        X_CharacterAsset hitAsset = other.gameObject.GetComponent<X_CharacterAsset>();
        if (hitAsset == null) return;
        
        currentHitAssets.Add(hitAsset);
    }
}
