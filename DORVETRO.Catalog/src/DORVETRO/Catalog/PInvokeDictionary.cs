/*
 * Static pass-through to the name registry in PropertyKey: Add, GetName and MaxNameLength forward
 * to PropertyKey's members of the same name.
 */
using Windows.Win32.UI.Shell.PropertiesSystem;
using Windows.Win32.Devices.Properties;

namespace DORVETRO.Catalog
{
    public class PInvokeDictionary
    {
        public static void Add(PropertyKey key, string name)
        {
            PropertyKey.Add(key, name);
        }
        public static string GetName(PropertyKey key) { return PropertyKey.GetName(key); }
        public static int MaxNameLength { get { return PropertyKey.MaxNameLength; } }
    }
}
