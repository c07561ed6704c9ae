/*
 * Keeps a game reference set by Initialization, plus an inspector holder and a button prefab.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class MyGames : MonoBehaviour
{
    Game game;

    public RectTransform myGamesButtonsHolder;
    public MyGamesButton myGamesButtonPrefab;

    public void Initialization(Game game)
    {
        this.game = game;

    }



}
