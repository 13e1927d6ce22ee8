using UnityEngine;
using PAC.EventSystem;
using PAC.Input;
using PAC.Main;
using PAC.Save;
using PAC.TransitionSystem;
using PAC.GUI.Windows.Events;
using System.Linq;

/// <summary>
/// Class that handles the show-all-clickable-objects key
/// from being active incorrectly.
/// </summary>
public class GlowAllObjectsHandler : PacBase 
{
    // glow state
    private bool m_glowing = false;
    
    // changing scenes
    private bool m_changingScenes;
    
    // whether a game is in progress
    private bool m_inGame;
    
    // whether yorick's menu is open or not
    private bool m_inMenu;
    
    private ICommandHandler m_commander;
    
    /// <summary>
    /// Glow is allowed only in game, outside scene changes, running actions and open dialogs.
    /// </summary>
    private bool AllowGlowAll
    {
        get 
        {
            return ( !m_changingScenes && m_inGame && !m_commander.ActionsInProgress && !m_inMenu );
        }
    }
    
    protected override void DoStart()
    {                
        m_commander = GameController.Instance.CommandHandler;
        
        // add the key handler for the 'show all' key
        KeyConfig.Instance.AddHandler( "glowAll", OnKeyPresed );
        
        // subscribe events
        EventManager.Instance.Subscribe<EventGlowAllPressed>( OnGlowAllPressed );
        EventManager.Instance.Subscribe<EventNewGameStarted>( OnNewGameStarted );
        EventManager.Instance.Subscribe<SceneChangeStartedEvent>( OnSceneChangeStarted );
        EventManager.Instance.Subscribe<SceneChangeCompleteEvent>( OnNewSceneLoaded );
        EventManager.Instance.Subscribe<GameUnloading>( OnGameUnloading );
        EventManager.Instance.Subscribe<DialogLaunched>( OnDialogLaunched );
        EventManager.Instance.Subscribe<DialogClosed>( OnDialogClosed );
        EventManager.Instance.Subscribe<GameLoaded>( OnGameLoaded );
        
        // glow cannot be active while any other command is selected
        EventManager.Instance.Subscribe<ClearAllSelectionsEvent>( OnClearAllSelections );
        EventManager.Instance.Subscribe<CommandSelectedEvent>( OnCommandSelected );
        EventManager.Instance.Subscribe<ItemSelectedEvent>( OnItemSelected );
    }
    
    protected override void DoDestroy()
    {
        m_commander = null;
        KeyConfig.Instance.RemoveHandler( "glowAll" );
        
        // unsubscribe events
        EventManager.Instance.Unsubscribe<EventGlowAllPressed>( OnGlowAllPressed );
        EventManager.Instance.Unsubscribe<EventNewGameStarted>( OnNewGameStarted );
        EventManager.Instance.Unsubscribe<SceneChangeStartedEvent>( OnSceneChangeStarted );
        EventManager.Instance.Unsubscribe<SceneChangeCompleteEvent>( OnNewSceneLoaded );
        EventManager.Instance.Unsubscribe<GameUnloading>( OnGameUnloading );
        EventManager.Instance.Unsubscribe<DialogLaunched>( OnDialogLaunched );
        EventManager.Instance.Unsubscribe<DialogClosed>( OnDialogClosed );
        EventManager.Instance.Unsubscribe<GameLoaded>( OnGameLoaded );
        EventManager.Instance.Unsubscribe<ClearAllSelectionsEvent>( OnClearAllSelections );
        EventManager.Instance.Unsubscribe<CommandSelectedEvent>( OnCommandSelected );
        EventManager.Instance.Unsubscribe<ItemSelectedEvent>( OnItemSelected );
    }
    
