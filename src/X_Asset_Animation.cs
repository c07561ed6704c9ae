/*
 * Drives an asset's Animator, model switching, ragdoll and renderer appearance. Initialization
 * stores the asset and game, picks up the Animator, wraps every renderer in an AssetRenderer with
 * default and highlight materials, and fires the idle trigger. Start then records the original
 * shaders and the attack trigger names found among the Animator parameters. SaveOriginalShaders
 * only sees renderers that Initialization has added, so Initialization has to run before Start for
 * shaders to be saved. Each frame, UpdateOccluder reads occludingPlayerAndMustBeTransparent and
 * fades all materials to a transparent shader and back, restoring the saved shaders once the fade
 * back ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class X_Asset_Animation: MonoBehaviour
{
    private Game game;
    [HideInInspector] public Animator animator;
    private X_Asset asset;
    
    /// <summary>
    /// Picked at random by Attack; animatorAttackTriggers is filled separately from the Animator
    /// parameters and used by PlayAttackAnimation.
    /// </summary>
    public List<string> attackTriggers = new List<string>();
    private List<string> animatorAttackTriggers = new List<string>();
    /// <summary>
    /// Every trigger ever set through PlayAnimation; all are reset before a new one is set, so only
    /// the newest stays pending.
    /// </summary>
    private HashSet<string> usedTriggers = new HashSet<string>();
    
    public GameObject originalPrefab { get; set; }

    Rigidbody[] jointRigidbodies;
    SphereCollider[] jointColliders;

    public Renderer mainRenderer;

    private bool isHighlighted = false;

    private bool isTakeDamageAnimationLocked = false;

    public GameObject modelDead;
    public GameObject modelActivated;
    public ModelFirstperson modelFirstperson;

    [HideInInspector] public List<AssetRenderer> assetRenderers = new List<AssetRenderer>();

    /// <summary>
    /// Read every frame by UpdateOccluder to choose between fading out and fading back in.
    /// </summary>
    [HideInInspector] public bool occludingPlayerAndMustBeTransparent = false;
    [HideInInspector] public bool isHiding = false;
    [HideInInspector] public bool isShowingBack = false;
    [HideInInspector] public List<Shader> originalShaders;

    [HideInInspector] public Shader alternativeTransparentShader;


    /// <summary>
    /// Alpha reached while hiding. The fade to it takes 0.15 s and the fade back to full takes 0.05
    /// s, both timed from alphaBlendStartTime.
    /// </summary>
    private float transparentAlpha = 0.25f;
    private float alphaBlendDurationIn = 0.15f;
    private float alphaBlendDurationOut = 0.05f;
    private float alphaBlendStartTime;

    private string currentAnimationName;

    public MuzzleFlash muzzleFlash;

    void Start()
    {
        SaveOriginalShaders();
        LoadAnimatorAttackTriggers();
    }

    void Update()
    {
        UpdateOccluder();
    }

    void Awake()
    {
        jointRigidbodies = GetComponentsInChildren<Rigidbody>();
        jointColliders = GetComponentsInChildren<SphereCollider>();

        // The last active direct child found here becomes the model OnRestoreSnapshot switches
        // back to.
        foreach (Transform child in GetComponentsInChildren<Transform>())
        {
            if (child.parent == transform && child.gameObject.activeSelf)
            {
                originalPrefab = child.gameObject;
            }
        }
    }

    public void Initialization(X_Asset asset, Game game)
    {
        this.asset = asset;
        this.game = game;

        if (GetComponent<Animator>())
        {
            animator = GetComponent<Animator>();
        }

        if (modelFirstperson)
        {
            modelFirstperson.Initialization(game, asset);
        }

        // Inactive renderers are included, so inactive child models get entries too.
        Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
        foreach (Renderer renderer in renderers)
        {
            AssetRenderer assetRenderer = new AssetRenderer(renderer);
            assetRenderer.defaultMaterial = renderer.material;
            assetRenderer.defaultMaterial.mainTexture = renderer.material.mainTexture;
            assetRenderer.highlightedMaterial = game.assets.assetHighlightedMaterial;

            assetRenderers.Add(assetRenderer);
        }

        if (mainRenderer == null)
        {
            // Falls back to the first renderer found; with no renderer at all this indexing
            // throws.
            mainRenderer = renderers[0];
        }

        // Fires only if the Animator has an idle parameter; otherwise PlayAnimation just returns
        // false.
        PlayAnimation("idle");
    }

    public void OnRestoreSnapshot()
    {
        if (originalPrefab)
        {
            SwitchModel(originalPrefab);
        }
    }

    public void SwitchModel(GameObject toModel)
    {
        if (!toModel)
        {
            return;
        }
        // If toModel isn't a direct child, every direct child stays off and only toModel is
        // switched on.
        foreach (Transform child in GetComponentsInChildren<Transform>())
        {
            if (child.parent == transform)
            {
                child.gameObject.SetActive(false);
            }
        }
        toModel.SetActive(true);
    }

    public bool PlayAttackAnimation()
    {
        if (animatorAttackTriggers.Count == 0)
        {
            return false;
        }
        // The int overload of Random.Range excludes its upper bound, so every index from 0 to
        // Count-1 can be chosen.
        var randomTriggerName = animatorAttackTriggers[UnityEngine.Random.Range(0, animatorAttackTriggers.Count)];

        return PlayAnimation(randomTriggerName);
    }

    public bool PlayAnimation(string triggerName)
    {
        // No Animator or no parameter with this name returns false without touching anything.
        // Example: "take_damage" on a controller lacking that trigger just returns false.
        if (animator == null || !HasParameter(triggerName))
        {
            return false;
        }
        // Resetting earlier triggers keeps a stale one from firing after the current animation.
        foreach (var trigger in usedTriggers)
        {
            animator.ResetTrigger(trigger);
        }
        animator.SetTrigger(triggerName);
        usedTriggers.Add(triggerName);
        currentAnimationName = triggerName;
        return true;
    }

    public string getCurrentAnimationName()
    {
        return currentAnimationName;
    }

    public void LockTakeDamageAnimation(bool locked)
    {
        isTakeDamageAnimationLocked = locked;
    }

    public AnimatorStateInfo GetTrigger()
    {
        return animator.GetCurrentAnimatorStateInfo(0);
    }

    public bool HasParameter(string paramName)
    {
        // Without a controller the parameters can't be read, so every name counts as missing.
        if (!animator || !animator.runtimeAnimatorController)
        {
            return false;
        }
        foreach (AnimatorControllerParameter param in animator.parameters)
        {
            if (param.name == paramName)
                return true;
        }
        return false;
    }

    public void SetRagdollActive(bool status)
    {
        // On turns off the main collider, makes the main body kinematic and stops the Animator,
        // while joint bodies turn dynamic and their sphere colliders turn on; off reverses each of
        // these.
        asset.Collider.enabled = !status;
        asset._rigidbody.isKinematic = status;

        animator.enabled = !status;

        foreach (Rigidbody rigidbody in jointRigidbodies)
        {
            rigidbody.isKinematic = !status;
        }
        foreach (SphereCollider collider in jointColliders)
        {
            collider.enabled = status;
        }
    }

    public virtual bool Run(float forward)
    {
        // Forward is only set while the object is active; the method returns true either way.
        if (animator != null && gameObject.activeInHierarchy && gameObject.activeSelf)
        {
            animator.SetFloat("Forward", forward);
        }

        return true;
    }

    public virtual float Attack()
    {
        if (attackTriggers.Count == 0)
        {
            return 0.0f;
        }
        // Unlike PlayAttackAnimation, this sets the trigger directly, without resetting others or
        // checking the parameter, and it needs an Animator.
        string randomTriggerName = attackTriggers[Random.Range(0, attackTriggers.Count)];
        animator.SetTrigger(randomTriggerName);

        // This is the clip playing now on layer 0; the transition the trigger starts only happens
        // on a later Animator update.
        return animator.GetCurrentAnimatorClipInfo(0)[0].clip.length;
    }

    public float GetCurrentClipLength()
    {
        float length = animator.GetCurrentAnimatorStateInfo(0).length;

        return length;
    }
    
    public float GetCurrentClipSpeed()
    {
        return animator.GetCurrentAnimatorStateInfo(0).speed;
    }

    public bool TakeDamage()
    {
        // Blocked while locked, without a controller, or when this is the current player asset.
        if (isTakeDamageAnimationLocked)
        {
            return false;
        }
        if (animator == null || !animator.runtimeAnimatorController)
        {
            return false;
        }
        if (asset == game.assets.currentPlayerAsset)
        {
            return false;
        }
        // Plays take_damage only while layer 0 is in the state named Grounded; in any other state
        // && skips PlayAnimation.
        return (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("Grounded") && PlayAnimation("take_damage"));
    }

    public void Rebind()
    {
        if (animator)
        {
            animator.Rebind();
        }
    }

    public bool HasAttackAnimation()
    {
        // animatorAttackTriggers is filled only in Start, so before that only attackTriggers
        // counts.
        return (animatorAttackTriggers.Count > 0 || attackTriggers.Count > 0);
    }

    /// <summary>
    /// Plays the asset's step sound; nothing in this class calls it.
    /// </summary>
    void TriggerStep()
    {
        asset.PlaySound("step");
    }

    public void TriggerAttack()
    {
        if (asset.characterAsset)
        {
            asset.characterAsset.TriggerAttackByAnimation();
        }
    }

    public void TriggerDeath()
    {

    }

    public void shoot()
    {

    }

    public void SendEvent()
    {

    }

    public X_Asset_Animation Highlight()
    {
        // Repeated calls return early while isHighlighted is set.
        if (isHighlighted)
        {
            return this;
        }
        isHighlighted = true;
        foreach (var assetRenderer in assetRenderers)
        {
            // Each renderer gets the shared highlight material, with its own default texture and a
            // white colour.
            assetRenderer.renderer.material = assetRenderer.highlightedMaterial;
            assetRenderer.renderer.material.mainTexture = assetRenderer.defaultMaterial.mainTexture;
            assetRenderer.renderer.material.color = Color.white;
        }
        return this;
    }

    void LoadAnimatorAttackTriggers()
    {
        animatorAttackTriggers.Clear();
        if (!animator || !animator.runtimeAnimatorController)
        {
            return;
        }

        foreach (var parameter in animator.parameters)
        {
            // Every parameter whose name starts with "attack" is collected, whatever its type.
            if (parameter.name.StartsWith("attack"))
            {
                animatorAttackTriggers.Add(parameter.name);
            }
        }
    }

    void SaveOriginalShaders()
    {
        foreach (var assetRenderer in assetRenderers)
        {
            foreach (var material in assetRenderer.renderer.materials)
            {
                // One flat list, renderer by renderer and material by material; StopHiding walks
                // the same order to put each shader back.
                originalShaders.Add(material.shader);
            }
        }

        // The transparent shader used while hiding is looked up by name once, here.
        alternativeTransparentShader = Shader.Find("Mobile/DiffuseWithAlpha");
    }

    float LerpAlphaIn(float timeRatio)
    {
        float alpha = Mathf.Lerp(1f, transparentAlpha, timeRatio);
        return alpha;
    }

    float LerpAlphaOut(float timeRatio)
    {
        float alpha = Mathf.Lerp(transparentAlpha, 1f, timeRatio);
        return alpha;
    }

    void StartHiding()
    {
        isHiding = true;
        isShowingBack = false;
        alphaBlendStartTime = Time.time;




        foreach (var assetRenderer in assetRenderers)
        {
            foreach (var material in assetRenderer.renderer.materials)
            {
                material.shader = alternativeTransparentShader;
            }
        }

        UpdateAlphaIn();
    }

    float getTimeRatioIn()
    {
        // Elapsed time is capped at the duration, so the ratio goes from 0 to 1 and then stays at
        // 1. Example: 0.075 s in, the ratio is 0.5 and LerpAlphaIn gives 0.625.
        return Mathf.Min(alphaBlendDurationIn, Time.time - alphaBlendStartTime) / alphaBlendDurationIn;
    }

    float getTimeRatioOut()
    {
        // Same with 0.05 s: at 0.025 s the ratio is 0.5 and LerpAlphaOut gives 0.625.
        return Mathf.Min(alphaBlendDurationOut, Time.time - alphaBlendStartTime) / alphaBlendDurationOut;
    }

    void UpdateAlphaIn()
    {
        float timeRatio = getTimeRatioIn();
        foreach (var assetRenderer in assetRenderers)
        {
            foreach (var material in assetRenderer.renderer.materials)
            {
                material.SetFloat("_Alpha", LerpAlphaIn(timeRatio));
            }
        }
    }

    void UpdateAlphaOut()
    {
        
        float timeRatio = getTimeRatioOut();
        foreach (var assetRenderer in assetRenderers)
        {
            foreach (var material in assetRenderer.renderer.materials)
            {
                material.SetFloat("_Alpha", LerpAlphaOut(timeRatio));
            }
        }
        // Once the fade back reaches full opacity, hiding ends and the saved shaders return.
        if (timeRatio >= 1f)
        {
            StopHiding();
        }
    }

    void StopHiding()
    {
        isHiding = false;
        int shaderIndex = 0;
        foreach (var assetRenderer in assetRenderers)
        {
            for (int i = 0; i < assetRenderer.renderer.materials.Length; i++)
            {
                // Materials beyond the saved list keep the transparent shader.
                if (shaderIndex < originalShaders.Count)
                {
                    assetRenderer.renderer.materials[i].shader = originalShaders[shaderIndex];
                }
                shaderIndex++;
            }
        }
    }

    void StartShowingBack()
    {
        isShowingBack = true;
        alphaBlendStartTime = Time.time;
        UpdateAlphaOut();
    }

    private void UpdateOccluder()
    {
        // If occlusion returns during the fade back, isHiding is still true, so the fade in
        // resumes timed from the fade back's start and isShowingBack stays set.
        if (occludingPlayerAndMustBeTransparent)
        {
            if (isHiding)
            {
                UpdateAlphaIn();
            }
            else
            {
                StartHiding();
            }
        }
        else if (isHiding)
        {
            if (isShowingBack)
            {
                UpdateAlphaOut();
            }
            else
            {
                StartShowingBack();
            }
        }
    }
}
