using System;
using LuaC;
using SevenZip;

namespace Archiver
{
    public static class C7Z
    {
        public static LuaBoard.LuaBoard MainForm;

        /// <summary>
        /// Unpacks a 7z archive into folder; an error is logged in the main form and false returned.
        /// </summary>
        public static bool ExtractingFile(string archive, string folder)
        {
            try
            {
                SevenZipExtractor extractor = new SevenZipExtractor(archive);
                extractor.ExtractArchive(folder);
                return true;
            }
            catch (Exception ex)
            {
                MainForm.lua_LuaMsgEvent(MainForm, new LuaClassMsgEventArgs(ex.Message, LuaClassEventType.log_error));
                return false;
            }
        }
    }
}
