// A small replacement of tolua's LuaState over KeraLua: the class tables that the wraps register,
// the C# objects handed to Lua, references to Lua functions and tables, and the calls from C#
// into Lua (protected: a Lua error becomes a LuaException).
using System;
using System.Collections.Generic;
using KeraLua;

namespace LuaInterface
{
    /// <summary>
    /// Construction sets this state as current, keeps in the registry a table mapping Lua values to
    /// their references, and runs the Runtime chunk once, keeping the dispatcher it returns. Class
    /// registration, global reads and global writes all go through that dispatcher by op name. A
    /// wrap calls BeginClass, then RegFunction and RegVar, then EndClass, since these share the cls
    /// and baseType fields. EndClass links the class to the nearest registered ancestor of
    /// baseType, so a base registered later is passed over. Each C# object gets one userdata,
    /// reused through objectRefs. Call and Run restore the stack height on success and on error.
    /// The thunks list keeps each delegate that Lua may still call referenced.
    /// </summary>
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message) { }
    }

    public class LuaState
    {
        // The running state, which LuaFramework and the conversions in ToLua use.
        public static LuaState current;

        // Builds the class tables and raises the error that a thunk hands back as `false, message`.
        const string Runtime = @"
local function check(ok, ...)
    if ok then return ... end
    error((...), 2)
end
local function wrap(f) return function(...) return check(f(...)) end end
-- a function of cls or its bases, or with kind '.get' or '.set' an accessor
local function member(cls, k, kind)
    while cls do
        local v = rawget(kind and rawget(cls, kind) or cls, k)
        if v ~= nil then return v end
        cls = rawget(cls, '.base')
    end
end
local function index(cls, obj, k)
    local v = member(cls, k)
    if v ~= nil then return v end
    local get = member(cls, k, '.get')
    if get then return get(obj) end
end
local function newindex(cls, obj, k, v)
    local set = member(cls, k, '.set')
    if set then return set(obj, v) end
    if member(cls, k, '.get') then error('property ' .. k .. ' is read-only', 2) end
    if obj ~= cls then error('field or property ' .. k .. ' does not exist', 2) end
    rawset(cls, k, v)
end
local static = {
    __index = function(cls, k) return index(cls, cls, k) end,
    __newindex = function(cls, k, v) return newindex(cls, cls, k, v) end,
}
local ops = {}
function ops.class(ns, name)
    local t = _G
    for k in (ns or ''):gmatch('[^.]+') do
        t[k] = rawget(t, k) or {}
        t = t[k]
    end
    local cls = { ['.get'] = {}, ['.set'] = {} }
    cls.__index = function(obj, k) return index(cls, obj, k) end
    cls.__newindex = function(obj, k, v) return newindex(cls, obj, k, v) end
    t[name] = setmetatable(cls, static)
    return cls
end
function ops.func(cls, name, f) rawset(cls, name, wrap(f)) end
function ops.var(cls, name, get, set)
    cls['.get'][name] = wrap(get)
    if set then cls['.set'][name] = wrap(set) end
end
function ops.base(cls, base) rawset(cls, '.base', base) end
function ops.get(path)
    local v = _G
    for k in path:gmatch('[^.]+') do
        if v == nil then return nil end
        v = v[k]
    end
    return v
end
function ops.set(name, v) _G[name] = v end
return function(op, ...) return ops[op](...) end";

        internal readonly Lua lua = new Lua(true);
        internal readonly Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();
        readonly Dictionary<object, int> objectRefs = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<int, LuaBaseRef> refs = new Dictionary<int, LuaBaseRef>();
        readonly Dictionary<Type, LuaTable> classes = new Dictionary<Type, LuaTable>();
        readonly List<KeraLua.LuaFunction> thunks = new List<KeraLua.LuaFunction>();
        readonly int refsTable;
        readonly LuaFunction runtime;
        LuaTable cls;
        Type baseType;

        public LuaState()
        {
            lua.Encoding = System.Text.Encoding.UTF8;
            current = this;
            lua.NewTable();
            refsTable = lua.Ref(LuaRegistry.Index);
            runtime = (LuaFunction)DoString(Runtime, "tolua")[0];
        }

        public void BeginClass(Type t, Type baseType, string name = null)
        {
            cls = (LuaTable)runtime.Call("class", t.Namespace, name ?? t.Name)[0];
            classes[t] = cls;
            this.baseType = baseType;
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            runtime.Call("func", cls, name, func);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            runtime.Call("var", cls, name, get, set);
        }

        public void EndClass()
        {
            runtime.Call("base", cls, ClassOf(baseType));
        }

        // The class table of the nearest registered type.
        LuaTable ClassOf(Type t)
        {
            LuaTable table = null;
            for (; t != null && !classes.TryGetValue(t, out table); t = t.BaseType) { }
            return table;
        }

        public object[] DoString(string chunk, string chunkName = "chunk")
        {
            return Run(lua.LoadString(chunk, chunkName));
        }

        public object[] DoFile(string fileName)
        {
            return Run(lua.LoadFile(fileName));
        }

        public LuaFunction GetFunction(string name)
        {
            return runtime.Call("get", name)[0] as LuaFunction;
        }

        public object this[string name]
        {
            get { return runtime.Call("get", name)[0]; }
            set { runtime.Call("set", name, value); }
        }

        // Runs what lies above top: the function, then its nargs arguments.
        internal object[] Call(int top, int nargs)
        {
            if (lua.PCall(nargs, -1, 0) != LuaStatus.OK)
            {
                string message = lua.ToString(-1, false);
                lua.SetTop(top);
                throw new LuaException(message);
            }
            object[] results = new object[lua.GetTop() - top];
            for (int i = 0; i < results.Length; i++) results[i] = ToLua.ToVar(lua.Handle, top + 1 + i);
            lua.SetTop(top);
            return results;
        }

        object[] Run(LuaStatus loaded)
        {
            int top = lua.GetTop() - 1;
            if (loaded != LuaStatus.OK)
            {
                string message = lua.ToString(-1, false);
                lua.SetTop(top);
                throw new LuaException(message);
            }
            return Call(top, 0);
        }

        // The one LuaFunction or LuaTable for the Lua value at stackPos.
        internal LuaBaseRef ToRef(int stackPos)
        {
            stackPos = lua.AbsIndex(stackPos);
            lua.RawGetInteger(LuaRegistry.Index, refsTable);
            lua.PushCopy(stackPos);
            if (lua.RawGet(-2) == LuaType.Number)
            {
                LuaBaseRef known = refs[(int)lua.ToInteger(-1)];
                lua.Pop(2);
                return known;
            }
            lua.Pop(1);
            lua.PushCopy(stackPos);
            int reference = lua.Ref(LuaRegistry.Index);
            lua.PushCopy(stackPos);
            lua.PushInteger(reference);
            lua.RawSet(-3);
            lua.Pop(1);
            LuaBaseRef r = lua.Type(stackPos) == LuaType.Function ? new LuaFunction() : new LuaTable();
            r.state = this;
            r.reference = reference;
            refs[reference] = r;
            return r;
        }

        internal void PushUserData(object o)
        {
            int reference;
            if (objectRefs.TryGetValue(o, out reference))
            {
                lua.RawGetInteger(LuaRegistry.Index, reference);
                return;
            }
            objects[lua.NewUserData(1)] = o;
            LuaTable table = ClassOf(o.GetType());
            if (table != null)
            {
                ToLua.Push(lua.Handle, table);
                lua.SetMetaTable(-2);
            }
            lua.PushCopy(-1);
            objectRefs[o] = lua.Ref(LuaRegistry.Index);
        }

        // A thunk never raises: it returns true and the results, or false and the error message.
        internal void PushFunction(LuaCSFunction func)
        {
            KeraLua.LuaFunction thunk = L =>
            {
                Lua state = LuaDLL.State(L);
                int n;
                try { n = func(L); }
                catch (Exception e) { n = LuaDLL.toluaL_exception(L, e); }
                state.PushBoolean(n != LuaDLL.ErrorMark);
                if (n == LuaDLL.ErrorMark) n = 1;
                state.Insert(-n - 1);
                return n + 1;
            };
            thunks.Add(thunk);
            lua.PushCFunction(thunk);
        }
    }

    public class LuaBaseRef
    {
        internal LuaState state;
        internal int reference;
    }

    public class LuaFunction : LuaBaseRef
    {
        public object[] Call(params object[] args)
        {
            Lua lua = state.lua;
            int top = lua.GetTop();
            ToLua.Push(lua.Handle, this);
            foreach (object arg in args) ToLua.Push(lua.Handle, arg);
            return state.Call(top, args.Length);
        }
    }

    public class LuaTable : LuaBaseRef
    {
    }
}
