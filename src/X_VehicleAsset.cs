/*
 * Vehicle asset that looks up optional car and tank controller components at Initialization and
 * answers IsGrounded from the first one present. It pins its scale to 1 on every update.
 */
using UnityEngine;

public class X_VehicleAsset : X_FractionAsset
{
    public X_Asset_Anatomy_Vehicle anatomyVehicle { get; set; }
    
    private RCC_CarControllerV3 _carController;
    private RTC_TankController _tankController;

    public X_VehicleAsset()
    {
        
    }

    public override void Initialization(Game game, int id = -1)
    {
        base.Initialization(game, id);
        _carController = GetComponent<RCC_CarControllerV3>();
        _tankController = GetComponent<RTC_TankController>();
    }

    /// <summary>
    /// Order matters: a car controller wins over a tank controller, which wins over the anatomy
    /// check. With none of them, the vehicle counts as not grounded.
    /// </summary>
    public override bool IsGrounded()
    {
        if (_carController)
        {
            return _carController.IsGrounded();
        }
        else if (_tankController)
        {
            return _tankController.IsGrounded();
        }
        else if (anatomyVehicle)
        {
            return anatomyVehicle.IsUprightGrounded();
        }

        return false;
    }
    
    protected override void InitializationChild() {
        base.InitializationChild();
        anatomyVehicle = anatomy.GetComponent<X_Asset_Anatomy_Vehicle>();
    }

    protected override void UpdateChild() {
        
        /* ensure local scale == 1 */
        transform.localScale = Vector3.one;
        createdScale = Vector3.one;
        targetScale = Vector3.one;
    }

    public override void OnRestoreSnapshot()
    {
        base.OnRestoreSnapshot();

        if (_carController)
        {
            // After a snapshot restore the car controller is told to repair; tank controllers get
            // no such step.
            _carController.repairNow = true;
        }
    }
}
