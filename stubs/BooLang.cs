// Stand-in for the Boo.Lang runtime library that UnityScript-compiled scripts call into (not served
// by NuGet): the callable interface and the two runtime services the scripts use.
using System;
using System.Globalization;

namespace Boo.Lang
{
    public interface ICallable
    {
        object Call(object[] args);
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>
        /// The value itself when it already is of the type, else the value converted to it.
        /// </summary>
        public static object Coerce(object value, Type toType)
        {
            return toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
        }

        public static string op_Addition(string lhs, object rhs)
        {
            return lhs + Convert.ToString(rhs, CultureInfo.InvariantCulture);
        }
    }
}
