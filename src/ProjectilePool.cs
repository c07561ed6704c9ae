using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses inactive projectiles; a projectile returns itself by deactivating.
/// </summary>
public class ProjectilePool
{
    private List<Projectile> pooledObjects;
    private Projectile prefab;
    Game game;

    public ProjectilePool(Projectile prefab, Game game)
    {
        this.pooledObjects = new List<Projectile>();
        this.prefab = prefab;
        this.game = game;
    }

    public Projectile GetPooledObject()
    {
        // Look through all existing objects to see if one is available to reuse
        foreach (Projectile obj in pooledObjects)
        {
            // Destroyed entries compare as null and are skipped, never removed.
            if (obj && !obj.gameObject.activeInHierarchy)
            {
                obj.gameObject.SetActive(true);
                return obj;
            }
        }

        // If there is no remaining objects to reuse, create a new one
        Projectile projectile = GameObject.Instantiate(prefab);
        projectile.Initialization(game, this);
        projectile.gameObject.transform.parent = game.scene.assetStuff.transform;
        pooledObjects.Add(projectile);
        return projectile;
    }

    public void AddObjectToPool(Projectile obj)
    {
        obj.gameObject.SetActive(false);
    }

    /// <summary>
    /// Destroys pooled projectile objects and empties the list.
    /// </summary>
    public void ClearPool()
    {
        foreach (Projectile obj in pooledObjects)
        {
            if (obj != null)
            {
                GameObject.Destroy(obj.gameObject);
            }
        }
        pooledObjects.Clear();
    }
}
