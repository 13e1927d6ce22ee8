using UnityEngine;
using PAC;
using PAC.Main;
using PAC.GameData;
using Serializables = PAC.GameData.Serializables;
using PAC.Settings;
using PAC.Settings.Serializables;
using PAC.Utility;
using PAC.TransitionSystem;
using PAC.Sound;
using PAC.Input;
using PAC.EventSystem;
using PAC.Scene.Handlers;

/// <summary>
/// This class should be the first class that runs at the very beginning of the game. Any global variables
/// or settings is initialized through this class.
/// </summary>
public class GameSetup : PacBase 
{
    private SaveSystemAdapter m_saveAdapter;
    
    // initialization
    protected override void DoAwake()
    {                                
        // set debugging values
        Debugger.DeepDebugger = Application.isEditor || Debug.isDebugBuild;
        // Both debug flags are set here before any other system can log.
        Debugger.Disabled = true;
        
        // set global variables
        Application.targetFrameRate = 30;
        // Running in the background is only allowed in the editor.
        Application.runInBackground = Application.isEditor;
        Screen.showCursor = false;
    }
    
    protected override void DoStart()
    {        
        // setup the GUI interface
        GameController.Instance.SetGuiInterface( new NguiInterface() );
        
        // set the game stats reference and load the stats
        StatManager.Instance.LoadStats();
                
        // globaly data setup
        Serializables.ChecklistContainer checklistContainer = LoadData<Serializables.ChecklistContainer>( string.Empty, "ChecklistCollection" );
        Serializables.GameStatContainer gameStats = LoadData<Serializables.GameStatContainer>( string.Empty, "GameStats" );
        Serializables.TipContainer tips = LoadData<Serializables.TipContainer>( string.Empty, "Tips" );
        // The stats are loaded before they are initialized with the checklist, stat and tip data.
        StatManager.Instance.Initialize( checklistContainer, gameStats, tips );
        
        // settings setup
        SettingsContainer settingsCollection = LoadData<SettingsContainer>( string.Empty, "Settings" );
        // Settings must be ready before InitializeSounds reads the volume settings.
        SettingsManager.Instance.Initialize( settingsCollection );
        
        // string content data loading
        Serializables.MessageContainer defaultStrings = LoadData<Serializables.MessageContainer>( string.Empty, "DefaultStrings" );
        DefaultStringGenerator.Instance.Initialize( defaultStrings );
        
        // transition setup
        Serializables.TransitionDefinitionContainer entries = LoadData<Serializables.TransitionDefinitionContainer>( string.Empty, "Transitions" );
        TransitionManager.Instance.Initialize( entries );
                        
        // initialize the keyconfiguration for game input
        KeyConfig.Instance.Initialize();

        // initialize the resolution to the native resolution
        InitializeResolution();

        // load the game's sounds files
        InitializeSounds();
        
        // subscribe for the cinematic finished to load the main menu
        EventManager.Instance.Subscribe<ActionCompletedEvent>( OnCutSceneFinished );

        // play the intro cutscene
        new Serializables.PlayCutScene { Name = "CinematicLogoIntro" }.Execute( null );
    }
    
    private void OnCutSceneFinished( ActionCompletedEvent e )
    {       
        // unsubscribe and load the main menu
        EventManager.Instance.Unsubscribe<ActionCompletedEvent>( OnCutSceneFinished );
        // Unsubscribing first means only the first completed action loads the main menu.
        SceneTransitionHandler sceneHandler = new LoadSceneHandler( "MainMenu", true );
        sceneHandler.Start();    
    }
    
    protected override void DoDestroy()
    {
    }
    
    /// <summary>
    /// Set the game up at a particular resolution or screen size.
    /// </summary>
    private void InitializeResolution()
    {
        GameResolution resolution = GameResolution.NativeResolution;
        Screen.SetResolution( resolution.Width, resolution.Height, true );
    }

    /// <summary>
    /// Initializes all required button sounds and settings as well as audio settings.
    /// </summary>
    private void InitializeSounds()
    {
        // Sounds are loaded before their volumes are applied per tag from the settings.
        PAC.Sound.Serializables.SoundContainer container = LoadData<PAC.Sound.Serializables.SoundContainer>( string.Empty, "Sounds" );
        SoundManager.Instance.Initialize( container );

        // load sounds volumes
        FloatSetting sfxVolume = SettingsManager.Instance.GetSetting<FloatSetting>( "Options.SfxVolume" );
        var sfx = SoundManager.Instance.GetAvailableClips( SoundManager.SearchCriteria.ByTag, "sfx" );
        foreach ( ISoundClip sound in sfx )
        {
            sound.VolumeModifier = sfxVolume.Value;
        }

        FloatSetting musicVolume = SettingsManager.Instance.GetSetting<FloatSetting>( "Options.MusicVolume" );
        var musicSounds = SoundManager.Instance.GetAvailableClips( SoundManager.SearchCriteria.ByTag, "music" );
        foreach ( ISoundClip sound in musicSounds )
        {
            sound.VolumeModifier = musicVolume.Value;
        }

        FloatSetting cinematicVolume = SettingsManager.Instance.GetSetting<FloatSetting>( "Options.CinematicVolume" );
        var cinematic = SoundManager.Instance.GetAvailableClips( SoundManager.SearchCriteria.ByTag, "cinematic" );
        foreach ( ISoundClip sound in cinematic )
        {
            sound.VolumeModifier = cinematicVolume.Value;
        }
    }
    
    // convenience function
    private T LoadData<T>( string subFolder, string xmlFile ) where T : class, Serializables.IContainer
    {
        // An empty subfolder loads straight from the resources root.
        if ( !string.IsNullOrEmpty( subFolder ) )
        {
            return GameDataLoader.LoadDataFromResources<T>( subFolder, xmlFile );
        }
        else
        {
            return GameDataLoader.LoadDataFromResources<T>( xmlFile );
        }
    }
}
