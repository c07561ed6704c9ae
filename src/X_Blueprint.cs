/*
 * Runs a tutorial as an ordered list of BlueprintStep objects. Initialization starts a coroutine
 * that waits for the scene pack, hides editor GUI and inventory, spawns the ambassador, locks
 * assets and starts step 0; only then does Update begin polling. Each frame while readyToCheck is
 * set, the current step's CheckStep calls CheckHook, which records the awaited hook name. Events
 * sent through GetHook are kept only if they match that name, and each match is used once.
 * NextStep advances, starts the next step and pauses checking for 0.3 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class X_Blueprint : X_Item
{
    /// <summary>
    /// Last reported hook that matched the awaited one; empty means nothing is pending.
    /// </summary>
    string hook;

    [HideInInspector]
    public bool readyToCheck = true;

    /// <summary>
    /// Index into steps; once it reaches steps.Count, checking and advancing stop.
    /// </summary>
    public int currentStep { get; set; }

    public string ambassadorSlug;
    public X_Ambassador ambassador { get; set; }
    public X_Asset ambassadorAsCharacter { get; set; }
    public List<BlueprintStep> steps;
    public Sprite assetGhostIcon { get; set; }
    public bool blueprintDone { get; set; }
    Sprite ambassadorIcon;


    /// <summary>
    /// Name last passed to CheckHook. GetHook drops any event that differs, including events
    /// reported before the step first polls.
    /// </summary>
    string checkHook;

    public X_Asset lastCreatedAsset { get; set; }

    bool initialized;

    public override void Initialization(Game game, int id = -1)
    {
        base.Initialization(game, id);

        StartCoroutine("StartAfterSceneIsFullyLoaded");

        //set camera at the beginning to view the editor from the beginning

        game.controls.cameras.editorCamera.transform.position = new Vector3(0, 20, -30);
    }
    protected IEnumerator StartAfterSceneIsFullyLoaded()
    {
        // Waits at least one frame, then polls each frame until the scene controller reports the
        // pack loaded.
        yield return 0;

        while (!game.sceneController.hasLoadedPack)
        {
            yield return 0;
        }

        HideGuiAtStart();

        HideInventoryItems();

        //create the ambassador
        CreateAmbassador();

        blueprintDone = false;

        hook = string.Empty;

        LockAllAssets();

        InitializeSteps();

        initialized = true;
    }

    void LockAllAssets()
    {
        game.assets.LockAllAssets();
    }

    void HideGuiAtStart()
    {
        game.gui.guiEditor.editorButtons.handlerButtons.toolList.gameObject.SetActive(false);
        game.gui.guiEditor.editorButtons.handlerButtons.editorPlayButton.gameObject.SetActive(false);
        game.gui.guiEditor.editorButtons.HideCollectionButton(true);
    }

    void HideInventoryItems()
    {
        foreach (AssetInventoryItem i in game.gui.guiEditor.editorButtons.inventory.assetInventoryItems)
        {
            i.gameObject.SetActive(false);
        }
    }

    void CreateAmbassador()
    {
        if (game.assets.talnovoAssetBundles.GetLoadedItemBySlug(ambassadorSlug) == null)
        {
            print("No ambassador assigned. Put in an asset slug in the public ambassador variable of the blueprint");
            return;
        }

        X_Asset a = game.assets.AddAssetRaw((X_Asset)game.assets.talnovoAssetBundles.
            GetLoadedItemBySlug(ambassadorSlug), Vector3.zero);

        ambassadorIcon = a.icon;

        // Replaces the spawned copy's X_Asset with X_Ambassador.
        Destroy(a.GetComponent<X_Asset>());

        ambassador = a.gameObject.AddComponent<X_Ambassador>();
        ambassador.Initialization(this, game);

        // Takes the first asset in game.assets.assets with the ambassador slug; stays unset when
        // none matches.
        foreach (X_Asset ass in game.assets.assets)
        {
            if (ass.slug == ambassadorSlug)
            {
                ambassadorAsCharacter = ass;
                return;
            }
        }

    }

    void Update()
    {
        if (!initialized)
        {
            return;
        }

        if (!readyToCheck)
        {
            return;
        }

        CheckSteps();
    }

    void CheckSteps()
    {

        if (steps.Count > currentStep)
        {
            steps[currentStep].CheckStep();
        }

    }

    public void NextStep()
    {
        currentStep++;

        if (steps.Count > currentStep)
        {
            // Update skips checking until ReadyToCheck sets this again 0.3 s later, so CheckStep
            // is not polled right after StartStep.
            readyToCheck = false;
            steps[currentStep].StartStep();
            game.StartCoroutine(ReadyToCheck());
        }
    }

    public void EndBlueprint()
    {
        //end the blueprint
        game.controls.cameras.portraitCamera.DisplayHide(false);
        game.gui.tutorial.tippBox.DisplayHide(false);
        print("DONE");
        blueprintDone = true;
    }

    IEnumerator ReadyToCheck()
    {
        yield return new WaitForSeconds(0.3f);
        readyToCheck = true;
    }



    public void GetHook(string getHook)
    {
        // Example: the current step's CheckHook sets checkHook to "createAsset". A ghost reporting
        // "createAsset" sets hook, and the next CheckHook returns true and clears it. A
        // "clickNext" sent meanwhile would be ignored.
        if (getHook == checkHook)
        {
            hook = getHook;
        }
    }

    void InitializeSteps()
    {
        foreach (BlueprintStep bs in steps)
        {
            bs.Initialization(game, this);
        }

        if (steps.Count > 0)
        {
            steps[0].StartStep();
        }
    }

    public AssetGhost CreateAssetGhost(string slug, Vector3 position, Vector3 rotation)
    {
        // Returns null when the inventory has no item for the slug.
        if (game.gui.GetGuiEditor().editorButtons.inventory.GetInventoryItemBySlug(slug) == null)
        {
            return null;
        }

        X_Item assetToCopy = game.gui.GetGuiEditor().editorButtons.inventory.
            GetInventoryItemBySlug(slug).item;

        GameObject toCopy = assetToCopy.gameObject;

        assetGhostIcon = assetToCopy.icon;

        GameObject go = Instantiate(toCopy, position, Quaternion.Euler(rotation));

        go.name = slug + "_ghost";

        AssetGhost ag = go.AddComponent<AssetGhost>();
        ag.Initialization(game, this, slug);

        // Shows the inventory entries for this slug again, which HideInventoryItems hid at start.
        foreach (AssetInventoryItem i in game.gui.guiEditor.editorButtons.inventory.assetInventoryItems)
        {
            if (i.slug == slug)
            {
                Debug.Log(i.gameObject.name);
                i.gameObject.SetActive(true);
            }
        }

        return ag;
    }

    public bool CheckHook(string check)
    {
        // Recorded even when false is returned, which is what lets GetHook accept this name.
        checkHook = check;

        if (hook != check)
        {
            return false;
        }

        // Clearing means each reported hook can finish at most one check.
        hook = string.Empty;
        return true;
    }

    public void FinishBlueprint()
    {
        print("finishBlueprint");
        game.gui.infosOverlay.ShowInfosOverlay(ambassadorIcon, "tkey_blueprint_done_title",
            "tkey_blueprint_done_text", "tkey_blueprint_done_button", "blueprintDone");
    }

    //activated via BlueprintStep.customizedCall
    public virtual bool DoCustomizedCall(string c)
    {
        // Null is not equal to string.Empty, so only the empty string returns false.
        if (c == string.Empty)
        {
            return false;
        }
        return true;
    }

}
