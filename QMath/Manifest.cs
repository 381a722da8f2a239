/*
 * Holds the Android license-check permission name as a constant.
 */
namespace QMath
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string CheckLicense = "com.android.vending.CHECK_LICENSE";
        }
    }
}
