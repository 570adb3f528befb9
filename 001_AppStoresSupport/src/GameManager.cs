/*
 * Holds app-wide session state in static fields and drives scene loading for single-player and
 * Bolt multiplayer sessions. SetupGame or SetupGameByID copies a room's GameInstance into those
 * statics. StartGame then shows the transition screen, clears memory, and does one of three
 * things: loads the scene locally, joins a matching Bolt session, or starts a Bolt server that
 * loads the scene. Awake runs one-time setup only for the first GameManager, hooks scene loads so
 * helper managers and the language come back, and can poll connectivity. Many static properties
 * read through Instance, so a GameManager must exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ArabicSupport;
using Bolt;
using Firebase.Auth;
using I2.Loc;
using Rewired.ComponentControls;
using UdpKit;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

/// <summary>
/// Data for one room to enter. SetupGame copies each field into GameManager's statics, and
/// SetupGameByID builds one from a database room record.
/// </summary>
public class GameInstance
{
	public string ShopifyAccessToken;
	public string ShopifyStoreURL;
	public string SceneName;
	public string RoomID;
	public bool IsAuthorMode;
	public SessionType SessionType;
	public bool IsLoadingNewScene;
}

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static so the mode survives scene loads. Awake sets it only when exactly one mode is enabled
    /// in the project settings, and SetupGame overwrites it.
    /// </summary>
    private static SessionType sessionType;
    public static SessionType SessionType
    {
        get { return sessionType; }
        set { sessionType = value; }
    }
    
        
    
    
    //set by the game manager once the player chooses it, and it's instantiated by the GameScene
    private static string currentSelectedCharacter = "Male01-Player";
    public static string CurrentSelectedCharacter
    {
        get { return currentSelectedCharacter; }
        set { currentSelectedCharacter = value; }
    }

    //Set in interactions section
    /// <summary>
    /// like model chair, to say different kind of interaction by scene
    /// </summary>
    private static string currentSessionName = string.Empty;

    public static string CurrentSessionName
    {
        get { return currentSessionName; }
        set { currentSessionName = value; }
    }

    //Set in chat section
    private static string currentCharacterName = "NAME";
    /// <summary>
    /// Every Awake, including a duplicate manager's, replaces this default with a random name: a
    /// roll of 42 gives "Player_00042".
    /// </summary>
    public static string CurrentCharacterName
    {
        get { return currentCharacterName; }
        set { currentCharacterName = value; }
    }
    
    private static string selectedScene = string.Empty;

    public static string SelectedScene
    {
        get { return selectedScene; }
        set { selectedScene = value; }
    }

    /// <summary>
    /// Combined with selectedScene to build Bolt host names of the form scene#room#nnnnn, which
    /// MultiplayerAutoJoin splits to find a matching session.
    /// </summary>
    private static string roomID = string.Empty;

    public static string RoomID
    {
        get { return roomID; }
        set { roomID = value; }
    }
    private static bool _isLoadingNewScene;
    public static bool IsLoadingNewScene { get { return _isLoadingNewScene; } set { _isLoadingNewScene = value; } }
    
    /// <summary>
    /// Null until the first Awake fills both arrays from the project's text assets, one entry per
    /// line.
    /// </summary>
    private static string[] arabicCountries;
    private static string[] englishCountries;

    public static string[] ArabicCountries
    {
        get { return arabicCountries; }
    }

    public static string[] EnglishCountries
    {
        get { return englishCountries; }
    }
    
    [SerializeField]
    private bool debugAuthorMode;
    private static bool isAuthorMode;

    /// <summary>
    /// True when either the inspector debug flag on the live instance or the static flag is set.
    /// The setter only changes the static flag, so code cannot turn off the debug override.
    /// </summary>
    public static bool IsAuthorMode
    {
        get { return Instance.debugAuthorMode || isAuthorMode; }
        set { isAuthorMode = value; }
    }
    public GameObject GameEventManagerPrefab, RewiredInputMangerPrefab;
    [SerializeField]
    private ProjectSettings projectSettings;
    public static bool IsInMenuScene = false;
    /// <summary>
    /// Reads the serialized asset on whichever GameManager Instance finds, so it needs a
    /// GameManager in the loaded scenes.
    /// </summary>
    public static ProjectSettings ProjectSettings
    {
        get
        {
            return Instance.projectSettings;
        }
    }

    public static BuildingSettings BuildingSettings
    {
        get
        {
            return ProjectSettings.BuildingSettings;
        }
    }
    [SerializeField]
    private GameObject transitionSceneCanvasPrefab;
    public static bool LanguageSelected;

    /// <summary>
    /// Cached by Instance. managerSpawned is static, so it survives scene loads and limits Awake's
    /// setup to the first manager.
    /// </summary>
    private static GameManager instance;
    private static bool managerSpawned;
    /// <summary>
    /// Not serialized, so it stays 3 unless code changes it.
    /// </summary>
    private int mainMenuSceneIndex = 3;

    //used to know whether authentication you signin with has a buyable female and male characters
    private DatabaseManager.USER_TYPE userType;
    private bool canUseShopify;
    /// <summary>
    /// Chat is on in multiplayer, or in single player when the project settings enable chat
    /// testing.
    /// </summary>
    public bool ChatIsAllowed()
    {
        return sessionType == SessionType.MultiPlayer ||projectSettings.TestChatInSinglePlayer;
    }
    public static GameManager Instance
    {
        get
        {
            // Lazy lookup; Instance stays null if no GameManager is active in the loaded scenes.
            if (instance == null)
            {
                instance = FindObjectOfType<GameManager>();
            }
            return instance;
        }
    }

    public static int MainMenuSceneIndex
    {
        get { return Instance.mainMenuSceneIndex; }
    }

    /// <summary>
    /// Starts true, so the first successful poll raises nothing and the first failed one raises
    /// InternetConnectionLost.
    /// </summary>
    private bool internetConnectionEstablished = true;

    public static bool InternetConnectionEstablished
    {
        get { return Instance.internetConnectionEstablished; }
    }
    


    /// <summary>
    /// connectionCheckTime is the pause in real seconds between connectivity polls in
    /// checkInternetConnection.
    /// </summary>
    private float connectionCheckTimer = 0f, connectionCheckTime = 3;
    /// <summary>
    /// Returns true unconditionally.
    /// </summary>
    public static bool IsMobilePlatform
    {
        get
        {
            return true;
        }
    }

    public static DatabaseManager.USER_TYPE UserType
    {
        get
        {
            return Instance.userType;
        }
        set
        {
            instance.userType = value;
        }
    }

    public static bool CanUseShopify
    {
        get
        {
            return Instance.canUseShopify;
        }
    }

    /// <summary>
    /// this gets all the user's access info, (buyable status)
    /// should be applied on every newly loaded scene, because it won't be reset with the game manager instance
    /// </summary>
    public void UpdateUserAccessData()
    {
        // Runs only with a signed-in Firebase user; otherwise userType and canUseShopify keep
        // their previous values. Both callbacks fire when the database answers, so reads made
        // right after this call may still see the old values.
        if (FirebaseAuth.DefaultInstance.CurrentUser != null)
        {
            // The subscription update depends on the user type, so it runs inside the first
            // callback.
            DatabaseManager.Instance.GetCurrentUserType((userType) =>
            {
                this.userType = userType;
        
                DatabaseManager.Instance.UpdateUserSubscription(userType);
            });
            
            DatabaseManager.Instance.CanHaveBuyable((canUseShopify) =>
            {
                this.canUseShopify = canUseShopify;
            });
        }
    }
    

    /// <summary>
    /// Prepares the session without loading anything; StartGame does the loading. Access data is
    /// requested first and the store is initialised with the room's token and URL. The statics are
    /// set before JoiningSessionStarted is raised, so listeners see the new room.
    /// </summary>
    public void SetupGame(GameInstance game)
    {
        
        
        
        UpdateUserAccessData();
        
        
        ShopifyInit.Instance.Init(game.ShopifyAccessToken, game.ShopifyStoreURL);
        SelectedScene      = game.SceneName;
        IsAuthorMode       = game.IsAuthorMode;
        RoomID             = game.RoomID;
        IsLoadingNewScene  = game.IsLoadingNewScene;
        SessionType        = game.SessionType;
       


        EventManager.Trigger(Events.JoiningSessionStarted);
    }

    private void Awake()
    {
        // Seeds from the current millisecond, 0 to 999, so at most 1000 different name sequences
        // are possible.
        Random.InitState(System.DateTime.Now.Millisecond);
        currentCharacterName = "Player_" + Random.Range(0, 10000).ToString("00000");
        // Duplicate managers stop here after renaming the player, so the subscriptions, spawns and
        // polling below happen once per app run.
        if (managerSpawned)
        {
            return;
        }
        managerSpawned = true;
        if (projectSettings.playerPreafb!=null)
        {
            currentSelectedCharacter = projectSettings.playerPreafb.name;
        }
        // If both modes or neither are enabled, sessionType keeps its current value. A
        // multiplayer-only project starts the Bolt client right away so a session list exists for
        // auto join.
        if (projectSettings.enableSignlePlayer && !projectSettings.enableMultiPlayer)
        {
            sessionType = SessionType.SinglePlayer;
        }
        else if(projectSettings.enableMultiPlayer && !projectSettings.enableSignlePlayer)
        {
            sessionType = SessionType.MultiPlayer;
            BoltLauncher.StartClient(-1);
        }
        // Default scene until SetupGame supplies a room's scene.
        selectedScene = projectSettings.projectScenes.GameScene;

        //make app settings persist when going to other scenes
        GameSettings.LoadSettings();
        
        Instantiate(transitionSceneCanvasPrefab);
        // sceneLoaded is a static event, and this subscription is made once thanks to the
        // managerSpawned guard.
        SceneManager.sceneLoaded += OnSceneLoaded;
        SpawnManagers();
        // Applied after LoadSettings so the saved language is used.
        LocalizationManager.CurrentLanguage = GameSettings.Language.ToString();
        if (projectSettings.internetConnectionRequired) {
            // Events fire only on a change: a connected-to-failed poll raises
            // InternetConnectionLost once, and further failed polls raise nothing until a success
            // raises InternetConnectionEstablished.
            StartCoroutine(checkInternetConnection((isConnected) =>
            {
                // handle connection status here
                if (!isConnected && internetConnectionEstablished) {
                    internetConnectionEstablished = false;
                    EventManager.Trigger(Events.InternetConnectionLost);
                }
                if (isConnected && !internetConnectionEstablished) {
                    internetConnectionEstablished = true;
                    EventManager.Trigger(Events.InternetConnectionEstablished);
                }
            }));
        }

        var scenes = BoltScenes.AllScenes;

        // Splitting on all three line-ending styles gives one entry per line whatever the file
        // uses. A trailing newline adds an empty last entry: "A\r\nB\n" gives "A", "B", "".
        englishCountries = Regex.Split(projectSettings.englishCountries.text, "\r\n|\r|\n");
        arabicCountries = Regex.Split(projectSettings.arabicCountries.text, "\r\n|\r|\n");

        //fix all arabic countries
        for (int i = 0; i < arabicCountries.Length; i++)
        {
            // Each Arabic line is passed through ArabicFixer before it is stored.
            arabicCountries[i] = ArabicFixer.Fix(arabicCountries[i]);
        }

    }

    private void Start()
    {
        // Audio loads in Start, after every Awake has run.
        AudioManager.Load();
    }

    public GameObject GetCurrentPlayer()
    {
        // Returns the first object tagged Player, or null when none exists.
        return GameObject.FindGameObjectWithTag("Player");
    }

    public void RestartDisconnectedSession()
    {
        StartCoroutine(RestartSession());
    }

    /// <summary>
    /// Always hosts a new session with a fresh name rather than trying auto join. Scene "Hall",
    /// room "R1" and roll 42 give "Hall#R1#00042".
    /// </summary>
    private IEnumerator RestartSession() 
    {
        
        ShowTransitionScreen();
        yield return StartCoroutine(ClearMemory());
        Random.InitState(System.DateTime.Now.Millisecond);
        currentSessionName = selectedScene + "#" + roomID + "#" + Random.Range(0, 10000).ToString("00000");
        StartCoroutine(StartMultiPlayerSessionAsServer());
    }

    /// <summary>
    /// Clears image content, waits one second, then unloads unused assets and forces a collection
    /// before access data is requested again.
    /// </summary>
    private IEnumerator ClearMemory()
    {
        
        if(ImageContentLoader.Instance!=null)
        {
            ImageContentLoader.Instance.ClearAllContent();
        }

        yield return new WaitForSeconds(1);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        
        //necessary to guarantee the shopify access token isn't deleted when the firebase shopify component was destroyed after reclaiming memory
        UpdateUserAccessData();
       

    }


    public void StartGame(SessionType sessionType)
    {
        EventManager.Trigger(Events.StartingNewGame);
        StartCoroutine(IEStartGame(sessionType));
    }

    /// <summary>
    /// Uses the current static SessionType. Both overloads raise StartingNewGame before the
    /// coroutine starts.
    /// </summary>
    public void StartGame()
    {
        EventManager.Trigger(Events.StartingNewGame);
	    StartCoroutine(IEStartGame(SessionType));
    }
    /// <summary>
    /// The transition screen shows at 30 percent before memory is cleared. Multiplayer with auto
    /// join enabled may still end up hosting, since MultiplayerAutoJoin falls back to
    /// StartMultiPlayerSessionAsServer.
    /// </summary>
    private IEnumerator IEStartGame(SessionType sessionType)
    {
        ShowTransitionScreen();
        yield return StartCoroutine(ClearMemory());
        switch (sessionType)
        {
            case SessionType.SinglePlayer:
                yield return StartCoroutine(StartSinglePlayerSession());
                break;

            case SessionType.MultiPlayer:
                //start auto join
                //if it's not possible, then current client is the server
                if (ProjectSettings.enableMultiplayerAutoJoin)
                {
                    yield return StartCoroutine(MultiplayerAutoJoin());
                }
                else
                {
                    yield return StartCoroutine(StartMultiPlayerSessionAsServer());
                }
                
                break;
        }
    }

    /// <summary>
    /// Loads selectedScene without Bolt while ProgressBarUpdate simulates progress. After loading
    /// it waits about three seconds of scaled time and for ImageContentLoader to have no pending
    /// images, then shows 100 percent for a second before hiding the transition.
    /// </summary>
    private IEnumerator StartSinglePlayerSession()
    {
        AsyncOperation asyncOp = null;
        asyncOp = SceneManager.LoadSceneAsync(selectedScene);
        asyncOp.allowSceneActivation = true;
        StartCoroutine(ProgressBarUpdate());
        while (!asyncOp.isDone)
        {
            yield return null;
        }
        float t = 0;
        while (t < 3f) {
            t += Time.deltaTime;
            yield return null;
        }
        if(ImageContentLoader.Instance!=null)
        {
            while (ImageContentLoader.Instance.ImagesContentsCount>0)
            {
                yield return null;
            }
        }
        SceneTransition.Instance.SetLoadProgress(100);
        yield return new WaitForSeconds(1);
        SceneTransition.Instance.HideTransitionScene();
    }

    private IEnumerator StartMultiPlayerSessionAsServer()
    {
        // Any running Bolt instance is shut down and the loop waits until it stops, because a
        // server can only start once the previous client or server has stopped.
        ShutDownBoltConnection();
        StartCoroutine(ProgressBarUpdate());
        while (BoltNetwork.isRunning)
        {
            yield return null;
        }
        BoltLauncher.StartServer(-1);
        // The two-second wait gives the server time to start before the session scene is loaded
        // and advertised.
        yield return new WaitForSeconds(2);
        LoadSessionScene(currentSessionName);
        
        float t = 0;
        while (t < 3f) {
            t += Time.deltaTime;
            yield return null;
        }
        if (ImageContentLoader.Instance != null) {
            while (ImageContentLoader.Instance.ImagesContentsCount > 0)
            {
                yield return null;
            }
        }
        SceneTransition.Instance.SetLoadProgress(100);
        yield return new WaitForSeconds(1);
        SceneTransition.Instance.HideTransitionScene();
    }

    /// <summary>
    /// only the client who created the session creates the first level
    /// the rest of the clients join the first created level by that client
    /// </summary>
    /// <param name="sessionName"></param>
    private void LoadSessionScene(string sessionName) {
        var hostName = sessionName;
        var token = new RoomProtocolToken() {
                                                SceneName = selectedScene, 
                                                RoomID = roomID
                                            };
        BoltNetwork.SetServerInfo(hostName, token);

        BoltNetwork.LoadScene(selectedScene);
    }

    /// <summary>
    /// implements multi player auto join, by joinig sessions that contain the current scene name
    /// /// if the client isn't capable of joining, then it just start a new sessions and set itself as the server
    /// </summary>
    /// <returns></returns>
    private IEnumerator MultiplayerAutoJoin()
    {
        //if the bolt network is running
        if (BoltNetwork.isRunning)
        {
            //loop through all the sessions
            foreach (KeyValuePair<System.Guid, UdpSession> session in BoltNetwork.SessionList)
            {
                //take the session name, and then check if it contains the scene name in it or not
                string[] token = session.Value.HostName.Split('#');
                // "Hall#R1#00042" splits into "Hall", "R1", "00042"; the first two must equal
                // selectedScene and roomID.
                if (token != null && token[0] == selectedScene && token[1] == roomID 
                                  && session.Value.ConnectionsCurrent < session.Value.ConnectionsMax)
                {
                    EventManager.Trigger(Events.JoiningSessionStarted);
                    BoltNetwork.Connect(session.Value);
                    yield return new WaitForSeconds(projectSettings.sceneLoadWait);
                    if (BoltNetwork.isConnected)
                    {
                        SceneTransition.Instance.HideTransitionScene();
                    }
                    else
                    {
                        StartGame(sessionType);
                    }
                    
                    yield break;
                }
            }
            Random.InitState(System.DateTime.Now.Millisecond);
            currentSessionName = selectedScene + "#" + roomID + "#" + Random.Range(0, 10000).ToString("00000");
            yield return StartCoroutine(StartMultiPlayerSessionAsServer());
        }
        else
        {
            Debug.LogError("bolt network is down, or you are not a client");
            yield break;
        }
    }

    /// <summary>
    /// Looks up the room asynchronously. A null room reports false and changes nothing. Otherwise
    /// it always builds a single-player, non-author setup: the access token and shop domain are
    /// null when absent, and the scene name comes from the room's theme and size. It reports true
    /// after SetupGame, without starting the game.
    /// </summary>
    public void SetupGameByID(string roomID, Action<bool> setupDone) {
        DatabaseManager.Instance.GetRoomByID(roomID, (room) => {
            if (room != null) {
                var game = new GameInstance {
                    ShopifyAccessToken = room.GetValueOrDefault("accessToken", null) as string,
                    ShopifyStoreURL = room.GetValueOrDefault("shopDomain", null) as string,
                    SceneName = RoomUtils.GetSceneName((string)room["theme"], (string)room["size"]),
                    RoomID = (string)room["roomID"],
                    IsAuthorMode = false,
                    IsLoadingNewScene = true,
                    SessionType = SessionType.SinglePlayer
                };
                SetupGame(game);
                setupDone(true);
            }
            else {
                setupDone(false);
            }
        });
    }

    /// <summary>
    /// simulating progress bar by coroutine, increment if by a random amount over a random second intervals
    /// </summary>
    /// <returns></returns>
    private IEnumerator ProgressBarUpdate()
    {
        while (SceneTransition.Instance.Progress<95)
        {
            yield return new WaitForSeconds(Random.Range(1, 3));
            SceneTransition.Instance.SetLoadProgress(Mathf.Clamp(SceneTransition.Instance.Progress + Random.Range(1, 3) * 2, 0, 100));
        }
    }

    private void ShutDownBoltConnection()
    {
        BoltLauncher.Shutdown();
    }


    private void ShowTransitionScreen()
    {
        // Progress is set before the screen shows, so it opens at 30 percent.
        SceneTransition.Instance.SetLoadProgress(30);
        SceneTransition.Instance.ShowTransitionScene();
    }


    /// <summary>
    /// called on awake of the game manager
    /// put things that need to be shared in all scenes and only spawned once
    /// </summary>
    private void SpawnManagers()
    {
        if (FindObjectOfType<Rewired.InputManager>() == null)
        {
            Instantiate(RewiredInputMangerPrefab);

            //if there is a reqired on screen joysstick, reinput input manager should be assigned to it
            TouchController joystick = FindObjectOfType<TouchController>();
            if (joystick != null)
            {
                joystick.rewiredInputManager = FindObjectOfType<Rewired.InputManager>();
            }
        }

        if (FindObjectOfType<EventSystem>() == null)
        {
            Instantiate(GameEventManagerPrefab);
        }
    }

    /// <summary>
    /// Called when a scene is loaed
    /// </summary>
    /// <param name="scene"></param>
    /// <param name="mode"></param>
    public void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        //if the transition scene loaded, we don't want the spawn managers to be called
        if (scene.name == "TransitionScene")
            return;

	    LocalizationManager.CurrentLanguage = GameSettings.Language.ToString();

        SpawnManagers();
    }

    /// <summary>
    /// Polls forever for the app's lifetime, calling action with false when the request reports an
    /// error and true otherwise. It waits connectionCheckTime real seconds between requests, so
    /// pausing game time does not stop polling.
    /// </summary>
    IEnumerator checkInternetConnection(Action<bool> action)
    {
        while (true)
        {
            WWW www = new WWW("http://google.com");
            yield return www;
            if (www.error != null) {
                action(false);
            }
            else {
                action(true);
            }
            www.Dispose();
            yield return StartCoroutine(InputManager.WaitForRealSeconds(connectionCheckTime));
        }
    }
}
