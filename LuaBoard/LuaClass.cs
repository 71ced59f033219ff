using System;
using LuaInterface;

namespace LuaC
{
    public enum LuaClassEventType
    {
        log,
        log_error,
        log_Warning,
        log_debug,
        Status
    }

    public class LuaClassMsgEventArgs : EventArgs
    {
        public string Message;
        public LuaClassEventType EventType;

        public LuaClassMsgEventArgs(string message, LuaClassEventType type)
        {
            Message = message;
            EventType = type;
        }
    }

    public enum LuaClassProgressBarCmd
    {
        init_show,
        value,
        hide
    }

    public class LuaClassProgressBarEventArgs : EventArgs
    {
        public LuaClassProgressBarCmd cmd;
        public int Value;
        public int Min;
        public int Max;

        public LuaClassProgressBarEventArgs(LuaClassProgressBarCmd cmd, int value, int min, int max)
        {
            this.cmd = cmd;
            Value = value;
            Min = min;
            Max = max;
        }
    }

    /// <summary>
    /// A named Lua state. Its scripts can log in each event type, set the status text and drive
    /// the progress bar; the main form shows what they send, and its plug-ins register their
    /// functions in the state.
    /// </summary>
    public class LuaClass
    {
        public string Name;
        protected Lua lua = new Lua();

        public event EventHandler<LuaClassMsgEventArgs> LuaMsgEvent;
        public event EventHandler<LuaClassProgressBarEventArgs> LuaProgressBarEvent;

        public LuaClass(string name)
        {
            Name = name;
            lua.LoadCLRPackage();
            // Each name must match a public method of this class exactly, because Register looks
            // the method up by that name.
            foreach (string f in new string[] { "log", "log_error", "log_Warning", "log_debug", "Status",
                                                "ProgressBar_Show", "ProgressBar_Value", "ProgressBar_Hide" })
            {
                Register(f);
            }

            // Without a main form nothing subscribes, so messages and progress commands from the
            // scripts are dropped.
            LuaBoard.LuaBoard form = LuaBoard.LuaListView.MainForm;
            if (form != null)
            {
                LuaMsgEvent += form.lua_LuaMsgEvent;
                LuaProgressBarEvent += form.lua_LuaProgressBarEvent;
                form.RegisterLua(lua);
            }
        }

        /// <summary>Makes the public method of that name callable from the scripts.</summary>
        protected void Register(string name)
        {
            // GetType() is the runtime type, so a subclass can register its own public methods the
            // same way. The name must not be overloaded, or GetMethod throws.
            lua.RegisterFunction(name, this, GetType().GetMethod(name));
        }

        protected void Send(string message, LuaClassEventType type)
        {
            // With no subscriber the message is dropped.
            if (LuaMsgEvent != null)
                LuaMsgEvent(this, new LuaClassMsgEventArgs(message, type));
        }

        private void SendProgressBar(LuaClassProgressBarCmd cmd, int value, int min, int max)
        {
            if (LuaProgressBarEvent != null)
                LuaProgressBarEvent(this, new LuaClassProgressBarEventArgs(cmd, value, min, max));
        }

        public void log(string message)
        {
            Send(message, LuaClassEventType.log);
        }

        public void log_error(string message)
        {
            Send(message, LuaClassEventType.log_error);
        }

        public void log_Warning(string message)
        {
            Send(message, LuaClassEventType.log_Warning);
        }

        public void log_debug(string message)
        {
            Send(message, LuaClassEventType.log_debug);
        }

        public void Status(string message)
        {
            Send(message, LuaClassEventType.Status);
        }

        public void ProgressBar_Show(int min, int max)
        {
            // The bar starts at min.
            SendProgressBar(LuaClassProgressBarCmd.init_show, min, min, max);
        }

        public void ProgressBar_Value(int value)
        {
            SendProgressBar(LuaClassProgressBarCmd.value, value, 0, 0);
        }

        public void ProgressBar_Hide()
        {
            SendProgressBar(LuaClassProgressBarCmd.hide, 0, 0, 0);
        }

        /// <summary>
        /// Runs a script; an error in it is logged, and false returned.
        /// </summary>
        public bool DoString(string chunk, string chunkName)
        {
            // Any exception from the script is reduced to its message in the error log, so the
            // stack trace is lost.
            try
            {
                lua.DoString(chunk, chunkName);
                return true;
            }
            catch (Exception ex)
            {
                log_error(ex.Message);
                return false;
            }
        }

        public virtual void Close()
        {
            lua.Close();
        }
    }
}
