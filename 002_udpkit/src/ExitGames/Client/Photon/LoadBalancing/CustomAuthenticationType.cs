namespace ExitGames.Client.Photon.LoadBalancing
{
    /// <summary>Enumerates commonly used authentication services. These are not meant to be required.</summary>
    public enum CustomAuthenticationType : byte
    {
        /// <summary>
        /// Use a custom authentification service. Currently the only implemented option.
        /// </summary>
        Custom = 0, 
        
        /// <summary>Authenticates users by their Steam Account. Set auth values accordingly!</summary>
        Steam = 1, 
        
        /// <summary>Authenticates users by their Facebook Account. Set auth values accordingly!</summary>
        Facebook = 2, 
        
        /// <summary>Authenticates users by their Oculus Account or their Oculus User Proof token. Set auth values accordingly!</summary>
        Oculus = 3,

        /// <summary>Authenticates users by their Playstation Account. Set auth values accordingly!</summary>
        PlayStation = 4,

        /// <summary>Authenticates users by their Xbox Account. Set auth values accordingly!</summary>
        Xbox = 5,

        /// <summary>Disables custom authentification. Same as not providing any AuthenticationValues for connect (more precisely for: OpAuthenticate).</summary>
        None = byte.MaxValue,
    }
}
