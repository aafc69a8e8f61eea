// Layout of scene "Online": placeholder, written by the online helper (replaces this file).
public static class OnlineScene
{
    public static void Build() { }
}
