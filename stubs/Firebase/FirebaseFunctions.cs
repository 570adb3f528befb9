// Stands in for Firebase Cloud Functions (Firebase.Functions): the project's callable functions
// that the game calls (deleteRoom, editUser, sendReport, upgradeUser), run in this process on the
// Firebase.Database stand-in's tree and the Firebase.Auth stand-in's user. Replies are strings;
// a failure that the user is shown is a reply containing "ERROR".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Firebase.Auth;
using Firebase.Database;

namespace Firebase.Functions;

public class FirebaseFunctions
{
    public static FirebaseFunctions DefaultInstance { get; } = new FirebaseFunctions();
    public HttpsCallableReference GetHttpsCallable(string name) => new HttpsCallableReference(name);
}

public class HttpsCallableResult
{
    internal HttpsCallableResult(object data) => Data = data;
    public object Data { get; }
}

public class HttpsCallableReference
{
    readonly string name;
    internal HttpsCallableReference(string name) => this.name = name;

    /// <summary>Runs the function; an unknown name or a failure faults the task.</summary>
    public Task<HttpsCallableResult> CallAsync(object data = null)
    {
        try { return Task.FromResult(new HttpsCallableResult(Run(data as IDictionary<string, object> ?? new Dictionary<string, object>()))); }
        catch (Exception e) { return Task.FromException<HttpsCallableResult>(e); }
    }

    static DatabaseReference Db(string path) => FirebaseDatabase.DefaultInstance.GetReference(path);
    static string Str(IDictionary<string, object> d, string key) => d.TryGetValue(key, out var v) ? v as string : null;

    string Run(IDictionary<string, object> d)
    {
        var user = FirebaseAuth.DefaultInstance.CurrentUser;
        switch (name)
        {
            // Rooms live under Rooms/<roomID>; only the room's author may delete it. A featured room leaves featured/rooms too.
            case "deleteRoom":
            {
                var id = Str(d, "roomID");
                if (user == null) return "ERROR: Not signed in";
                var room = string.IsNullOrEmpty(id) ? null : Db("Rooms").Child(id).GetValueAsync().Result.Value as Dictionary<string, object>;
                if (room == null) return "ERROR: Room not found";
                if (Str(room, "authorID") != user.UserId) return "ERROR: Only the room's author may delete it";
                Db("Rooms").Child(id).RemoveValueAsync().GetAwaiter().GetResult();
                foreach (var entry in Db("featured/rooms").GetValueAsync().Result.Children.Where(e => e.Key == id || e.Value as string == id).ToList())
                    entry.Reference.RemoveValueAsync().GetAwaiter().GetResult();
                return "Room deleted";
            }
            // The payload is the user's record with "email" and, to change it, "password".
            case "editUser":
            {
                if (user == null) return "ERROR: Not signed in";
                var record = new Dictionary<string, object>(d);
                var password = Str(record, "password");
                record.Remove("password");
                record.Remove("confirmPassword");
                var email = Str(record, "email") ?? user.Email;
                if (string.IsNullOrEmpty(email) || !email.Contains('@')) return "ERROR: The email address is badly formatted";
                if (!string.IsNullOrEmpty(password) && password.Length < 6) return "ERROR: The password must be at least 6 characters long";
                if (Db("users").GetValueAsync().Result.Children.Any(u => u.Key != user.UserId
                    && string.Equals(u.Child("email").Value as string, email, StringComparison.OrdinalIgnoreCase)))
                    return "ERROR: The email address is already in use by another account";
                Db("users").Child(user.UserId).UpdateChildrenAsync(record).GetAwaiter().GetResult();
                user.Email = email;
                if (!string.IsNullOrEmpty(password)) user.Password = password;
                return "User updated";
            }
            // Kept under reports/<push key> for the people who review them.
            case "sendReport":
            {
                var id = Str(d, "roomID");
                if (string.IsNullOrEmpty(id)) return "ERROR: No room given";
                Db("reports").Push().SetValueAsync(new Dictionary<string, object>
                {
                    ["from"] = Str(d, "from"), ["reason"] = Str(d, "reason"), ["roomID"] = id,
                    ["userID"] = user?.UserId, ["date"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
                }).GetAwaiter().GetResult();
                return "Report sent";
            }
            // The licence check: no activation code is accepted here.
            case "upgradeUser":
                return "ERROR: Invalid activation code";
            default:
                throw new InvalidOperationException("NOT_FOUND: no function named " + name);
        }
    }
}
