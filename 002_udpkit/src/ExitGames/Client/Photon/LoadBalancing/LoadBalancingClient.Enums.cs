namespace ExitGames.Client.Photon.LoadBalancing
{
    /// <summary>
    /// Keys of the parameters used to set up encryption.
    /// </summary>
    public static class EncryptionDataParameters
    {
        /// <summary>
        /// These byte keys go on the wire in the encryption setup parameters. Keep the values
        /// unchanged and distinct, or the two sides will read the wrong entries.
        /// </summary>
        public const byte Mode = 0;
        public const byte Secret1 = 1;
        public const byte Secret2 = 2;
    }

    /// <summary>
    /// Modes of encryption.
    /// </summary>
    public enum EncryptionMode
    {
        /// <summary>Encrypts the payload of messages.</summary>
        PayloadEncryption = 0,

        /// <summary>Encrypts whole datagrams.</summary>
        DatagramEncryption = 10,
    }

    /// <summary>
    /// Optional parameter for OpRaiseEvent.
    /// Defines if the server should simply send the event, put it in the cache or remove events that are like this one.
    /// </summary>
    public enum EventCaching : byte
    {
        /// <summary>
        /// Don't cache the event. Send it to players currently in the room.
        /// </summary>
        DoNotCache = 0,        // (0) = DoNotCache <-- default
        /// <summary>
        /// Likely unused. Cache the event and merge this data with any existing cached events. Cache merging uses the event's code.
        /// </summary>
        [System.Obsolete]
        MergeCache = 1,       // (1) = MergeCache
        /// <summary>
        /// Likely unused. Replace any existing cached event(s) by this event. Removes all previous events that used the same event code.
        /// </summary>
        [System.Obsolete]
        ReplaceCache = 2,     // (2) = ReplaceCache
        /// <summary>
        /// Likely unused. Removes any cached events that use the same event code. Don't cache this new event.
        /// </summary>
        [System.Obsolete]
        RemoveCache = 3,      // (3) = RemoveCache
        /// <summary>
        /// Cache this event for players that join the room later. Events are cached using the room's PropertiesListedInLobby.
        /// </summary>
        AddToRoomCache = 4,    // (4) = AddToRoomCache

        /// <summary>
        /// Cache this event for players that join the room later. Events are cached using the room's PropertiesListedInLobby.
        /// </summary>
        AddToRoomCacheGlobal = 5,    // (5) = AddToRoomCacheGlobal
        
        /// <summary>
        /// Remove the player's events that use the same event code.
        /// </summary>
        RemoveFromRoomCache = 6,    // (6) = RemoveFromRoomCache
        
        /// <summary>
        /// Remove events of players who already left the room (cached events).
        /// </summary>
        RemoveFromRoomCacheForActorsLeft = 7,    // (7) = RemoveFromRoomCacheForActorsLeft
        
        /// <summary>
        /// Use SliceIncreaseIndex to purge events in part. Casts to EventCaching.
        /// </summary>
        SliceIncreaseIndex = 10,   // (0x0A) = SliceIncreaseIndex
       
        /// <summary>
        /// Use SliceSetIndex to purge events in part. Casts to EventCaching.
        /// </summary>
        SliceSetIndex = 11,   // (0x0B) = SliceSetIndex

        /// <summary>
        /// Use SlicePurgeIndex to purge events in part. Casts to EventCaching.
        /// </summary>
        SlicePurgeIndex = 12,   // (0x0C) = SlicePurgeIndex

        /// <summary>
        /// Use SlicePurgeUpToIndex to purge events in part. Casts to EventCaching.
        /// </summary>
        SlicePurgeUpToIndex = 13    // (0x0D) = SlicePurgeUpToIndex
    }

    /// <summary>
    /// Defines how a room is joined.
    /// </summary>
    public enum JoinMode : byte
    {
        /// <summary>Regular join.</summary>
        Default = 0,

        /// <summary>Creates the room if it does not exist yet.</summary>
        CreateIfNotExists = 1,

        /// <summary>Joins the room or rejoins it.</summary>
        JoinOrRejoin = 2,

        /// <summary>Only rejoins the room.</summary>
        RejoinOnly = 3,
    }

    /// <summary>
    /// Kinds of operations that enter a room.
    /// </summary>
    internal enum JoinType
    {
        /// <summary>
        /// Explicit values keep any int cast of a JoinType stable if members are reordered or
        /// added.
        /// </summary>
        CreateRoom = 0,
        JoinRoom = 1,
        JoinRandomRoom = 2,
        JoinOrCreateRoom = 3,
    }

    /// <summary>
    /// Defines from which (caching) source an async random lobby should draw rooms. 
    /// </summary>
    public enum MatchmakingMode : byte
    {
        /// <summary>
        /// Fills up rooms (oldest first) to get players together as fast as possible. Default.
        /// </summary>
        /// <remarks>
        /// Makes most sense with MaxPlayers > 0 and games that can only start with more players.
        /// </remarks>
        FillRoom = 0,

        /// <summary>
        /// Distributes players across available rooms sequentially but takes filtering into account.
        /// </summary>
        /// <remarks>
        /// Details: Using this option, the matchmaking will first look up a fitting room for the new player. With MaxPlayers > 0, 
        /// rooms already at capacity are not joined. Filters are also taken into account. If no open room can be found, the server creates a new one.
        /// </remarks>
        SerialMatching = 1,

        /// <summary>
        /// Joins a (fitting) room randomly which can be useful in matchmaking.
        /// </summary>
        /// <remarks>
        /// Unlike the other options, this does not prefer "more populated" or "older" rooms. This is not a good option for
        /// matchmaking in general, nor is it useful for large player counts overall. Though, in specific cases this helps
        /// to get players into a room more randomly / not ordered by join order.
        /// </remarks>
        RandomMatching = 2,
    }

    /// <summary>
    /// Available lobby types. With the introduction of application env.Settings, this should no longer be used. 
    /// </summary>
    /// <remarks>
    /// Chose a lobby type wisely:
    /// There is no need to join a lobby! You can create rooms and get a room list without being in a lobby.
    /// 
    /// The types of lobbies are:
    /// 
    /// <b>Default Lobby:</b> For buidling special games or clients. Room-lists are sent to the client as simple list.
    /// Variation: Async games list in default lobby: Using OpJoinRandomRoom in the default lobby does NOT 
    /// trigger the server to empty list updates. These updates would be receiveded much less frequently (only on change).
    /// 
    /// <b>SQL Lobby:</b> Subset of rooms can be sent to the client. Room-lists are filterable and make use of SQL queries.
    /// 
    /// <b>Async lobby:</b> Room filtering like in SQL, but doesn't send cyclic lobby updates. Only on change.
    /// 
    /// <b>Async random doesn't require a lobby:</b> The room list is updated based on any change done in a suitable room. If changes happen, the room gets listed and soon after removed.
    /// Besides random room matchmaking, this can be used to show number of players currently randomly matching without needing a lobby.
    /// </remarks>
    public enum LobbyType : byte
    {
        /// <summary>Standard lobby.</summary>
        /// <remarks>Room list updates on this lobby are based on a list of names and don't include properties.</remarks>
        Default = 0,

        /// <summary>Should not be used wit the new/upgraded server.</summary>
        SqlLobby = 2,
        
        /// <summary>Use for matchmaking. Updates room lists while clients are in a lobby.</summary>
        AsyncRandomLobby = 3,
    }

    /// <summary>Options for authentication modes. Affects how CustomAthenticationValues are send. </summary>
    /// <remarks>To enable the most secure method of authentication (<see cref="AuthOnceWss"/>), register your domain with Photon. Usually the AppId in use must be connected to a domain.</remarks>
    public enum AuthModeOption
    {
        /// <summary>(0) Uses AccountService on Name Server (NS), which redirects to 1 Master Server (MS). Set auth values with LoadBalancingClient.AuthValues before connect.</summary>
        Auth = 0,

        /// <summary>(1) Uses a special NameServer (NS), which authenticates before it redirects to 1 Master Server (MS).</summary>
        AuthOnce = 1,

        /// <summary>(2) If set, will use a WSS connection to the AuthOnceWss NameServer and high-level encryption (also encrypts the AuthValues).
        /// Experimental online version of this option: Requires all apps to be HTTPS and the AppId to be registered to the domain.
        /// Likely to replace AuthOnly option.
        /// </summary>
        AuthOnceWss = 2
    }

    /// <summary>
    /// As part of the Photon Cloud, this client can access the Photon Name Server to find the least busy Master Server (a load balancer for your application).
    /// </summary>
    /// <remarks>
    /// Your Master Server will redirect the client to Game Servers for the actual gameplay.
    /// </remarks>
    public enum ServerConnection
    {
        /// <summary>Using Master Server as default. On this server, clients find and create rooms (lobbies and matchmaking).</summary>
        MasterServer = 0,

        /// <summary>On the game server clients send events and properties to and from other players in the room.</summary>
        GameServer = 1,

        /// <summary>(2) Some operations will return the type of server that we should use instead (game)</summary>
        NameServer = 2
    }

    /// <summary>
    /// Available types of property sets. Note: Type "All" is for Get methods only, not Set.
    /// </summary>
    [System.Flags]
    public enum PropertyTypeFlag : byte
    {
        /// <summary>No properties.</summary>
        None = 0,
        /// <summary>Used to get (only) game properties.</summary>
        Game = 1,
        /// <summary>Used to get (only) player (actor) properties.</summary>
        Actor = 2,
        /// <summary>Used to get room and player properties.</summary>
        GameAndActor = Game | Actor,
    }

    /// <summary>
    /// Groups of players an event can be sent to.
    /// </summary>
    public enum ReceiverGroup : byte
    {
        /// <summary>All other players in the room.</summary>
        Others = 0,

        /// <summary>All players in the room, including the sender.</summary>
        All = 1,

        /// <summary>Only the master client.</summary>
        MasterClient = 2,
    }

    /// <summary>
    /// Reasons for disconnects, used as value in LoadBalancingClient.DisconnectedCause, which is not available on older Unity versions.
    /// </summary>
    public enum DisconnectCause
    {
        /// <summary>
        /// No error was tracked.
        /// </summary>
        None,

        /// <summary>
        /// OnStatusChanged: The server refused the connection because its user limit was reached.
        /// </summary>
        DisconnectByServerUserLimit,

        /// <summary>
        /// OnStatusChanged: Connecting to the Photon servers failed.
        /// This rarely happens when your can't connect to the servers (bad server address).
        /// </summary>
        ExceptionOnConnect,

        /// <summary>
        /// OnStatusChanged: The server that the client was on disconnected this client with the specified reason.
        /// Keep in mind that the categorization of DisconnectCause limits the amount of different reasons, so
        /// it's generally useful to inform the user but it's hard to "fix" anything.
        /// </summary>
        DisconnectByServer,

        /// <summary>
        /// OnStatusChanged: This client detected that the server's responses are not received in due time.
        /// Maybe the server is too busy or the UDP packages are lost?
        /// </summary>
        TimeoutDisconnect,

        ///<summary> OnStatusChanged: Exceptions in the external Receive call are route to the fallback implementation and handled as disconnect also. </summary>
        Exception,

        ///<summary> OnOperationResponse of authenticate: Can be received on connect (when app Id is invalid) or when you get a new token most likely (then it's expired). </summary>
        InvalidAuthentication,

        ///<summary> OnOperationResponse of authenticate and when creating rooms: The Max CCU limit is reached. Try later.</summary>
        MaxCcuReached,

        ///<summary> OnOperationResponse of authenticate: The master server could determine the fitting game server but the authentication on the region server failed. </summary>
        InvalidRegion,

        ///<summary> OnOperationResponse of authenticate: The authentication request can't be processed. This may indicate that an operation before the authenticate op failed. The status code is shown by the debug listener.</summary>
        OperationNotAllowedInCurrentState,

        ///<summary> OnOperationResponse of authenticate: The used custom authentication failed and the client wsa disconnected. The debug message may contain further details.</summary>
        CustomAuthenticationFailed,

        ///<summary> OnStatusChanged: The server that the client was on disconnected this client with the specified reason.</summary>
        DisconnectByServerLogic,

        ///<summary> OnOperationResponse of authenticate or WebRpcResponse: The ticket/token for this client expired. Either request a new one or don't use secure connection. </summary>
        AuthenticationTicketExpired,
    }

}
