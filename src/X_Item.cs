/*
 * Base for game items. Initialization assigns an id, taking a new one from Core.CreateUniqueInt
 * when -1 is passed. It then stores the game, runs the InitializationChild hook and finally
 * collects the non-trigger colliders on the item and its children.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class X_Item : MonoBehaviour {

	[HideInInspector]
	public int id;

	protected Game game;
	public string name;
	public string assetName;
	public string slug;
	[TextArea]
	public string description;

	public Sprite icon;
	public Sprite iapIcon;

	[HideInInspector]
	public List<Collider> colliders = new List<Collider>();

	public bool isSaved { get; set; } = true;

	public X_Item() {
		
	}

	public bool IsIAP() {
		throw new System.NotImplementedException("X_Item: IsIAP() not yet implemented.");
	}

    public virtual void Initialization(Game game, int id = -1) {

		//Id generation
		if (id == -1)
		{
			id = Core.CreateUniqueInt();
		}
		SetId(id);

        this.game = game;
        
		// Runs after game is set but before colliders are gathered, so overrides can use game but
		// find colliders not yet filled.
		InitializationChild();

        // Appends without clearing, so a second Initialization adds the same colliders again.
        foreach (Collider col in GetComponentsInChildren<Collider>()) {
            if (!col.isTrigger) {
                colliders.Add(col);
            }
        }
    }


    public virtual void Recycle() {

    }


	public virtual void OnRestoreSnapshot()
	{

	}

    public virtual void OnSubStateChange(GuiSubState subState) {

        OnSubStateChangeSpecific(subState);

    }
    public virtual void OnSubStateChangeSpecific(GuiSubState subState) {
    }

	public int GetId() {
		return this.id;
	}

	public int SetId(int id) {
		this.id = id;
		return this.id;
	}

	protected virtual void InitializationChild() {}
	protected virtual void UpdateChild() {}
}
