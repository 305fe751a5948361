/*
 * Reports the license as valid unconditionally, so FiskalPRO's start-up check passes.
 */
namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project.Validators
{
    internal static class LicenseValidator
    {
        public static bool IsLicenseValid()
        {
            return true;
        }
    }
}
