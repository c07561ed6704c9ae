using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists save games as buttons under savegamesHolder. LoadPanel starts a routine that removes
/// earlier buttons, waits for the save controller's list and adds one button per save, and
/// UnloadPanel stops that routine. Each button loads its screenshot as a sprite and is kept both in
/// loadSceneButtons and in the inherited sceneButtons. After every add, the buttons are reordered
/// newest first by their save file's last write time.
/// </summary>
public class Savegames : MainMenuPanel
{
    public SceneButton loadSceneButtonTemplate;

    public FormMessage message;

    public RectTransform savegamesHolder;

    /// <summary>
    /// Buttons this panel created. After SortSaveGames, their order here matches their sibling
    /// order under savegamesHolder.
    /// </summary>
    private List<LoadSavegameButton> loadSceneButtons = new List<LoadSavegameButton>();

    /// <summary>
    /// Kept as an IEnumerator so the same instance can be passed to StopCoroutine.
    /// </summary>
    private IEnumerator loadSavegamesRoutine;

    public ResponsiveAutoGrid responsiveGrid;

    public override void Initialization( Game game )
    {
        base.Initialization( game );

        responsiveGrid.Initialization( game );
    }

    public override void LoadPanel()
    {
        // Only an unloaded panel rebuilds its list, so calling LoadPanel on a loaded panel keeps
        // the current buttons.
        if ( !isLoaded )
        {
            // Ends a routine still running from an earlier load before a new one starts.
            StopLoadSavegamesRoutine();

            loadSavegamesRoutine = LoadSavegamesRoutine();
            game.StartCoroutine( loadSavegamesRoutine );
        }

        base.LoadPanel();
    }

    public override void UnloadPanel()
    {
        if ( isLoaded )
        {
            StopLoadSavegamesRoutine();

            loadSceneButtons.Clear();
        }

        base.UnloadPanel();
    }

    public void StopLoadSavegamesRoutine()
    {
        if ( loadSavegamesRoutine != null )
        {
            game.StopCoroutine( loadSavegamesRoutine );
        }
    }

    IEnumerator LoadSavegamesRoutine()
    {
        // Removes buttons left over from an earlier run before new ones are built.
        foreach ( LoadSavegameButton loadSceneButton in loadSceneButtons )
        {
            Destroy( loadSceneButton.gameObject );
        }

        loadSceneButtons.Clear();

        List<SaveGame> saveGames = new List<SaveGame>();

        ReturnDataCoroutine getSavegamesRoutine = new ReturnDataCoroutine( game,
                game.saveGameController.GetSaveGames() );

        // Yielding the wrapped Coroutine waits until it completes, and only then is result read
        // and cast to List<SaveGame>.
        yield return getSavegamesRoutine.coroutine;

        saveGames = (List<SaveGame>)getSavegamesRoutine.result;

        foreach ( SaveGame saveGame in saveGames )
        {
            // Yielding the returned button hands control back to Unity, which resumes the loop on
            // a later frame, so buttons are added one per frame.
            yield return AddLoadSceneButton( saveGame );
        }

        SortSaveGames();
    }