    /// <summary>
    /// Handle a key press event.
    /// </summary>
    /// <param name='action'> action identifier associated with the key </param>
    /// <param name='key'> key pressed. </param>
    private void OnKeyPresed( string action, KeyCode key )
    {
        if ( AllowGlowAll )
        {
            // The key toggles glow, while the button only turns it on.
            GlowAllObjects( !m_glowing ); // toggle on/off
        }
    }
    
    /// <summary>
    /// Handler for the yorick button "show all" being pressed.
    /// </summary>
    /// <param name='e'> event data </param>
    private void OnGlowAllPressed( EventGlowAllPressed e )
    {
        GlowAllObjects( true );
    }
    
    private void GlowAllObjects( bool enable )
    {
        // Repeated requests for the same state are ignored, so the many off-handlers are cheap.
        if ( m_glowing == enable ) return;
        m_glowing = enable;
        
        // inform all graphics that we are glowing
        var glows = GameController.Instance.GetObjects<GraphicHighlight>();
        foreach ( var glow in glows )
        {
            ItemGraphic itemGraphic = glow.GetComponent<ItemGraphic>();
            // Items that are already selected keep their own highlight and are skipped.
            if ( itemGraphic != null && itemGraphic.Parent != null && !itemGraphic.Parent.isSelected )
            {
                glow.SetVisible( enable );
            }
        }
    }
    
    /// <summary>
    /// Hanlder for the clear all selections event.
    /// </summary>
    /// <param name='theEvent'> event data </param>
    private void OnClearAllSelections( ClearAllSelectionsEvent theEvent )
    {
        GlowAllObjects( false );
    }
    
    /// <summary>
    /// Handler for the item selected event.
    /// </summary>
    /// <param name='theEvent'> event data </param>
    private void OnItemSelected( ItemSelectedEvent theEvent )
    {
        GlowAllObjects( false );
    }
    
    /// <summary>
    /// Handler for the command selected event.
    /// </summary>
    /// <param name='theEvent'> event data </param>
    private void OnCommandSelected( CommandSelectedEvent theEvent )
    {
        GlowAllObjects( false );
    }
    
    /// <summary>
    /// Handler for the new game started event.
    /// </summary>
    /// <param name='theEvent'> event data </param>
    private void OnNewGameStarted( EventNewGameStarted theEvent )
    {
        m_inGame = true;
    }
    
    /// <summary>
    /// Handler for the game loaded event.
    /// </summary>
    /// <param name='theEvent'> event data </param>
    private void OnGameLoaded( GameLoaded theEvent )
    {
        m_inGame = true;
    }
    
    /// <summary>
    /// Handler for the game unloading event.
    /// </summary>
    /// <param name='theEvent'> event data </param>
    private void OnGameUnloading( GameUnloading theEvent )
    {
        m_inGame = false;
        GlowAllObjects( false );
    }
    
    /// <summary>
    /// Handler for the scene change started event.
    /// </summary>
    /// <param name='theEvent'> event data </param>
    private void OnSceneChangeStarted( SceneChangeStartedEvent theEvent )
    {
        m_changingScenes = true;
        // Glow is turned off before leaving so highlights do not carry into the next scene.
        GlowAllObjects( false );
    }
    
    /// <summary>
    /// Handler for the scene change complete event.
    /// </summary>
    /// <param name='theEvent'> event data </param>
    private void OnNewSceneLoaded( SceneChangeCompleteEvent theEvent )
    {
        m_changingScenes = false;
    }
    
    /// <summary>
    /// Handler for the dialog launched event.
    /// </summary>
    /// <param name='theEvent'> event data </param>
    private void OnDialogLaunched( DialogLaunched theEvent )
    {
        m_inMenu = true;
        // An open dialog turns glow off and blocks the key until it closes.
        GlowAllObjects( false );
    }
    
    /// <summary>
    /// Handler for the dialog closed event.
    /// </summary>
    /// <param name='theEvent'> event data </param>
    private void OnDialogClosed( DialogClosed theEvent )
    {
        m_inMenu = false;
    }
}
