/*
 * Contract for registering a license from an email and key, then verifying it.
 */
namespace belmerel.license
{
    interface ILicenseKit
    {
        void RegisterLicense(string email, string key);
        void VerifyLicense();
    }
}
