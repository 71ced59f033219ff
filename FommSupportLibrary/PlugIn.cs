/*
 * A plugin for a Lua-scripted host that lets scripts read a setting's value node from a settings
 * XML element and rewrite a user.config file. SetFOMMGamePath finds the most recently written
 * user.config through GetFOMMLastSetting and loads it. It then makes sure three setting entries
 * hold the requested values: the remember flag, the remembered mode and the mode's working
 * directory. Missing entries are created with NewXmlItem, and the file is saved. GetXmlItem and
 * NewXmlItem both work on the same settings element path, and the Lua functions exist only after
 * the host calls RegisterLuaFunction.
 */
using System;
using System.Xml;
using System.IO;

using LuaInterface;
using LuaBoardPlugin;


namespace FommSupportLibrary
{

    /// <summary>
    /// The host fills Host and calls RegisterLuaFunction; Name starts as the value set in the
    /// constructor and the host may overwrite it through its setter.
    /// </summary>
    public class PlugIn : LuaBoardPlugin.IPlugin
    {
        private string m_strName;
        private IPluginHost m_Host;
        private Lua lua = null;

        public PlugIn()
        {
            this.m_strName = "FommSupportLibrary";
        }

        #region IPlugin メンバ

        public string Name
        {
            get { return this.m_strName; }
            set { this.m_strName = value; }
        }

        public IPluginHost Host
        {
            get { return m_Host; }
            set { this.m_Host = value; }
        }

        public void RegisterLuaFunction(Lua lua)
        {
            this.lua = lua;
            // NewXmlItem stays callable from C# only.
            lua.RegisterFunction("GetXmlItem", this, this.GetType().GetMethod("GetXmlItem"));
            // Methods are found by reflection from their C# names, and each is registered under
            // that same name, so renaming GetXmlItem or SetFOMMGamePath changes what Lua scripts
            // must call.
            lua.RegisterFunction("SetFOMMGamePath", this, this.GetType().GetMethod("SetFOMMGamePath"));
        }

        #endregion


        #region

