// Stand-in for the part of the Boo runtime that the script converted from UnityScript calls.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static object Coerce(object value, Type toType) =>
            Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
    }
}
