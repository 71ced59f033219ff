using LuaBoardPlugin;

namespace LuaBoard
{
    /// <summary>
    /// The host LuaBoard hands to each plug-in it loads.
    /// </summary>
    public class MainHost : IPluginHost
    {
    }
}
