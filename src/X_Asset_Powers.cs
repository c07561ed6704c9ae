/*
 * Keeps the list of powers on an asset and forwards game events to each of them. AddPower
 * instantiates a copy of a power prefab under this object, initializes it, fires the onAddPower
 * hooks and sends an analytics event. If a power with the same slug is already held, it returns
 * that one instead. Lifecycle, damage, collision and trigger calls are relayed in list order;
 * collisions only while the GUI is in play state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using Object = UnityEngine.Object;

public class X_Asset_Powers: MonoBehaviour
{
    private Game game;
    private X_Asset asset;
    public List<X_Power> powers = new List<X_Power>();
    
    [HideInInspector] public List<ActionHook> onAddPower = new List<ActionHook>();

    public void Initialization(Game game, X_Asset asset)
    {
        this.game = game;
        this.asset = asset;
        // Every initialization starts from an empty list, destroying whatever powers were listed
        // before.
        RemoveAllPowers();
    }

    public void OnSubStateChange(GuiSubState subState)
    {
        foreach (var power in powers)
        {
            power.OnSubStateChange(subState);
        }
    }

    void Update()
    {
        // Count is re-read each step, so powers added during a Loop also run this frame instead of
        // breaking the iteration as foreach would.
        for (int i = 0; i < powers.Count; i++)
        {
            powers[i].Loop();
        }
    }

    public void OnGainHealthpoints(float amount)
    {
        foreach (var power in powers)
        {
            power.OnGainHealthpoints(amount);
        }
    }

    public void OnTakeDamage(float damage, X_FractionAsset damageMaker)
    {
        foreach (var power in powers)
        {
            power.OnTakeDamage(damage, damageMaker);
        }
    }

    public void OnDead()
    {
        foreach (var power in powers)
        {
            power.OnDead();
        }
    }

    public void OnBlast()
    {
        foreach (var power in powers)
        {
            power.OnBlast();
        }
    }

    public X_Power AddPower(X_Power power)
    {
        if (power == null)
        {
            return null;
        }

        // Duplicates are decided by slug: a second power with the same slug returns the copy
        // already held and creates nothing.
        if (HasPower(power.slug))
        {
            return GetPower(power.slug);
        }

        // The argument is only a template; the list holds the instantiated copy, which is also
        // what callers get back.
        var addedPower = Instantiate(power, transform.position, transform.rotation);

        addedPower.transform.parent = transform;
        addedPower.Initialization(game, asset);

        powers.Add(addedPower);

        Core.TriggerHooks(onAddPower, addedPower, asset);

        Analytics.CustomEvent("AddPower", new Dictionary<string, object> { 
            { "addedPowerName", addedPower.name }
        });

        return addedPower;
    }

    public X_Asset_Powers RemovePower(X_Power power)
    {
        // OnRemove runs while the power is still listed and alive, before removal and destruction.
        power.OnRemove();
        powers.Remove(power);
        Destroy(power.gameObject);
        return this;
    }

    public X_Asset_Powers RemoveAllPowers()
    {
        // Because this is a foreach, OnRemove must not add or remove powers; the list is cleared
        // only after every power is destroyed.
        foreach (X_Power power in powers)
        {
            power.OnRemove();
            Destroy(power.gameObject);
        }
        powers.Clear();
        return this;
    }

    /// <summary>
    /// Adds the object as it is, with no copy, initialization, hook or duplicate check;
    /// RemoveAllPowers will still destroy it.
    /// </summary>
    public void ReferencePower(X_Power reference)
    {
        powers.Add(reference);
    }

    public bool CheckIfPowerInList(string name)
    {
        for (int i = 0; i < powers.Count; i++)
        {
            X_Power battlePower = powers[i];
            // Matches the object name, and copies made by AddPower carry Unity's "(Clone)" suffix,
            // unlike the slug lookups.
            if (battlePower.name == name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// This and the other index accessors throw for an index outside the list.
    /// </summary>
    public string PickPowerName(int i)
    {
        X_Power battlePower = powers[i];
        return battlePower.name;
    }

    public Sprite PickPowerIcon(int i)
    {
        X_Power battlePower = powers[i];
        return battlePower.icon;
    }

    public void PickAndDoX_Power(int i)
    {
        X_Power battlePower = powers[i];
        DoPower(battlePower);
    }

    public void DoPower(X_Power power)
    {
        power.Do();
    }

    public X_Power GetPower(int powerIndex)
    {
        return powers[powerIndex];
    }

    /// <summary>
    /// Returns the first match in list order, the same result as GetPower(string).
    /// </summary>
    public X_Power GetPowerBySlug(string slug)
    {
        foreach (X_Power power in powers)
        {
            if (power.slug == slug)
            {
                return power;
            }
        }
        return null;
    }

    public void Collide(Collision hit)
    {
        // Collision enter and exit reach powers only in the play GUI state; the trigger relays
        // have no such check.
        if (game.gui.guiState != GuiState.play)
        {
            return;
        }

        for (int i = 0; i < powers.Count; i++)
        {
            powers[i].Collide(hit);
        }
    }

    public void CollideExit(Collision hit)
    {
        if (game.gui.guiState != GuiState.play)
        {
            return;
        }

        for (int i = 0; i < powers.Count; i++)
        {
            powers[i].CollideExit(hit);
        }
    }

    public void OnTriggerEnter(Collider hit)
    {
        for (int i = 0; i < powers.Count; i++)
        {
            powers[i].OnTriggerEnter(hit);
        }
    }

    public void OnTriggerExit(Collider hit)
    {
        for (int i = 0; i < powers.Count; i++)
        {
            powers[i].OnTriggerExit(hit);
        }
    }

    public X_Power GetPower(string slug)
    {
        foreach (var power in powers)
        {
            if (power.slug == slug)
            {
                return power;
            }
        }
        return null;
    }

    public bool HasPower(string slug)
    {
        return GetPower(slug) != null;
    }

    /// <summary>
    /// Checks the asset's starting slugs, not the powers currently held.
    /// </summary>
    public bool HasStartingPower(string slug)
    {
        foreach (var power in asset.startingPowers)
        {
            if (power == slug)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True if any held power is a T; HasControls is the same test fixed to X_Controls.
    /// </summary>
    public bool HasPower<T>()
    {
        foreach (var power in powers)
        {
            if (power is T)
            {
                return true;
            }
        }
        return false;
    }

    public bool HasControls()
    {
        foreach (var power in powers)
        {
            if (power is X_Controls)
            {
                return true;
            }
        }
        return false;
    }
}
