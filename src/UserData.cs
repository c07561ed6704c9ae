/*
 * Serializable user record of identity, token, coin and build and play point balances, and owned
 * item IDs. CurrentUser stores it to PlayerPrefs as JSON.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class UserData
{
    public string type;
    public string username;
    public int id;
    public string longTermToken;

    public int coins;
    public int poinzBuild;
    public int poinzPlay;
    /// <summary>
    /// Starts as an empty list rather than null.
    /// </summary>
    public List<string> itemCollection = new List<string>();
}
