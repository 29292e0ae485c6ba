// Stand-in for the GooglePlayGames.BasicApi namespace (Google Play Games plugin): imported by the game, no member used.
namespace GooglePlayGames.BasicApi
{
    internal static class BasicApiNamespace
    {
    }
}
