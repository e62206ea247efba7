/*
 * Reads typed values from an IValueContainer by path. Each ref overload looks up the raw value and
 * returns false, leaving dst untouched, when the container or the value is null. Otherwise it
 * converts the value, stores it and returns true. Each default-taking overload seeds a local with
 * the default and calls the matching ref overload, so a missing value yields the default.
 * LoadTyped reaches LoadGeneric through reflection for callers that hold only a runtime Type, and
 * the int and uint loaders share the clamping in To32.
 */
namespace D3API.Common.ValueContainer
{
    using Solrovan;
    using System;
    using System.Reflection;

    public static class VCLoader
    {
        /// <summary>
        /// Open generic LoadGeneric, looked up on the first LoadTyped call and reused;
        /// MakeGenericMethod closes it over the requested type on every call.
        /// </summary>
        private static MethodInfo loadMethod;

        /// <summary>
        /// Lets reflection-driven callers load a value for a Type known only at run time.
        /// Exceptions raised inside LoadGeneric arrive wrapped in TargetInvocationException, as
        /// with any MethodInfo.Invoke.
        /// </summary>
        public static object LoadTyped(Type t, IValueContainer cont, string path, object def)
        {
            if (loadMethod == null)
            {
                loadMethod = typeof(VCLoader).GetMethod("LoadGeneric", BindingFlags.Static | BindingFlags.Public);
            }
            return loadMethod.MakeGenericMethod(new Type[] { t }).Invoke(null, new object[] { cont, path, def });
        }

        /// <summary>
        /// Returns def when nothing is stored, so def must be null or castable to T, or the cast
        /// throws. TimeSpan and DateTime go to their own overloads so that stored long ticks are
        /// understood.
        /// </summary>
        public static object LoadGeneric<T>(IValueContainer cont, string path, object def)
        {
            if (cont == null)
            {
                return (T)def;
            }
            object objVal = cont.GetValue(path);
            if (objVal == null)
            {
                return (T)def;
            }
            Type type = typeof(T);
            string typeName = type.Name;
            if (typeName != null)
            {
                if (!(typeName == "TimeSpan"))
                {
                    if (typeName == "DateTime")
                    {
                        return Load(cont, path, (DateTime)def);
                    }
                    if (typeName == "int")
                    {
                        return Load(cont, path, (int)def);
                    }
                    if (typeName == "uint")
                    {
                        return Load(cont, path, (uint)def);
                    }
                }
                else
                {
                    return Load(cont, path, (TimeSpan)def);
                }
            }
            // Fallback through Convert.ChangeType, which needs an IConvertible value; for example
            // a stored string "12" with T double becomes 12.0, and an unconvertible value throws.
            return (T)Convert.ChangeType(objVal, type);
        }

        public static bool Load(IValueContainer cont, string path, ref bool dst)
        {
            if (cont == null)
            {
                return false;
            }
            object objVal = cont.GetValue(path);
            if (objVal == null)
            {
                return false;
            }
            // Convert.ToBoolean accepts booleans, numbers (nonzero is true) and the strings "True"
            // or "False" in any case; other values throw before dst is written.
            dst = Convert.ToBoolean(objVal);
            return true;
        }

        public static bool Load(IValueContainer cont, string path, ref TimeSpan dst)
        {
            if (cont == null)
            {
                return false;
            }
            object objVal = cont.GetValue(path);
            if (objVal == null)
            {
                return false;
            }
            // A long is read as ticks, e.g. 600000000 becomes one minute; any other value must
            // already be a boxed TimeSpan, or the unboxing cast throws.
            if (objVal.GetType() == typeof(long))
            {
                dst = new TimeSpan(Convert.ToInt64(objVal));
                return true;
            }
            dst = (TimeSpan)objVal;
            return true;
        }

        public static bool Load(IValueContainer cont, string path, ref DateTime dst)
        {
            if (cont == null)
            {
                return false;
            }
            object objVal = cont.GetValue(path);
            if (objVal == null)
            {
                return false;
            }
            // A long is read as DateTime ticks; anything else goes through Convert.ToDateTime,
            // which parses strings with the current culture.
            if (objVal.GetType() == typeof(long))
            {
                dst = new DateTime((long)objVal);
                return true;
            }
            dst = Convert.ToDateTime(objVal);
            return true;
        }

