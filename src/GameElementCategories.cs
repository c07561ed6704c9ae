/*
 * Raises the inspector-assigned onShowCategories event every time this object becomes enabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameElementCategories : MonoBehaviour
{
    public UnityEvent onShowCategories;

    void OnEnable()
    {
        onShowCategories.Invoke();
    }
}
