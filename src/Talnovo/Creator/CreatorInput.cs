/*
 * Turns game button presses into creator actions once Initialization has stored the Game and
 * subscribed to the InputController. Only the publish and pause buttons do anything; the other
 * listed buttons are accepted and ignored.
 */
using Talnovo.Input;
using UnityEngine;

namespace Talnovo.Creator 
{
	public class CreatorInput : MonoBehaviour
	{
		private Game game;

		[SerializeField]
		private InputController inputController;

		/// <summary>
		/// Must run before any press arrives, since the publish cases read the stored game.
		/// </summary>
		public void Initialization(Game game)
		{
			this.game = game;

			inputController.SubscribeButtonPressed(OnButtonPressed);
		}

		private void OnDisable()
		{
			inputController.UnsubscribeButtonPressed(OnButtonPressed);
		}

		private void OnButtonPressed(GameButton gameButton)
		{
			switch (gameButton)
			{
				case GameButton.Jump:
					break;
				case GameButton.Attack:
					break;
				case GameButton.CreatorClone:
					break;
				case GameButton.CreatorDelete:
					break;
				case GameButton.CreatorRandomize:
					break;
				case GameButton.TakeScreenshot:
					break;
				case GameButton.PublishSingleplayer:
					game.GetCreatorUI().shareController.ShareSingleplayerGame();
					break;
				case GameButton.PublishMultiplayer:
					game.GetCreatorUI().shareController.ShareMultiplayerGame();
					break;
				case GameButton.OpenPauseMenu:
					// Editor state pauses the editor; otherwise the play substate pauses play, and
					// editor-play returns to build mode. Any other state ignores the press.
					if (Game.game.gui.guiState == GuiState.editor)
						Game.game.gui.pauseMenu.PressedPauseEditor();
					else if (Game.game.gui.guiSubState == GuiSubState.playPlay)
						Game.game.gui.pauseMenu.PressedPausePlay();
					else if (Game.game.gui.guiSubState == GuiSubState.editorPlay)
						Game.game.gui.pauseMenu.PressedReturnBackToBuildMode();
					break;
				default:
					break;
			}
		}
	}
}
