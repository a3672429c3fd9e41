/*
 * Licence protection contracts: a factory builds an IProtection, which logs in, checks licences
 * and raises LicenceCheckFailed.
 */
using System;

namespace RenviRen.Common {
    public interface IProtection {
        event Action LicenceCheckFailed;
        void SetFeatures(ProtectionFeatures pf);
        void Login();
        void Logout();
        void CheckLicence();
    }

    public interface IProtectionFactory {
        IProtection CreateProtection(string lang, string contentAppRoot, string iconPath);
    }
}
