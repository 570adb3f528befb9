// Stands in for Firebase Authentication (Firebase.Auth): there is no sign-in service; the start
// signs a user in with SignInAs (the login screen is not in the code), and SignOut signs out.
namespace Firebase.Auth;

public class FirebaseAuth
{
    public static FirebaseAuth DefaultInstance { get; } = new FirebaseAuth();
    public FirebaseUser CurrentUser { get; private set; }

    /// <summary>Signs in the user with this id; with no email the user is anonymous.</summary>
    public FirebaseUser SignInAs(string userId, string email) => CurrentUser = new FirebaseUser(userId, email);
    public void SignOut() => CurrentUser = null;
}

public class FirebaseUser
{
    internal FirebaseUser(string userId, string email)
    {
        UserId = userId;
        Email = email;
        IsAnonymous = string.IsNullOrEmpty(email);
    }
    public string UserId { get; }
    /// <summary>The sign-in email; the editUser function changes it.</summary>
    public string Email { get; internal set; }
    public bool IsAnonymous { get; }
    /// <summary>The password that editUser last set (none before).</summary>
    internal string Password { get; set; }
}
