using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Firebase.Auth;
using Firebase.Database;
using Firebase.Extensions;
using UnityEngine;

/// <summary>
/// Reads and writes the rooms (Rooms/&lt;roomID&gt;) and users (users/&lt;uid&gt;) of the Firebase
/// Realtime Database. Records are dictionaries; callbacks run in the task continuations.
/// </summary>
public class DatabaseManager : MonoBehaviour
{
    public enum USER_TYPE
    {
        FREEUSER,
        PLUS
    }

    /// <summary>
    /// The status of a public room, as the room panels store it: "0" public, "1" private.
    /// </summary>
    private const string PublicStatus = "0";

    public static DatabaseManager Instance;

    private static DatabaseReference Root { get { return FirebaseDatabase.DefaultInstance.RootReference; } }
    private static DatabaseReference Rooms { get { return Root.Child("Rooms"); } }
    private static DatabaseReference Users { get { return Root.Child("users"); } }
    private static string UserID { get { return FirebaseAuth.DefaultInstance.CurrentUser?.UserId ?? string.Empty; } }

    private void Awake()
    {
        // One manager lives across scene loads; a later copy removes itself.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Gives the room's record, or null when there is no such room.
    /// </summary>
    public void GetRoomByID(string id, Action<Dictionary<string, object>> callback)
    {
        GetRecord(Rooms, id, callback);
    }

    public void GetUserByID(string id, Action<Dictionary<string, object>> callback)
    {
        GetRecord(Users, id, callback);
    }

    /// <summary>
    /// Users whose full name contains the search text, in any case; an empty search gives all.
    /// </summary>
    public void GetUsers(string search, Action<List<Dictionary<string, object>>> callback)
    {
        GetRecords(Users, user => Contains(user.GetValueOrDefault("fullName"), search), callback);
    }

    /// <summary>
    /// Public rooms whose name or one of whose tags contains the search text, in any case.
    /// </summary>
    public void GetPublicRoomsAsync(string search, Action<List<Dictionary<string, object>>> callback)
    {
        GetRecords(Rooms.OrderByChild("status").EqualTo(PublicStatus), room =>
            Contains(room.GetValueOrDefault("roomName"), search)
            || (room.GetValueOrDefault("tags") as List<object> ?? new List<object>()).Any(tag => Contains(tag, search)),
            callback);
    }

    public void GetRoomsByAuthorName(string authorName, Action<List<Dictionary<string, object>>> callback)
    {
        GetRecords(Rooms.OrderByChild("authorName").EqualTo(authorName),
            room => (string)room.GetValueOrDefault("status") == PublicStatus, callback);
    }

    /// <summary>
    /// The signed-in user's rooms, public and private.
    /// </summary>
    public void GetMyRoomsAsync(Action<List<Dictionary<string, object>>> callback)
    {
        GetRecords(Rooms.OrderByChild("authorID").EqualTo(UserID), room => true, callback);
    }

    /// <summary>
    /// The room IDs listed under featured/rooms, kept as a list of IDs or as IDs mapped to true.
    /// </summary>
    public void GetFeaturedRooms(Action<List<string>> callback)
    {
        GetIDs(Root.Child("featured/rooms"), callback);
    }

    public void GetFeaturedUsers(Action<List<string>> callback)
    {
        GetIDs(Root.Child("featured/users"), callback);
    }

    /// <summary>
    /// Stores a new room under a new key. It adds its ID, author, creation time (ms) and, from the
    /// author's record, the country and the shop that the author set up.
    /// </summary>
    public Task CreateRoom(Dictionary<string, object> room)
    {
        DatabaseReference roomRef = Rooms.Push();
        room["roomID"] = roomRef.Key;
        room["authorID"] = UserID;
        room["creationDate"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        return Users.Child(UserID).GetValueAsync().ContinueWithOnMainThread(task =>
        {
            var author = task.Result.Value as Dictionary<string, object> ?? new Dictionary<string, object>();
            room["authorName"] = author.GetValueOrDefault("fullName") ?? string.Empty;
            foreach (string key in new[] { "country", "accessToken", "shopDomain" })
            {
                if (!StringUtilities.IsNullOrEmpty(author.GetValueOrDefault(key) as string))
                    room[key] = author[key];
            }
            return roomRef.SetValueAsync(room);
        }).Unwrap();
    }

    /// <summary>
    /// Writes the room's keys over its stored record; keys that the room lacks are kept.
    /// </summary>
    public Task EditRoom(Dictionary<string, object> room)
    {
        return Rooms.Child((string)room["roomID"]).UpdateChildrenAsync(room);
    }

    /// <summary>
    /// The signed-in user's type, from users/&lt;uid&gt;/userType; FREEUSER when none is stored.
    /// </summary>
    public void GetCurrentUserType(Action<USER_TYPE> callback)
    {
        Users.Child(UserID).Child("userType").GetValueAsync().ContinueWithOnMainThread(task =>
        {
            USER_TYPE userType;
            callback(Enum.TryParse(task.Result.Value as string, out userType) ? userType : USER_TYPE.FREEUSER);
        });
    }

    /// <summary>
    /// Records the user's type in their record, so a record without one gets it.
    /// </summary>
    public void UpdateUserSubscription(USER_TYPE userType)
    {
        Users.Child(UserID).Child("userType").SetValueAsync(userType.ToString());
    }

    /// <summary>
    /// A user may sell in their rooms once their record names a shop and its access token.
    /// </summary>
    public void CanHaveBuyable(Action<bool> callback)
    {
        GetRecord(Users, UserID, user => callback(user != null
            && !StringUtilities.IsNullOrEmpty(user.GetValueOrDefault("shopDomain") as string)
            && !StringUtilities.IsNullOrEmpty(user.GetValueOrDefault("accessToken") as string)));
    }

    /// <summary>
    /// Voice chat is on unless settings/chatEnabled is false.
    /// </summary>
    public void ChatEnabled(Action<bool> callback)
    {
        Root.Child("settings/chatEnabled").GetValueAsync().ContinueWithOnMainThread(task =>
        {
            callback(!false.Equals(task.Result.Value));
        });
    }

    private static void GetRecord(DatabaseReference parent, string id, Action<Dictionary<string, object>> callback)
    {
        // An empty ID would name the parent itself.
        if (StringUtilities.IsNullOrEmpty(id))
        {
            callback(null);
            return;
        }
        parent.Child(id).GetValueAsync().ContinueWithOnMainThread(task =>
        {
            callback(task.Result.Value as Dictionary<string, object>);
        });
    }

    private static void GetRecords(Query query, Func<Dictionary<string, object>, bool> keep, Action<List<Dictionary<string, object>>> callback)
    {
        query.GetValueAsync().ContinueWithOnMainThread(task =>
        {
            callback(task.Result.Children.Select(child => child.Value as Dictionary<string, object>)
                .Where(record => record != null && keep(record)).ToList());
        });
    }

    private static void GetIDs(DatabaseReference list, Action<List<string>> callback)
    {
        list.GetValueAsync().ContinueWithOnMainThread(task =>
        {
            callback(task.Result.Children.Select(child => child.Value as string ?? child.Key).ToList());
        });
    }

    private static bool Contains(object text, string search)
    {
        return text is string && (StringUtilities.IsNullOrEmpty(search)
            || ((string)text).IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0);
    }
}
