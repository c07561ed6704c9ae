/*
 * A vehicle whose rotor blades turn by engineSpeed degrees about y each frame. Callers raise or
 * lower that speed step by step, and leaving the play substates stops it at once.
 */
using UnityEngine;

public class X_Chopper : X_VehicleAsset
{
    
//==== DECLARATION ====
    
    public float engineAcceleration = 1;  
    public float engineMaxSpeed = 50; 
    public float engineSpeed { get; set; }
    public float upliftSpeed = 0.04f;  
    
//==== METHODS ====   
    public override void OnSubStateChange(GuiSubState substate)
    {
        base.OnSubStateChange(substate);
        // Reads game.gui.guiSubState rather than the passed substate.
        if (game.gui.guiSubState != GuiSubState.playPlay && game.gui.guiSubState != GuiSubState.editorPlay)
        {
            EngineHardStop();
        }
    }
  
    public override void Update() {
        base.Update();
        
        if (anatomyVehicle) {
            //chopper stuff, per default setting rotor doesn't spin fast enough
            foreach(Transform propSpin in anatomyVehicle.rotorBlades) {
                propSpin.Rotate(0, engineSpeed, 0);
            }
        }
    }

    public void EngineAccelerate() {
        if(engineSpeed < engineMaxSpeed) {
            // It can pass the maximum by one step: 49.5 + 1 gives 50.5, and the next call clamps
            // it to 50.
            engineSpeed += engineAcceleration;
        }
        else {
            engineSpeed = engineMaxSpeed; 
        }
    }
    public void EngineSlow() {
        if(engineSpeed > 0f) {
            // It slows at one fifth of the acceleration and can dip below zero: 0.1 - 0.2 gives
            // -0.1, and the next call sets it to 0.
            engineSpeed -= engineAcceleration / 5;
        }
        else {
            engineSpeed = 0f; 
        }
    }
    
    private void EngineHardStop() {
        engineSpeed = 0f; 
    }
}
