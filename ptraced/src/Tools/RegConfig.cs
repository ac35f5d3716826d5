/*
 * Typed settings read and write named values under a subkey of the current user's registry hive.
 * Each RegConfigBool, RegConfigInt or RegConfigString pairs a shared RegConfigKey with a value
 * name and a default, and its Value property goes through the key's GetValue and SetValue. Those
 * methods open the subkey again on every call. Reads fall back to the default when the subkey
 * can't be opened or an exception is caught, and writes create the subkey if it is missing.
 */
using System;
using System.Security.AccessControl;
using Microsoft.Win32;

namespace ptraced.Tools
{
    // ============================================================================
    // ==========  Configuration Classes ==========================================
    // ============================================================================
    public class RegConfigBool
    {
        public readonly string Name;
        public readonly RegConfigKey Key;
        private bool DefaultValue;

        public RegConfigBool( RegConfigKey key, string name, bool defaultValue = false )
        {
            Key = key;
            Name = name;
            DefaultValue = defaultValue;
        }

        public bool Value
        {
            // The flag is stored as 0 or 1, and the default is mapped the same way so an absent
            // value passes the same cast; for example, a default of true gives 1, and 1 != 0
            // yields true.
            get { return (int)Key.GetValue( Name, DefaultValue ? 1 : 0 ) != 0; }
            set { Key.SetValue( Name, value ? 1 : 0 ); }
        }
    }

    public class RegConfigInt
    {
        public readonly string Name;
        public readonly RegConfigKey Key;
        private int DefaultValue;

        public RegConfigInt( RegConfigKey key, string name, int defaultValue = 0 )
        {
            Key = key;
            Name = name;
            DefaultValue = defaultValue;
        }

        public int Value
        {
            // The default is boxed as an object, so the cast unboxes it when the value is absent.
            get { return (int)Key.GetValue( Name, DefaultValue ); }
            set { Key.SetValue( Name, value ); }
        }
    }

    public class RegConfigString
    {
        public readonly string Name;
        public readonly RegConfigKey Key;
        private string DefaultValue;

        public RegConfigString( RegConfigKey key, string name, string defaultValue = "" )
        {
            Key = key;
            Name = name;
            DefaultValue = defaultValue;
        }

        public string Value
        {
            get { return (string)Key.GetValue( Name, DefaultValue ); }
            set { Key.SetValue( Name, value ); }
        }
    }

    public class RegConfigKey
    {
        /// <summary>
        /// The subkey path is relative to HKEY_CURRENT_USER and is shared by every setting built on
        /// this key.
        /// </summary>
        public readonly string Name;

        public RegConfigKey( string name )
        {
            Name = name;
        }

        internal void SetValue( string name, object value )
        {
            try
            {
                RegistryKey HKCU = Registry.CurrentUser;
                RegistryKey key = HKCU.OpenSubKey( Name, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl );

                if (key == null)
                {
                    // OpenSubKey returns null when the subkey doesn't exist, so it is created
                    // here, along with any missing parent keys.
                    key = HKCU.CreateSubKey( Name );
                }

                if (key != null)
                {
                    key.SetValue( name, value );
                    key.Close();
                }

                HKCU.Close();
            }
            catch (Exception)
            {
                // Any failure drops the write without telling the caller.
                return;
            }
        }

        internal object GetValue( string name, object defaultValue )
        {
            try
            {
                RegistryKey HKCU = Registry.CurrentUser;
                RegistryKey key = HKCU.OpenSubKey( Name, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ExecuteKey );

                if (key != null)
                {
                    // Returns defaultValue when the subkey has no value with this name.
                    object o = key.GetValue( name, defaultValue );
                    key.Close();
                    return o;
                }

                HKCU.Close();
            }
            catch (Exception)
            {
            }
            // Reached when the subkey is missing or an exception was caught.
            return defaultValue;
        }
    }
}
