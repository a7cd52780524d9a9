// Stand-in for the LuaInterface scripting binding, handing on to NLua. It holds only the members
// that the player calls. Numbers reach C# as double (Lua 5.4 gives whole numbers as long), and
// NLua's errors are thrown as LuaInterface.LuaException.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;

namespace LuaInterface
{
    public class LuaException : Exception
    {
        public LuaException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class LuaTable
    {
        internal readonly NLua.LuaTable Table;

        internal LuaTable(NLua.LuaTable table)
        {
            Table = table;
        }
    }

    public class LuaFunction
    {
        readonly NLua.LuaFunction function;

        internal LuaFunction(NLua.LuaFunction function)
        {
            this.function = function;
        }

        public object[] Call(params object[] args)
        {
            return Lua.Guard(() => Lua.Convert(function.Call(args)));
        }
    }

    public class Lua
    {
        readonly NLua.Lua lua = new NLua.Lua();

        public void RegisterFunction(string path, object target, MethodBase function)
        {
            Guard(() => lua.RegisterFunction(path, target, function));
        }

        public object[] DoString(string chunk)
        {
            return Guard(() => Convert(lua.DoString(chunk)));
        }

        public object[] DoFile(string fileName)
        {
            return Guard(() => Convert(lua.DoFile(fileName)));
        }

        public LuaFunction GetFunction(string fullPath)
        {
            NLua.LuaFunction function = lua[fullPath] as NLua.LuaFunction;
            return function == null ? null : new LuaFunction(function);
        }

        public ListDictionary GetTableDict(LuaTable table)
        {
            ListDictionary dict = new ListDictionary();
            foreach (KeyValuePair<object, object> entry in lua.GetTableDict(table.Table))
                dict.Add(Convert(entry.Key), Convert(entry.Value));
            return dict;
        }

        internal static T Guard<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (NLua.Exceptions.LuaException e)
            {
                // A C# exception thrown in a registered function tells its own message.
                throw new LuaException(e.InnerException != null ? e.InnerException.Message : e.Message, e);
            }
        }

        internal static object[] Convert(object[] values)
        {
            if (values == null) return null;
            object[] result = new object[values.Length];
            for (int i = 0; i < values.Length; i++) result[i] = Convert(values[i]);
            return result;
        }

        internal static object Convert(object value)
        {
            if (value is long) return (double)(long)value;
            if (value is NLua.LuaTable) return new LuaTable((NLua.LuaTable)value);
            if (value is NLua.LuaFunction) return new LuaFunction((NLua.LuaFunction)value);
            return value;
        }
    }
}
