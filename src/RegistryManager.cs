using System;
using Microsoft.Win32;

namespace WELVILIA
{
    /// <summary>
    /// Every key lives under HKEY_LOCAL_MACHINE and is opened for writing, which normally needs
    /// administrator rights.
    /// </summary>
    class RegistryManager
    {
        public RegistryManager()
        {

        }

        /// <summary>
        /// 레지스터리 Value 삭제
        /// </summary>
        /// <param name="RegistryPath">Registry Path</param>
        /// <param name="KeyName">Key Name</param>
        public void DeleteRegistryValue(string RegistryPath, string KeyName)
        {
            // If the subkey is missing, OpenSubKey returns null and the GetValue call below
            // throws.
            RegistryKey RegKey = Registry.LocalMachine.OpenSubKey(RegistryPath, true);

            if (RegKey.GetValue(KeyName) != null)
            {
                RegKey.DeleteValue(KeyName);
                RegKey.Close();
            }
        }

        /// <summary>
        /// Registry에서 KeyName에 해당되는 Value 가지고 오기
        /// </summary>
        /// <param name="RegistryPath">Registry Path</param>
        /// <param name="KeyName">Key Name</param>
        /// <returns></returns>
        public string GetRegistryValue(string RegistryPath, string KeyName)
        {
            RegistryKey RegKey = Registry.LocalMachine.OpenSubKey(RegistryPath, true);

            if (RegKey == null)
            {
                throw new Exception("Registry SubKey가 없습니다.");
            }
            else
            {
                // A missing value is created as an empty string, so this read can also write. A
                // missing value and an empty one both return "".
                object value = RegKey.GetValue(KeyName);

                if (value == null)
                {
                    RegKey.SetValue(KeyName, "", RegistryValueKind.String);
                    return "";
                }
                else
                {
                    RegKey.Close();
                    return value.ToString();
                }
            }
        }

        /// <summary>
        /// 지정된 경로 위에 Registry Key가 없을 시 생성
        /// </summary>
        /// <param name="RegistryPath">Registry Path</param>
        public void InitRegistryKey(string RegistryPath)
        {
            RegistryKey RegKey = Registry.LocalMachine.OpenSubKey(RegistryPath, true);

            if (RegKey == null)
            {
                // CreateSubKey also creates any missing intermediate keys.
                RegKey = Registry.LocalMachine.CreateSubKey(RegistryPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            RegKey.Close();
        }

        /// <summary>
        /// 지정된 경로에 Default KeyValue가 없을 시 생성한다.
        /// </summary>
        /// <param name="RegistryPath">Registry Path</param>
        /// <param name="KeyName">Key Name</param>
        /// <param name="KeyValue">Key Value</param>
        /// <param name="NewKey">존재할 때 변경여부</param>
        public void InitRegistryValue(string RegistryPath, string KeyName, string KeyValue, bool NewKey)
        {            
            // An existing value is replaced only when NewKey is true. Values are always written as
            // REG_SZ strings.
            RegistryKey RegKey = Registry.LocalMachine.OpenSubKey(RegistryPath, true);            

            if (RegKey.GetValue(KeyName) == null)            
            {
                RegKey.SetValue(KeyName, KeyValue, RegistryValueKind.String);
            }            
            else
            {
                if (NewKey == true)
                {
                    RegKey.SetValue(KeyName, KeyValue, RegistryValueKind.String);
                }
            }

            RegKey.Close();
        }


        /// <summary>
        ///  Registry에서 Key의 Value값 갱신하는 함수
        /// </summary>
        /// <param name="RegistryPath">Registry Path</param>
        /// <param name="KeyName">Key Name</param>
        /// <param name="KeyValue">Key Value</param>
        public void SetRegistryValue(string RegistryPath, string KeyName, string KeyValue)
        {
            RegistryKey RegKey = Registry.LocalMachine.OpenSubKey(RegistryPath, true);

            if (RegKey == null)
            {
                // A missing subkey shows a message here instead of throwing as GetRegistryValue
                // does, and nothing is written.
                System.Windows.Forms.MessageBox.Show("Registry SubKey가 없습니다.");
            }
            else
            {
                RegKey.SetValue(KeyName, KeyValue, RegistryValueKind.String);
                RegKey.Close();
            }
        }
    }
}
