/// <summary>
/// Announcer with no overrides, so its listen hooks do nothing.
/// </summary>
public class UiAnnouncer : Announcer
{
}
