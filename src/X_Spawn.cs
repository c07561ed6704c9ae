/*
 * On the master client, while the game runs, repeatedly clones the assets stacked on this asset's
 * equipment holders at a free point near its spawn marker. Every spawn power registers in a shared
 * list, and its position there staggers the timers: offset = frequency / count * index. E.g. three
 * spawners with frequency 5 get offsets 0, 1.67 and 3.33. Entering play resets each stacked item's
 * counter and starts a one-shot routine that spawns every stacked character after the offset.
 * After that, Update fires each item when its counter passes its frequency plus offset.
 */
using System.Collections.Generic;
using System.Linq;
using Photon;
using Talnovo.Multiplayer;
using UnityEngine;

public class X_Spawn : X_Power
{
    private SpawnParticleManager particles = null;
    private bool checkedForParticles = false;
    public float defaultSpawningFrequence = 5;
    public float spawningOffset = 0;
    /// <summary>
    /// Position in the shared spawner list, stored as a float for the offset formula.
    /// </summary>
    private float index = 0;
    private System.Collections.IEnumerator initialSpawnRoutine = null;

    public override void Initialization(Game game, X_Asset asset)
    {
        base.Initialization(game, asset);
        if (!game.assets.spawnPowers.Contains(this))
        {
            game.assets.spawnPowers.Add(this);
        }

        // Destroyed entries compare equal to null under Unity's overload. They are collected first
        // and removed after the loop, so the list never changes mid-iteration.
        List<X_Spawn> toRemove = new List<X_Spawn>();
        foreach (X_Spawn spawnPow in game.assets.spawnPowers) {
            if(spawnPow == null) {
                toRemove.Add(spawnPow);
            }
        }
        foreach(X_Spawn pow in toRemove) {
            game.assets.spawnPowers.Remove(pow);
        }

        // Taken after pruning, so it counts only live spawners; later changes to the list do not
        // update it.
        index = game.assets.spawnPowers.IndexOf(this);
    }

    public override void OnSubStateChangeSpecific(GuiSubState subState)
    {
        if (subState != GuiSubState.playPlay && subState != GuiSubState.editorPlay) return;

        // Recomputed at each entry into play, using the list size at that moment.
        spawningOffset = (defaultSpawningFrequence / game.assets.spawnPowers.Count) * index;
        foreach (EquipmentHolder h in asset.anatomy.allEquipmentHolders) {
            foreach (X_Asset a in h.stackedItems) {
                a.spawningCounter = 0;
            }
        }

        // Tests the GUI's current sub-state rather than the argument; when the two agree, the else
        // branch starts the initial spawn.
        if (game.gui.guiSubState != GuiSubState.editorPlay && game.gui.guiSubState != GuiSubState.playPlay) {
            if (initialSpawnRoutine != null) {
                StopCoroutine(initialSpawnRoutine);
            }
        } else {
            initialSpawnRoutine = InitialSpawnRoutine();
            StartCoroutine(initialSpawnRoutine);
        }
    }

    private System.Collections.IEnumerator InitialSpawnRoutine() {
        // Only the master client performs the initial spawn.
        if(!PhotonNetwork.isMasterClient) {
            yield break;
        }
        yield return new WaitForSeconds(spawningOffset);
        // Play may have ended during the wait, so the sub-state is checked again.
        if (game.gui.guiSubState != GuiSubState.editorPlay && game.gui.guiSubState != GuiSubState.playPlay) {
            yield break;
        }
        if (this.gameObject.activeInHierarchy) {
            foreach (EquipmentHolder h in asset.anatomy.allEquipmentHolders) {
                foreach (X_Asset a in h.stackedItems) {
                    X_CharacterAsset stackedCharacterAsset = a.GetComponent<X_CharacterAsset>();
                    if (stackedCharacterAsset) {
                        Spawn(a);
                    }
                }
            }
        }
    }

    public void Update()
    {
        if (!PhotonNetwork.isMasterClient || !PhotonGame.IsGameRunning)
        {
            return;
        }

        if (asset.isDead)
        {
            return;
        }
        foreach (EquipmentHolder h in asset.anatomy.allEquipmentHolders) {
            foreach (X_Asset a in h.stackedItems) {
                X_CharacterAsset stackedCharacterAsset = a.GetComponent<X_CharacterAsset>();

                a.spawningCounter += Time.deltaTime;
                // && binds tighter than ||, so character items use their own frequency and all
                // others the default. E.g. frequency 5 with offset 1 fires once the counter passes
                // 6 and resets it to 1, so later spawns come every 5 seconds.
                if (stackedCharacterAsset && a.spawningCounter > (stackedCharacterAsset.spawningFrequence + spawningOffset) || !stackedCharacterAsset && a.spawningCounter > (defaultSpawningFrequence + spawningOffset)) {
                    a.spawningCounter = spawningOffset;
                    Spawn(a);
                }
            }
        }
    }

    public void Spawn(X_Asset assetToSpawn)
    {
        // Searches for the particle manager only once; the flag stops repeated searches when none
        // exists.
        if(particles == null && !checkedForParticles)
        {
            particles = this.asset.GetComponentInChildren<SpawnParticleManager>();
            checkedForParticles = true;
        }

        Vector3 spawnPosition = GetSpawnPosition(assetToSpawn);
        // This local shadows the asset property and holds the clone; a failed clone skips the
        // effect.
        X_Asset asset = game.assets.CloneAsset(assetToSpawn, spawnPosition, assetToSpawn.slug);
        if (!asset) { return; }

        ParticlesEffect(asset.mainColor, spawnPosition);
    }

    private Vector3 GetSpawnPosition(X_Asset spawnedAsset)
    {
        Vector3 spawnPivot = this.asset.transform.position;

        // Uses the anatomy's spawn marker when set, otherwise the spawner's own position; the
        // spawned asset then picks a free point around that pivot.
        if (this.asset.anatomy.spawnPosition)
        {
            spawnPivot = this.asset.anatomy.spawnPosition.position;
        }

        Vector3 freePoint = spawnedAsset.GetFreeSpawnpoint(spawnPivot);

        return freePoint;
    }

    private void ParticlesEffect(Color color, Vector3 pos)
    {
        if (particles)
        {
            // Moves the one particle system 0.3 above the spawn point and tints it with the
            // clone's colour.
            particles.transform.position = pos + Vector3.up * 0.3f;
            particles.SetColor(color);
            particles.Play();
        }
    }
}
