/*
 * Tests how PlugIn writes the game path and mode into FOMM's user.config, both directly and from a
 * Lua script. The constructor points Mono's local application data at a fresh temporary folder,
 * and Dispose restores it. WriteConfig lays out FOMM/exe folder/version/user.config with a chosen
 * folder time so that one config is the newest. Setting reads one value back by XPath.
 */
using System;
using System.IO;
using System.Xml;
using FommSupportLibrary;
using LuaInterface;
using Xunit;

public class PlugInTests : IDisposable
{
    private string appData = Path.Combine(Path.GetTempPath(), "FommTests_" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Kept so Dispose can put it back; a null there removes the variable again.
    /// </summary>
    private string oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

    private const string Config =
        "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <userSettings>\n    <Fomm.Properties.Settings>\n" +
        "      <setting name=\"rememberGameMode\" serializeAs=\"String\">\n        <value>False</value>\n      </setting>\n" +
        "    </Fomm.Properties.Settings>\n  </userSettings>\n</configuration>\n";

    public PlugInTests()
    {
        // Mono's LocalApplicationData is XDG_DATA_HOME.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", appData);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldDataHome);
        // The folder may not exist: the second test checks that the plug-in creates nothing.
        if (Directory.Exists(appData))
            Directory.Delete(appData, true);
    }

    private string WriteConfig(string exeFolder, string version, DateTime time)
    {
        string dir = Path.Combine(appData, "FOMM", exeFolder, version);
        Directory.CreateDirectory(dir);
        string path = Path.Combine(dir, "user.config");
        File.WriteAllText(path, Config);
        // Set after the file is written, because creating the file updates the folder's time. Both
        // the version folder and the exe folder get it, and the later time marks the newest
        // config.
        Directory.SetLastWriteTime(dir, time);
        Directory.SetLastWriteTime(Path.GetDirectoryName(dir), time);
        return path;
    }

    private static string Setting(string path, string name)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(path);
        XmlNode node = doc.SelectSingleNode(string.Format("configuration/userSettings/Fomm.Properties.Settings/setting[@name='{0}']/value", name));
        // Returns null when the setting is missing, as rememberedGameMode is in the written
        // config.
        return node == null ? null : node.InnerText;
    }

    [Fact]
    public void SetFOMMGamePathWritesTheThreeSettingsIntoTheNewestConfig()
    {
        // Two days old against one day old: only the newer file may change.
        string older = WriteConfig("fomm.exe_Url_old", "0.13.0.0", DateTime.Now.AddDays(-2));
        string newer = WriteConfig("fomm.exe_Url_new", "0.13.21.0", DateTime.Now.AddDays(-1));
        PlugIn plugin = new PlugIn();

        plugin.SetFOMMGamePath("/games/fnv", "FalloutNV");

        Assert.Equal("True", Setting(newer, "rememberGameMode"));
        Assert.Equal("FalloutNV", Setting(newer, "rememberedGameMode"));
        Assert.Equal("/games/fnv", Setting(newer, "falloutNewVegasWorkingDirectory"));
        Assert.Equal(Config, File.ReadAllText(older));

        // A second identical call must leave the file byte for byte the same, and a new mode
        // writes its own directory setting.
        string once = File.ReadAllText(newer);
        plugin.SetFOMMGamePath("/games/fnv", "FalloutNV");
        Assert.Equal(once, File.ReadAllText(newer));

        plugin.SetFOMMGamePath("/games/fo3", "Fallout3");
        Assert.Equal("Fallout3", Setting(newer, "rememberedGameMode"));
        Assert.Equal("/games/fo3", Setting(newer, "fallout3WorkingDirectory"));
    }

    [Fact]
    public void SetFOMMGamePathLeavesTheConfigForAnotherModeAndDoesNothingWithoutFomm()
    {
        PlugIn plugin = new PlugIn();
        plugin.SetFOMMGamePath("/games/x", "FalloutNV");
        // Without any config, the call creates nothing.
        Assert.False(Directory.Exists(appData));

        string path = WriteConfig("fomm.exe_Url_a", "1.0.0.0", DateTime.Now);
        // Oblivion leaves the config as written.
        plugin.SetFOMMGamePath("/games/x", "Oblivion");
        Assert.Equal(Config, File.ReadAllText(path));
    }

    [Fact]
    public void GetXmlItemAndSetFOMMGamePathAreCallableFromALuaScript()
    {
        string path = WriteConfig("fomm.exe_Url_a", "1.0.0.0", DateTime.Now);
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(Config);
        PlugIn plugin = new PlugIn();
        using (Lua lua = new Lua())
        {
            // Registration exposes GetXmlItem and SetFOMMGamePath as Lua globals. The XmlNode is
            // handed to the script as an object whose InnerText Lua reads.
            plugin.RegisterLuaFunction(lua);
            lua["settings"] = doc.SelectSingleNode("configuration/userSettings/Fomm.Properties.Settings");

            object[] result = lua.DoString("return GetXmlItem(settings, 'rememberGameMode').InnerText");

            Assert.Equal("False", result[0]);

            lua.DoString("SetFOMMGamePath('/games/fo3', 'Fallout3')");
            Assert.Equal("/games/fo3", Setting(path, "fallout3WorkingDirectory"));
        }
    }
}