    public SceneButton AddLoadSceneButton( SaveGame saveGame )
    {
        // For example, a saveGamePath of "/data/saves" and a screenshot of "s1" give
        // "/data/saves/s1.jpg".
        string screenshotPath = game.saveGameController.saveGamePath + "/" + saveGame.screenshot + ".jpg";

        // A save whose id already has a button is replaced. Its texture and sprite are destroyed
        // first, then its object, and it is removed from the list. The break is needed because the
        // list was just changed inside the foreach.
        foreach ( LoadSavegameButton loadSavegameButton in loadSceneButtons )
        {
            if ( loadSavegameButton.GetSaveGame().id == saveGame.id )
            {
                // Just a fail-safe to clean image sprite and texture.

                if ( loadSavegameButton.image != null )
                {
                    if ( loadSavegameButton.image.sprite != null )
                    {
                        if ( loadSavegameButton.image.sprite.texture != null )
                        {
                            Debug.Log( "Destroy texture." );

                            Destroy( loadSavegameButton.image.sprite.texture );
                        }
                    }
                }
            
                if ( loadSavegameButton.image != null )
                {
                    if ( loadSavegameButton.image.sprite != null )
                    {
                        Debug.Log( "Destroy sprite." );
                        Destroy( loadSavegameButton.image.sprite );
                    }
                }

                Destroy( loadSavegameButton.gameObject );
                loadSceneButtons.Remove( loadSavegameButton );

                break;
            }
        }

        // The template must carry a LoadSavegameButton, because the as cast gives null otherwise.
        LoadSavegameButton loadSceneButton = Instantiate( loadSceneButtonTemplate ) as LoadSavegameButton;

        // Set placeholder color while image loads

        loadSceneButton.image.color = Color.gray;

        // scrollRectsToDrag is inherited. The button forwards its drags to these, so a drag that
        // starts on a button still scrolls the list.
        loadSceneButton.scrollRects = scrollRectsToDrag.ToArray();
        loadSceneButton.Initialization( game );

        // Load image in the background by using a coroutine

        loadSceneButton.loadScreenshotRoutine = LoadSavegameScreenshotRoutine( loadSceneButton, screenshotPath );
        // LoadSavegameScreenshotRoutine has no yield before its work, so this call reads and
        // decodes the file before it returns.
        game.StartCoroutine( loadSceneButton.loadScreenshotRoutine );

        // Assign save game data

        loadSceneButton.AssignSaveGame( saveGame );

        // Add button as child of SavegamesHolder

        loadSceneButton.transform.SetParent( savegamesHolder );
        // SetParent keeps world scale by default, so the local scale is reset to 1.
        loadSceneButton.transform.localScale = new Vector3( 1, 1, 1 );

        loadSceneButton.aspectRatioController.UpdateSize( 0 );

        // Show the screenshot's last write date in the label under the image

        loadSceneButton.dateLabel.text = File.GetLastWriteTime( screenshotPath ).ToShortDateString();

        // Add button reference to arrays

        loadSceneButtons.Add( loadSceneButton );
        this.sceneButtons.Add( (SceneButton) loadSceneButton );

        // Sorting after every add keeps the order right while LoadSavegamesRoutine is still adding
        // buttons.
        SortSaveGames();

        return loadSceneButton;
    }

    IEnumerator LoadSavegameScreenshotRoutine( LoadSavegameButton savegameButton, string path )
    {
        Sprite sprite = null;

        // When the file is missing, the sprite stays null and the image keeps the gray placeholder
        // tint.
        if ( File.Exists( path ) )
        {
            byte[] fileData = File.ReadAllBytes( path );

            // The 128 x 128 size is only a starting value; LoadImage resizes the texture to the
            // image's own dimensions.
            Texture2D texture = new Texture2D( 128, 128, TextureFormat.RGB24, false );
            texture.filterMode = FilterMode.Trilinear;
            texture.LoadImage( fileData );

            // The pivot (0.5, 0) is the bottom centre, at 1 pixel per unit.
            sprite = Sprite.Create( texture, new Rect( 0, 0, texture.width, texture.height ), new Vector2( 0.5f, 0.0f ),
                    1 );

            // White removes the tint, so the screenshot shows in its own colours.
            savegameButton.image.color = Color.white;
        }
        else
        {
            savegameButton.image.color = Color.gray;
        }

        savegameButton.image.sprite = sprite;

        yield break;
    }

    public Savegames RemoveLoadSceneButton( LoadSavegameButton loadSceneButton )
    {
        Destroy( loadSceneButton.gameObject );

        loadSceneButtons.Remove( loadSceneButton );

        return this;
    }

    public Savegames RemoveAllLoadSceneButtons()
    {
        foreach ( LoadSavegameButton loadSceneButton in loadSceneButtons )
        {
            Destroy( loadSceneButton.gameObject );
        }

        loadSceneButtons.Clear();

        return this;
    }

    public Savegames SortSaveGames()
    {
        // Negating CompareTo sorts in descending order: saves written at 10:00 and 12:00 end up
        // with 12:00 first. Every button needs a save game with fileInfo assigned.
        loadSceneButtons.Sort( (loadSceneButton1, loadSceneButton2) => -1 *
                loadSceneButton1.GetSaveGame().fileInfo.LastWriteTime.CompareTo(
                loadSceneButton2.GetSaveGame().fileInfo.LastWriteTime ) );

        foreach ( LoadSavegameButton loadSceneButton in loadSceneButtons )
        {
            // Each button's sibling index equals its list index, so the newest save becomes the
            // first child and appears first in the holder's layout.
            int siblingIndex = loadSceneButtons.IndexOf( loadSceneButton );
            loadSceneButton.rect.SetSiblingIndex( siblingIndex );
        }

        return this;
    }
}
