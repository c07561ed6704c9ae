/*
 * When a collider whose own object carries an X_CharacterAsset of a different Fraction enters this
 * trigger, the assigned asset's attack animation is triggered.
 */
using UnityEngine;

public class Saw : MonoBehaviour {

    public X_CharacterAsset asset;

    void OnTriggerEnter( Collider hit )
    {
        X_CharacterAsset hitCharacter = hit.transform.gameObject.GetComponent<X_CharacterAsset>();

        if(hitCharacter && hitCharacter.Fraction != this.asset.Fraction)
        {
            this.asset._animation.TriggerAttack();
        }
    }
}
