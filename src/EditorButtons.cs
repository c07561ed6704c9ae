using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The editor's buttons and tools: tool buttons, inventory, touch gizmos and equipment circles,
/// with the style's gradient behind them.
/// </summary>
public class EditorButtons : Panel
{
    public HandlerButtons handlerButtons;
    public Inventory inventory;
    public TouchGizmos touchGizmos;
    public EquipmentCircles equipmentCircles;
    public Image gradient;
    public GameObject collectionButton;

    public void Initialization(Game game)
    {
        handlerButtons.Initialization(game);
        inventory.Initialization(game);
        touchGizmos.Initialization(game);
        equipmentCircles.Initialization(game);
    }

    public void HideCollectionButton(bool hide)
    {
        collectionButton.SetActive(!hide);
    }

    public void StartDragging()
    {
        handlerButtons.StartDragging();
    }

    public void StopDragging()
    {
        handlerButtons.StopDragging();
    }
}
