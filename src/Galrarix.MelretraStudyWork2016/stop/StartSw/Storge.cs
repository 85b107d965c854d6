/*
 * Reads and writes string settings under one registry key of the current user. Reads open the key
 * read-only and return the default when the key or value is missing or not a string; writes create
 * the key if needed.
 */
using Microsoft.Win32;

namespace Galrarix.WinForm
{
    public static class Storge
    {
        const string keyName = @"Software\Galrarix";

        public static string GetValue(string name, string defaultValue)
        {
            using (var reg = Registry.CurrentUser.OpenSubKey(keyName, false))
            {
                // A stored empty string counts as a value, so it is returned instead of the
                // default.
                return reg?.GetValue(name) as string ?? defaultValue;
            }
        }

        public static void SetValue(string name, string value)
        {
            using (var reg = Registry.CurrentUser.CreateSubKey(keyName))
            {
                reg.SetValue(name, value);
            }
        }
    }
}
