// Stand-in for the LuaInterface library, which no package registry serves: its Lua state is
// NLua's (from NuGet), which runs the scripts on Lua's own native library.
namespace LuaInterface
{
    public class Lua : NLua.Lua
    {
    }
}
