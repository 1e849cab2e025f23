// Sample values for the serializer tests: every [ProtoMember] gets a non-default value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using ProtoBuf;

namespace ShareLib.Tests;

public static class Samples
{
    // Gives every [ProtoMember] a non-default value; lists get two items, nested records are filled.
    public static object Fill(Type type, int seed)
    {
        // Activator.CreateInstance needs a parameterless constructor; a message type without one
        // throws here.
        object value = Activator.CreateInstance(type);
        // Non-public members are included so private [ProtoMember] fields are filled too; static
        // members are skipped.
        foreach (var member in type.GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
        {
            var pm = member.GetCustomAttribute<ProtoMemberAttribute>();
            if (pm == null) continue;
            // A per-member seed: seed 1 with tag 2 gives 33. Different tags give different values
            // within one message, and nested records reuse this as their seed.
            int s = seed * 31 + pm.Tag;
            if (member is PropertyInfo p) p.SetValue(value, Make(p.PropertyType, s));
            else if (member is FieldInfo f) f.SetValue(value, Make(f.FieldType, s));
        }
        return value;
    }

    static object Make(Type t, int s)
    {
        if (t == typeof(int)) return s;
        // Above int range, so the 64-bit varint path is used.
        if (t == typeof(long)) return 5_000_000_000L + s;
        if (t == typeof(ulong)) return 6_000_000_000UL + (ulong)s;
        if (t == typeof(short)) return (short)s;
        if (t == typeof(bool)) return true;
        if (t == typeof(string)) return "v" + s;
        if (t == typeof(TimeSpan)) return TimeSpan.FromSeconds(90 + s);
        if (t == typeof(DateTime)) return new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc).AddMinutes(s);
        // Enum.GetValues sorts by underlying value, so this is the one with the highest value.
        if (t.IsEnum) { var values = Enum.GetValues(t); return values.GetValue(values.Length - 1); }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            var list = (IList)Activator.CreateInstance(t);
            // Items get seeds s+1 and s+2, so the two differ for most element types.
            list.Add(Make(t.GetGenericArguments()[0], s + 1));
            list.Add(Make(t.GetGenericArguments()[0], s + 2));
            return list;
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
        {
            var dict = (IDictionary)Activator.CreateInstance(t);
            // Keys get seeds s+1 and s+3, so int and string keys differ and the second Add does
            // not meet a duplicate.
            dict.Add(Make(t.GetGenericArguments()[0], s + 1), Make(t.GetGenericArguments()[1], s + 2));
            dict.Add(Make(t.GetGenericArguments()[0], s + 3), Make(t.GetGenericArguments()[1], s + 4));
            return dict;
        }
        // Any other class is filled recursively with s as its seed.
        if (t.IsClass) return Fill(t, s);
        // A member type not listed above, such as byte or double, fails the test with its name.
        throw new NotSupportedException(t.FullName);
    }
}