        /// <summary>
        /// Maps a stored value onto 32 bits for both the int and the uint loader, which reinterpret
        /// the result. Longs are clamped: below int.MinValue gives 0x80000000 (int.MinValue as
        /// bits), and above uint.MaxValue gives uint.MaxValue. Example: long -5 returns 0xFFFFFFFB,
        /// which the int loader reads back as -5.
        /// </summary>
        private static uint To32(object res, bool unsigned)
        {
            if (res.GetType() == typeof(long))
            {
                long longValue = (long)res;
                if (longValue < 0L)
                {
                    if (longValue < int.MinValue)
                    {
                        return 0x80000000;
                    }
                    return (uint)((int)longValue);
                }
                if (longValue > uint.MaxValue)
                {
                    return uint.MaxValue;
                }
                return Convert.ToUInt32(longValue);
            }
            if (res.GetType() == typeof(uint))
            {
                return (uint)res;
            }
            if (res.GetType() == typeof(int))
            {
                return (uint)((int)res);
            }
            // Other types go through Convert. The unsigned flag only picks which range is
            // accepted, so "3000000000" succeeds for uint but overflows for int. Any conversion
            // failure yields 0 instead of throwing.
            try
            {
                return (uint)(unsigned ? (int)Convert.ToUInt32(res) : Convert.ToInt32(res));
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static bool Load(IValueContainer cont, string path, ref int dst)
        {
            if (cont == null)
            {
                return false;
            }
            object objVal = cont.GetValue(path);
            if (objVal == null)
            {
                return false;
            }
            // Returns true for every non-null value, because To32 turns failed conversions into 0.
            dst = (int)To32(objVal, false);
            return true;
        }

        public static bool Load(IValueContainer cont, string path, ref uint dst)
        {
            if (cont == null)
            {
                return false;
            }
            object objVal = cont.GetValue(path);
            if (objVal == null)
            {
                return false;
            }
            dst = To32(objVal, true);
            return true;
        }

        public static bool Load(IValueContainer cont, string path, ref long dst)
        {
            if (cont == null)
            {
                return false;
            }
            object objVal = cont.GetValue(path);
            if (objVal == null)
            {
                return false;
            }
            // Unlike the 32-bit loaders, there is no clamping or catch here; a value that
            // Convert.ToInt64 rejects throws to the caller.
            dst = Convert.ToInt64(objVal);
            return true;
        }

        public static bool Load(IValueContainer cont, string path, ref double dst)
        {
            if (cont == null)
            {
                return false;
            }
            object objVal = cont.GetValue(path);
            if (objVal == null)
            {
                return false;
            }
            dst = Convert.ToDouble(objVal);
            return true;
        }

        public static bool Load(IValueContainer cont, string path, ref string dst)
        {
            if (cont == null)
            {
                return false;
            }
            object objVal = cont.GetValue(path);
            if (objVal == null)
            {
                return false;
            }
            // Any non-null value is accepted and rendered with ToString, so numbers come back as
            // their text.
            dst = objVal.ToString();
            return true;
        }

        /// <summary>
        /// The enum check runs first, so a non-enum T throws even when the container is null.
        /// Parsing is case-insensitive on the value's text, and a name that matches no member
        /// returns false and keeps dst.
        /// </summary>
        public static bool LoadEnum<T>(IValueContainer cont, string path, ref T dst) where T : struct
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }
            if (cont == null)
            {
                return false;
            }
            object objVal = cont.GetValue(path);
            if (objVal == null)
            {
                return false;
            }
            try
            {
                dst = (T)Enum.Parse(typeof(T), objVal.ToString(), true);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The ref overload overwrites the local only on success, so a null container or a missing
        /// path returns def; conversion exceptions from the ref overload still propagate.
        /// </summary>
        public static bool Load(IValueContainer cont, string path, bool def)
        {
            bool value = def;
            Load(cont, path, ref value);
            return value;
        }

        public static TimeSpan Load(IValueContainer cont, string path, TimeSpan def)
        {
            TimeSpan value = def;
            Load(cont, path, ref value);
            return value;
        }

        public static DateTime Load(IValueContainer cont, string path, DateTime def)
        {
            DateTime value = def;
            Load(cont, path, ref value);
            return value;
        }

        public static string Load(IValueContainer cont, string path, string def)
        {
            string value = def;
            Load(cont, path, ref value);
            return value;
        }

        public static int Load(IValueContainer cont, string path, int def)
        {
            int value = def;
            Load(cont, path, ref value);
            return value;
        }

        public static uint Load(IValueContainer cont, string path, uint def)
        {
            uint value = def;
            Load(cont, path, ref value);
            return value;
        }

        public static long Load(IValueContainer cont, string path, long def)
        {
            long value = def;
            Load(cont, path, ref value);
            return value;
        }

        public static double Load(IValueContainer cont, string path, double def)
        {
            double value = def;
            Load(cont, path, ref value);
            return value;
        }

        /// <summary>
        /// Also returns def when the text names no member, because the ref form catches the parse
        /// failure.
        /// </summary>
        public static T LoadEnum<T>(IValueContainer cont, string path, T def) where T : struct
        {
            T dst = def;
            LoadEnum<T>(cont, path, ref dst);
            return dst;
        }
    }
}
