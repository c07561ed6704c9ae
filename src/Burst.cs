/*
 * Plays a particle burst at the calling power's asset, lifted 0.05 units above it, then stops the
 * particles and destroys its own object. Initialization must run before DoBurst, because it stores
 * the game and the power and collects the child particle systems that DoBurst plays and the
 * cleanup coroutine stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Burst : MonoBehaviour
{
    private Game game;
    private X_Power callingPower;

    private ParticleSystem[] particleSystems;

    public void Initialization(Game game, X_Power callingPower)
    {
        this.game = game;
        this.callingPower = callingPower;


        // The particle systems are collected only once, here, so particle systems added to
        // children later are never played or stopped.
        particleSystems = GetComponentsInChildren<ParticleSystem>();
    }

    public void DoBurst()
    {
        transform.position = callingPower.asset.transform.position + new Vector3(0f, 0.05f, 0f);

        foreach (ParticleSystem pSystem in particleSystems)
            pSystem.Play();

        // Coroutines started by a string name must match a method on this component.
        StartCoroutine("DestroyAfterwards");
        StartCoroutine("FadeLight");
    }


    IEnumerator FadeLight()
    {
        float counter = 0f;
         while (counter < 1f)
        {
            counter += Time.deltaTime * 3f;
            yield return null;
        }
    }


    /// <summary>
    /// Ends after 50 seconds, or on the next frame once the GUI leaves play.
    /// </summary>
    IEnumerator DestroyAfterwards()
    {
        float stop = 0f;
        while (stop < 50f)
        {
            stop += Time.deltaTime;

            if (game.gui.guiState != GuiState.play)
                stop = 50f;

            yield return null;
        }

        foreach (ParticleSystem pSystem in particleSystems)
            pSystem.Stop();

        Destroy(this.gameObject);
    }
}
