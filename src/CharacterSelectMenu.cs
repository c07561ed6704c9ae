using System.Collections.Generic;
using JetBrains.Annotations;
using Talnovo.Multiplayer;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Character selection before a round: one CharacterSelectField per playable character, cloned
/// from an inactive template when the menu is shown. Only the master client gets the start
/// button, which starts the shared countdown to the round.
/// </summary>
public class CharacterSelectMenu : Panel
{
    private Game game;

    [SerializeField] private CharacterSelectField selectFieldTemplate;
    [SerializeField] private Button startButton;

    private readonly List<CharacterSelectField> selectFields = new List<CharacterSelectField>();

    public void Initialization(Game game)
    {
        this.game = game;
    }

    public override NewUIRect Show()
    {
        base.Show();

        foreach (CharacterSelectField selectField in selectFields)
        {
            Destroy(selectField.gameObject);
        }
        selectFields.Clear();

        foreach (X_FractionAsset playableAsset in game.assets.playableAssets)
        {
            CharacterSelectField selectField = Instantiate(selectFieldTemplate, selectFieldTemplate.transform.parent);
            selectField.gameObject.SetActive(true);
            selectField.Initialize(playableAsset);
            selectFields.Add(selectField);
        }

        UpdateSelectFields();
        UpdateMenu();

        return this;
    }

    /// <summary>
    /// Follows the master client, which can change while the menu is open.
    /// </summary>
    public void UpdateMenu()
    {
        startButton.gameObject.SetActive(PhotonNetwork.isMasterClient);
    }

    public void UpdateSelectFields()
    {
        foreach (CharacterSelectField selectField in selectFields)
        {
            selectField.UpdateAssignment();
        }
    }

    [UsedImplicitly]
    public void PressedStart()
    {
        PhotonGame.RaiseStartCountdown();
    }
}
