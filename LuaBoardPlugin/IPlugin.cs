using LuaInterface;

namespace LuaBoardPlugin
{
    /// <summary>
    /// The program that loads the plug-ins; LuaBoard hands its own to each one.
    /// </summary>
    public interface IPluginHost
    {
    }

    /// <summary>
    /// A LuaBoard plug-in: the class PlugIn in a DLL beside LuaBoard.exe, in the namespace named
    /// after the DLL. It registers its functions in every Lua state LuaBoard makes.
    /// </summary>
    public interface IPlugin
    {
        string Name { get; set; }

        IPluginHost Host { get; set; }

        void RegisterLuaFunction(Lua lua);
    }
}
