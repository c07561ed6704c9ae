/*
 * Base component for a control scheme's on-screen canvas, with overridable hooks for mobile,
 * desktop and locked input. Initialization must run before Update: it finds the mobile and desktop
 * input children, hides and caches the Canvas, caches Game.game, and calls the virtual
 * ResetButtons. Each frame Update sets canvas visibility, then passes through a chain of gates
 * (active flag, an assigned and living asset, the controls condition, a one-frame lock). Only then
 * does it call InputsDesktop or InputsMobile, chosen by the game's useDesktopControls setting.
 * SetPlayer assigns the controls being driven and discards the next frame of input.
 */
using Talnovo.Conditions;
using UnityEngine;

public class ControlsInterface : MonoBehaviour
{
    public X_Controls controls { get; set;}
    
    protected InputMobile mobileControls;
    protected InputDesktop desktopControls;
    
    public bool desktopMappingDefined = false;
    
    bool interfacesAssigned = false;
    
    // Use this for initialization
    public virtual void Initialization()
    {
        mobileControls = this.GetComponentInChildren<InputMobile>();
        desktopControls = this.GetComponentInChildren<InputDesktop>();

        // The flag is set only when both children exist; with either missing, SwitchMobileDesktop
        // returns without toggling anything.
        if (mobileControls && desktopControls)
        {
            interfacesAssigned = true;
        }
        
        canvas = this.GetComponent<Canvas>();
        canvas.enabled = false;
        game = Game.game;

        ResetButtons();
    }

    public virtual void ResetButtons()
    {

    }

    public void SwitchMobileDesktop()
    {
        if (!interfacesAssigned)
        {
            return;
        }
        
        var desktopOnly = Game.game.controls.useDesktopControls;

        // Exactly one of the two input objects stays active, chosen by the game's desktop setting.
        mobileControls.gameObject.SetActive(!desktopOnly);
        desktopControls.gameObject.SetActive(desktopOnly);
    }
    
    bool isActive = false;
    public void Activate(bool onOff)
    {
        isActive = onOff;
        SwitchMobileDesktop();
    }

    public virtual void SetPlayer(X_Controls controls)
    {
        this.controls = controls;

        // The lock is cleared by Update only after every earlier gate passes, so the first frame
        // that would otherwise process input is skipped instead.
        LockInputForOneFrame();
    }

    bool inputLockedInOneFrame = false;
    public void LockInputForOneFrame()
    {
        inputLockedInOneFrame = true;
    }

    Canvas canvas;
    Game game;
    public void Update()
    {
        // Visibility is refreshed before the early returns, so the canvas also hides while the
        // interface is inactive or the asset is dead.
        HideOrShowControlsCanvas();

        if (!isActive)
        {
            return;
        }

        // The null-conditional covers both a missing controls object and a controls object with no
        // asset.
        if (controls?.asset == null)
        {
            return;
        }

        if (controls.asset.isDead)
        {
            return;
        }

        if (!ConditionHandler.Controls.IsAllowed())
        {
            // Lets subclasses zero values such as swipe deltas while input is not allowed; the
            // one-frame lock stays pending through these frames.
            InputsLocked();
            return;
        }

        if (inputLockedInOneFrame)
        {
            inputLockedInOneFrame = false;
            return;
        }

        if (game.controls.useDesktopControls)
        {
            InputsDesktop();
        }
        else
        {
            InputsMobile();
        }
    }

    private void HideOrShowControlsCanvas()
    {
        GuiSubState subState = game.gui.guiSubState;
        // Visible only when active, the pause menu is closed, and the sub-state is playPlay or
        // editorPlay.
        canvas.enabled = isActive && !game.pauseMenuOpen && (subState == GuiSubState.playPlay || subState == GuiSubState.editorPlay);
    }

    public virtual void InputsMobile()
    {

    }

    public virtual void InputsDesktop()
    {

    }

    public virtual void InputsLocked()
    {

    }
}
