using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Windows.Win32;
using Windows.Win32.Devices.Properties;
using Windows.Win32.UI.Shell.PropertiesSystem;

#nullable enable

namespace DORVETRO.Catalog
{
    /// <summary>
    /// Represents an identifier for a property in the Windows Property Store.
    /// This is a composite of a GUID (format id) and a integer (property id).
    /// </summary>
    public class PropertyKey
    {
        private static readonly Dictionary<string, PropertyKey> _nameToKey = [];
        private static readonly Dictionary<PropertyKey, string> _keyToName = [];
        /// <summary>
        /// The empty PropertyKey.
        /// </summary>
        public static readonly PropertyKey Empty;

        /// <summary>
        /// Field initializers run before this body, so both dictionaries exist when Empty is built.
        /// Empty is never registered, so its Name is the formatted text ",".
        /// </summary>
        static PropertyKey()
        {
            Empty = new PropertyKey(null, null);
            // Must be set before the loop, because From creates keys through Factory.
            Factory = DefaultFactory;
            Type[] types =
            [
                typeof(DEVPROPKEY),
                typeof(PROPERTYKEY),
            ];

            // Every field of PInvoke whose type is DEVPROPKEY or PROPERTYKEY
            // is registered under its own field name.
            foreach (var item in typeof(PInvoke).GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => types.Contains(f.FieldType)))
            {
                // A failure while reading one field is swallowed so the remaining fields are still
                // registered.
                try
                {
                    string fieldName = item.Name;
                    switch (item.FieldType)
                    {
                        case var _ when item.FieldType == typeof(DEVPROPKEY):
                            {
                                var val = (DEVPROPKEY)item.GetValue(null);
                                var key = From(val, "fmtid", "pid");
                                // Duplicate values overwrite: the key keeps the last field name
                                // seen, while every field name still maps to the key.
                                _keyToName[key] = fieldName;
                                _nameToKey[fieldName] = key;
                            }
                            break;
                        case var _ when item.FieldType == typeof(PROPERTYKEY):
                            {
                                var val = (PROPERTYKEY)item.GetValue(null);
                                var key = From(val, "fmtid", "pid");
                                _keyToName[key] = fieldName;
                                _nameToKey[fieldName] = key;
                            }
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Gets or sets the default factory.
        /// </summary>
        /// <value>
        /// The factory.
        /// </value>
        public static Func<Guid?, uint?, PropertyKey> Factory { get; set; }
        /// <summary>
        /// Defaults the factory.
        /// </summary>
        /// <param name="g">Guid.</param>
        /// <param name="p">ProperyID.</param>
        private static PropertyKey DefaultFactory(Guid? g, uint? p) { return new PropertyKey(g, p); }

        /// <summary>
        /// Gets or sets the format id.
        /// </summary>
        /// <value>The format id.</value>
        public Guid? fmtid { get; private set; }

        /// <summary>
        /// Gets or sets the property id.
        /// </summary>
        /// <value>The property id.</value>
        public uint? PropertyId { get; private set; }

        /// <summary>
        /// Gets the name: the registered name, looked up on each call so that keys created before
        /// their registration have it too.
        /// </summary>
        /// <value>The name.</value>
        public string Name => GetName(this);

        /// <summary>
        /// Add Key.
        /// </summary>
        /// <param name="key">key.</param>
        /// <param name="name">name.</param>
        public static void Add(PropertyKey key, string name)
        {
            // Overwrites existing entries. Re-adding a key under a new name leaves the old name
            // still resolving to that key through GetKey.
            _keyToName[key] = name;
            _nameToKey[name] = key;
        }

        /// <summary>
        /// Get PropertyKey Name (only Known Keys).
        /// </summary>
        public static string GetName(PropertyKey key)
        {
            // Lookup uses Equals and GetHashCode, so any key with the same fmtid and pid matches.
            // Unknown keys fall back to the "{guid},pid" text.
            if (_keyToName.TryGetValue(key, out var name))
            {
                return name;
            }
            return key?.ToString() ?? "<Key Unknown>";
        }

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <param name="name">The name.</param>
        public static PropertyKey GetKey(string name)
        {
            // Unknown names return Empty, never null; the lookup is case-sensitive.
            if (_nameToKey.TryGetValue(name, out var key))
            {
                return key;
            }
            return Empty;
        }

        /// <summary>
        /// Gets the length of the max name.
        /// </summary>
        /// <value>The length of the max name.</value>
        public static int MaxNameLength { get { return _keyToName.Values.Max(x => x.Length); } }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyKey" /> class.
        /// </summary>
        /// <param name="fmtid">The format id.</param>
        /// <param name="pid">The property id.</param>
        protected PropertyKey(Guid? fmtid, uint? pid)
        {
            this.fmtid = fmtid;
            this.PropertyId = pid;
        }

        /// <summary>
        /// Gets the field.
        /// </summary>
        /// <typeparam name="SrcT">Source Type.</typeparam>
        /// <typeparam name="DstT">Destination Type.</typeparam>
        /// <param name="src">Source Object.</param>
        /// <param name="fieldName">Field Name.</param>
        /// <param name="f">Convert Function.</param>
        private static DstT? GetField<SrcT, DstT>(SrcT src, string fieldName, Func<object?, DstT?> f)
        {
            // IgnoreCase lets "fmtid" match a member such as "Fmtid"; Static is included so static
            // members resolve as well.
            var v = typeof(SrcT).InvokeMember(fieldName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase | BindingFlags.GetField, null, src, null);
            return f(v);
        }

        /// <summary>
        /// Gets the property.
        /// </summary>
        /// <typeparam name="SrcT">Source Type.</typeparam>
        /// <typeparam name="DstT">Destination Type.</typeparam>
        /// <param name="src">Source Object.</param>
        /// <param name="fieldName">Field Name.</param>
        /// <param name="f">Convert Function.</param>
        private static DstT? GetProperty<SrcT, DstT>(SrcT src, string fieldName, Func<object?, DstT?> f)
        {
            var v = typeof(SrcT).InvokeMember(fieldName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase | BindingFlags.GetProperty, null, src, null);
            return f(v);
        }

        /// <summary>
        /// Gets the method.
        /// </summary>
        /// <typeparam name="SrcT">Source Type.</typeparam>
        /// <typeparam name="DstT">Destination Type.</typeparam>
        /// <param name="src">Source Object.</param>
        /// <param name="methodName">Method Name.</param>
        /// <param name="f">Convert Function.</param>
        private static DstT? GetMethod<SrcT, DstT>(SrcT src, string methodName, Func<object?, DstT?> f)
        {
            var v = typeof(SrcT).InvokeMember(methodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase | BindingFlags.InvokeMethod, null, src, null);
            return f(v);
        }

        /// <summary>
        /// Converts to guid.
        /// </summary>
        /// <param name="src">Source.</param>
        /// <returns>Return Guid or null.</returns>
        private static Guid? ToGuid(object? src)
        {
            // Accepts a Guid directly or any value whose ToString parses as a Guid; anything else
            // gives null.
            if (src is Guid g)
            {
                return g;
            }
            else if (src == null)
            {
                return null;
            }
            else if (Guid.TryParse(src.ToString(), out g))
            {
                return g;
            }
            return null;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <typeparam name="SrcT">Source Type.</typeparam>
        /// <typeparam name="DstT">Destination Type.</typeparam>
        /// <param name="t">Source Object.</param>
        /// <param name="name">Value Name.</param>
        /// <param name="f">Convert Function.</param>
        /// <returns>Destinantion Value.</returns>
        private static DstT? GetValue<SrcT, DstT>(SrcT t, string name, Func<object?, DstT?> f)
        {
            // Tries field, then property, then method, then a "get"-prefixed method; the first
            // non-null converted result wins.
            // A member of another kind than the one tried throws MissingMemberException, which
            // moves on to the next step.
            DstT? res = default;
            try { res = GetField(t, name, f); } catch (MissingMemberException) { }
            if (res != null) { return res; }
            try { if ((res = GetProperty(t, name, f)) != null) { return res; } } catch (MissingMemberException) { }
            try { if ((res = GetMethod(t, name, f)) != null) { return res; } } catch (MissingMemberException) { }
            if ((res = GetMethod(t, "get" + name, f)) != null) { return res; }
            return res;
        }

        /// <summary>
        /// Converts a formatted string to a PropertyKey.
        /// String must have format "{guid},{int}".
        /// This method is used by TypeDescriptors to convert from string to PropertyKey.
        /// </summary>
        /// <param name="s">The string to convert.</param>
        /// <returns>A PropertyKey from the parsed string.</returns>
        public static PropertyKey Parse(string s)
        {
            // Input needs exactly one comma; any other shape gives a key with null fmtid and pid.
            // Guid.Parse and uint.Parse throw on malformed parts. ToString() output such as
            // "{guid},5" parses back, but the "N" form with its name prefix does not.
            var parts = s.Split(',');
            if (parts.Length != 2)
                return Factory(null, null);
            var guid = Guid.Parse(parts[0]);
            var propID = uint.Parse(parts[1]);
            return Factory(guid, propID);
        }

        /// <summary>
        /// Froms the specified key.
        /// </summary>
        /// <typeparam name="ValueT">The type of the key.</typeparam>
        /// <param name="key">The key.</param>
        /// <param name="fmtidName">Name of the fmtid.</param>
        /// <param name="pidName">Name of the pid.</param>
        public static PropertyKey From<ValueT>(ValueT key, string fmtidName = "fmtid", string pidName = "pid")
        {
            var guid = GetValue(key, fmtidName, (o) => ToGuid(o));
            // The cast only unboxes a uint; a member of another integer type throws
            // InvalidCastException, and null gives null.
            var pid = GetValue(key, pidName, (o) => (uint?)o);

            return Factory(guid, pid);
        }
        /// <summary>
        /// Convert to String.
        /// </summary>
        public string ToString(string format)
        {
            // Only "N" prefixes the registered Name; every other format yields "{guid},pid". A key
            // with null fmtid and pid formats as ",".
            return $"{(format == "N" ? this.Name ?? "" :"")}{fmtid?.ToString("B")},{PropertyId}";
        }
        /// <summary>
        /// ToString override.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            return this.ToString("B");
        }

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object? obj)
        {
            if (obj is PropertyKey pk)
            {
                return this.fmtid == pk.fmtid
                    && this.PropertyId == pk.PropertyId;
            }
            else if (obj is string s)
            {
                // Compared ordinally with the default "{guid},pid" text, so a registered name does
                // not match.
                return s.Equals(this.ToString());
            }
            else if (obj is PROPERTYKEY propertyKey)
            {
                // PROPERTYKEY and DEVPROPKEY compare by value on fmtid and pid.
                return this.fmtid == propertyKey.fmtid
                    && this.PropertyId == propertyKey.pid;
            }
            else if (obj is DEVPROPKEY devPropKey)
            {
                return this.fmtid == devPropKey.fmtid
                    && this.PropertyId == devPropKey.pid;
            }
            // Any other type falls back to reference equality.
            return base.Equals(obj);
        }

        /// <summary>
        /// Compares to.
        /// </summary>
        /// <param name="other">The other.</param>
        public int CompareTo(PropertyKey? other)
        {
            if (other == null) return 1;
            // Keys order by fmtid, then PropertyId; a null value sorts before any set one, and two
            // null values are equal.
            if (this.fmtid != other.fmtid)
                return this.fmtid?.CompareTo(other.fmtid) ?? -1;
            return this.PropertyId?.CompareTo(other.PropertyId) ?? (other.PropertyId == null ? 0 : -1);
        }

        /// <summary>
        /// Compares to.
        /// </summary>
        /// <param name="o">The o.</param>
        public int CompareTo(object? o)
        {
            if (o is PropertyKey pk)
            {
                return CompareTo(pk);
            }
            // For objects that are not a PropertyKey, including null, this instance always sorts
            // first.
            return -1;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes exactly the two fields Equals(PropertyKey) compares, so equal keys land in
            // the same dictionary bucket.
            return HashCode.Combine(fmtid, PropertyId);
        }
    }
}
