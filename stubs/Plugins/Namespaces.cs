// Stand-in for the `managers` and `Stores` namespaces (imported by the game's scripts from plugins that are absent; no member is used).
namespace managers
{
    internal static class ManagersNamespace
    {
    }
}

namespace Stores
{
    internal static class StoresNamespace
    {
    }
}
