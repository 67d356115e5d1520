// Replacement for the Registry library: reads and writes registry values through
// Microsoft.Win32, which Mono keeps per user in files under the home folder.
namespace Registry
{
    using Microsoft.Win32;

    public class Registry
    {
        private RegistryKey root = Microsoft.Win32.Registry.CurrentUser;

        /// <summary>
        /// Takes a Windows root key number, such as 0x80000001 for the current user's.
        /// </summary>
        public void RootKey(uint key)
        {
            this.root = RegistryKey.OpenBaseKey((RegistryHive)unchecked((int)key), RegistryView.Default);
        }

        /// <summary>
        /// The stored value, or null when the key or the value is missing.
        /// </summary>
        public object GetValue(string subKey, string valueName)
        {
            using (RegistryKey key = this.root.OpenSubKey(subKey))
            {
                return (key == null) ? null : key.GetValue(valueName);
            }
        }

        public void SetStringValue(string subKey, string valueName, string value)
        {
            using (RegistryKey key = this.root.CreateSubKey(subKey))
            {
                key.SetValue(valueName, value);
            }
        }

        public void CreateSubKey(string parentKey, string subKey)
        {
            this.root.CreateSubKey((parentKey == "") ? subKey : (parentKey + @"\" + subKey)).Close();
        }
    }
}
