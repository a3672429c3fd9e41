/*
 * Provides two IProtection implementations with their factories. One does nothing for every
 * operation; the other reports a failed licence check whenever asked. Both have internal
 * constructors, so outside code obtains them through the factories, which ignore the arguments
 * they do not need.
 */
using System;
using System.Windows.Forms;

namespace RenviRen.Common
{
    /// <summary>
    /// Carries three integer feature numbers for SetFeatures; both implementations here ignore
    /// them.
    /// </summary>
    public class ProtectionFeatures
    {
        public int LoginFeature { get; set; }
        public int MainModule { get; set; }
        public int ContentAppFeature { get; set; }
    }

    public class NullProtection : IProtection
    {
        /// <summary>
        /// Never raised by this class.
        /// </summary>
        public event Action LicenceCheckFailed;

        internal NullProtection() { }
        public void SetFeatures(ProtectionFeatures pf) { }
        public void Login() { }
        public void Logout() { }
        public void CheckLicence() { }
    }
    public class NullProtectionFactory : IProtectionFactory
    {
        public IProtection CreateProtection(string lang, string contentAppRoot, string iconPath)
        {
            return new NullProtection();
        }
    }

    public class TestProtection : IProtection
    {
        public event Action LicenceCheckFailed;

        internal TestProtection(string lang, string contentAppRoot) { }
        public void SetFeatures(ProtectionFeatures pf) { }
        public void Login() { }
        public void Logout() { }
        /// <summary>
        /// Raises LicenceCheckFailed on every call.
        /// </summary>
        public void CheckLicence() { LicenceCheckFailed(); }
    }
    public class TestProtectionFactory : IProtectionFactory
    {
        public IProtection CreateProtection(string lang, string contentAppRoot, string iconPath)
        {
            return new TestProtection(lang, contentAppRoot);
        }
    }
}
