/*
 * Holds inspector-filled product ID lists by product type, exposed through a static instance set
 * in Awake for TalnovoShop to read.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class TalnovoCatalog : MonoBehaviour
{
    public List<string> NonConsumableItems;
    public List<string> ConsumableItems;
    public List<string> Subscriptions;

    public static TalnovoCatalog instance;

    void Awake()
    {
        instance = this;
    }
}
