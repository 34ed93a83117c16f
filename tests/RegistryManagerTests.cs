/*
 * Checks RegistryManager against real keys under HKEY_LOCAL_MACHINE\SOFTWARE\WELVILIA.Tests, each
 * test using its own GUID subkey. Writing there needs administrator rights. Dispose removes the
 * whole WELVILIA.Tests tree, and passing false means an already missing tree is not an error.
 */
using System;
using Microsoft.Win32;
using Xunit;

namespace WELVILIA.Tests
{
    public class RegistryManagerTests : IDisposable
    {
        private readonly RegistryManager m_objRegistry = new RegistryManager();
        private readonly string m_strPath = "SOFTWARE\\WELVILIA.Tests\\" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE\\WELVILIA.Tests", false);
        }

        [Fact]
        public void SettingsAreKeptInRegistry()
        {
            m_objRegistry.InitRegistryKey(m_strPath);
            m_objRegistry.InitRegistryValue(m_strPath, "ServerIP", "127.0.0.1", false);
            m_objRegistry.InitRegistryValue(m_strPath, "ServerIP", "localhost", false);
            Assert.Equal("127.0.0.1", m_objRegistry.GetRegistryValue(m_strPath, "ServerIP"));
            m_objRegistry.InitRegistryValue(m_strPath, "ServerIP", "localhost", true);
            Assert.Equal("localhost", m_objRegistry.GetRegistryValue(m_strPath, "ServerIP"));

            m_objRegistry.SetRegistryValue(m_strPath, "ServerIP", "::1");
            Assert.Equal("::1", m_objRegistry.GetRegistryValue(m_strPath, "ServerIP"));

            m_objRegistry.DeleteRegistryValue(m_strPath, "ServerIP");
            // Reads the registry directly, without going through the manager, to confirm the value
            // is gone.
            Assert.Null(Registry.LocalMachine.OpenSubKey(m_strPath).GetValue("ServerIP"));
        }

        [Fact]
        public void MissingValueIsCreatedEmptyAndMissingKeyThrows()
        {
            m_objRegistry.InitRegistryKey(m_strPath);
            // A missing value must read as an empty string and also be created as an empty string,
            // as the direct read on the next line confirms.
            Assert.Equal("", m_objRegistry.GetRegistryValue(m_strPath, "LoginID"));
            Assert.Equal("", Registry.LocalMachine.OpenSubKey(m_strPath).GetValue("LoginID"));

            // A missing key must throw exactly System.Exception.
            Assert.Throws<Exception>(() => m_objRegistry.GetRegistryValue(m_strPath + "\\none", "LoginID"));
        }
    }
}
