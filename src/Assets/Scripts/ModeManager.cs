/// <summary>
/// View-mode flag; MoveCam toggles it, and Placer ignores input while it is set.
/// </summary>
public static class ModeManager
{
    private static bool viewMode;

    public static bool Viewing
    {
        get { return viewMode; }
        set { viewMode = value; }
    }
}