        // SetFOMMGamePath: パスと、起動したいゲームのモードを指定
        // Mode は Fallout3、FalloutNV。それ以外だと何もしない。
        public void SetFOMMGamePath(string NewPath, string GameMode)
        {
            // An empty result stands for every case where no user.config was found, and the method
            // then returns without writing anything or raising an error.
            String strUserConfigPath = this.GetFOMMLastSetting();
            if (strUserConfigPath == "") {
                return;
            }

            System.Xml.XmlDocument configXmlDoc = new System.Xml.XmlDocument();
            try
            {
                configXmlDoc.Load(strUserConfigPath);

                String strWorkingDirectoryName = "WorkingDirectory";
                // Each of the two accepted mode strings maps to its own working-directory setting
                // name; any other string returns before anything is written.
                if (GameMode == "Fallout3")
                {
                    strWorkingDirectoryName = "fallout3WorkingDirectory";
                }
                else if (GameMode == "FalloutNV")
                {
                    strWorkingDirectoryName = "falloutNewVegasWorkingDirectory";
                }
                else
                {
                    return;
                }

                // This second document, read from the same path, is the one edited and saved.
                System.Xml.XmlDocument xmlInfoDoc = new System.Xml.XmlDocument();
                xmlInfoDoc.Load(strUserConfigPath);
                // The last path step is a single element whose name contains dots, found under the
                // configuration and userSettings elements.
                XmlNode rootNode = xmlInfoDoc.SelectSingleNode("configuration/userSettings/Fomm.Properties.Settings");

                // If the settings section is missing, SelectSingleNode returns null and this line
                // throws; the catch below passes that on with the file unchanged.
                if (rootNode.LocalName == null) {
                    return;
                }

                // GetXmlItem returns the setting's first child, the value element, so assigning
                // InnerText replaces the stored value text directly.
                System.Xml.XmlNode rememberNode = GetXmlItem(rootNode, "rememberGameMode");
                if (rememberNode == null)
                {
                    // NewXmlItem finds the settings element again by the same path in xmlInfoDoc,
                    // so the new entry lands in the document that is saved.
                    NewXmlItem(ref xmlInfoDoc, "rememberGameMode", "True");
                }
                else
                {
                    if (rememberNode.InnerText != "True")
                    {
                        rememberNode.InnerText = "True";
                    }
                }

                System.Xml.XmlNode rememberedNode = GetXmlItem(rootNode, "rememberedGameMode");
                if (rememberedNode == null)
                {
                    NewXmlItem(ref xmlInfoDoc, "rememberedGameMode", GameMode);
                }
                else
                {
                    if (rememberedNode.InnerText != GameMode)
                    {
                        rememberedNode.InnerText = GameMode;
                    }
                }

                // All three changes are held in memory and written together at the Save below; an
                // exception before it leaves the file as it was.
                System.Xml.XmlNode WorkingDirectoryNode = GetXmlItem(rootNode, strWorkingDirectoryName);
                if (WorkingDirectoryNode == null)
                {
                    NewXmlItem(ref xmlInfoDoc, strWorkingDirectoryName, NewPath);
                }
                else
                {
                    if (WorkingDirectoryNode.InnerText != NewPath)
                    {
                        WorkingDirectoryNode.InnerText = NewPath;
                    }
                }

                // The whole document is written back over the file it was read from.
                xmlInfoDoc.Save(strUserConfigPath);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion

        // 作業用 ////////////////////////////////////////////////////////////////////////////////////

        #region
        private String GetFOMMLastSetting()
        {
            // Every failure path yields an empty string, including exceptions, which the empty
            // catch below absorbs.
            String strPath = "";
            try
            {
                String strAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                String strBasePath = System.IO.Path.Combine(strAppData, "FOMM");
                System.IO.DirectoryInfo di;
                System.IO.DirectoryInfo[] dis;

                if (Directory.Exists(strBasePath) == false) {
                    return strPath;
                }

                di = new System.IO.DirectoryInfo(strBasePath);
                dis = di.GetDirectories("fomm.exe_*");
                if (dis.Length < 1) {
                    return strPath;
                }

                // The newest folder wins. Because the comparison is strict, a tie keeps the
                // earlier folder; for write times 1, 3, 3 the second folder is chosen.
                di = dis[0];
                foreach (System.IO.DirectoryInfo dit in dis) {
                    if (di != dit && DateTime.Compare(di.LastWriteTime, dit.LastWriteTime) < 0) {
                        di = dit;
                    }
                }

                // ようするに上書き
                dis = di.GetDirectories("*.*");
                if (dis.Length < 1) {
                    return strPath;
                }

                // The same newest-wins selection is repeated among the subfolders of the chosen
                // folder.
                di = dis[0];
                foreach (System.IO.DirectoryInfo dit in dis)
                {
                    if (di != dit && DateTime.Compare(di.LastWriteTime, dit.LastWriteTime) < 0)
                    {
                        di = dit;
                    }
                }

                strPath = System.IO.Path.Combine(di.FullName, "user.config");
                // Only the newest subfolder is checked, so if it has no user.config, older
                // subfolders are not tried.
                if (System.IO.File.Exists(strPath) == false) {
                    return "";
                }
            }
            catch {
            }
            return strPath;
        }

        // LUAで直接このお値打ちがなかったので、作成。
        public XmlNode GetXmlItem(XmlNode appSettingsNode, String Name)
        {
            // If several settings share a name, the first one in document order is returned; null
            // means no child had that name.
            foreach (XmlNode xElm in appSettingsNode)
            {
                if (xElm.Attributes["name"].Value == Name)
                {
                    // In the layout NewXmlItem builds, the first child is the value element.
                    return xElm.ChildNodes[0];
                }
            }
            return null;
        }


        // LUAで直接このお値打ちがなかったので、作成。
        public void NewXmlItem(ref XmlDocument configXmlDoc, String Name, String Value)
        {
            // <value>True</value>
            System.Xml.XmlNode valueText = configXmlDoc.CreateNode(XmlNodeType.Text, "", "");
            valueText.Value = Value;
            // The result is a setting element named Name, with serializeAs set to String, that
            // wraps a value element holding the text Value.
            System.Xml.XmlNode valueElement = configXmlDoc.CreateNode(XmlNodeType.Element, "value", "");
            valueElement.AppendChild(valueText);
            // <setting name="rememberGameMode" serializeAs="String">
            System.Xml.XmlNode settingElement = configXmlDoc.CreateNode(XmlNodeType.Element, "setting", "");
            settingElement.AppendChild(valueElement);
            System.Xml.XmlAttribute xmlAttr = configXmlDoc.CreateAttribute("name");
            xmlAttr.Value = Name;
            settingElement.Attributes.Append(xmlAttr);
            xmlAttr = configXmlDoc.CreateAttribute("serializeAs");
            xmlAttr.Value = "String";
            settingElement.Attributes.Append(xmlAttr);
            // The settings element is looked up again by the same path, and appending places the
            // new setting after all existing ones.
            System.Xml.XmlNode xmlSubNode = configXmlDoc.SelectSingleNode("configuration/userSettings/Fomm.Properties.Settings");
            xmlSubNode.AppendChild(settingElement);
        }
    }
    #endregion

}
