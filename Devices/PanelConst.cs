/*
 * Holds the five user colour name strings, USER1 through USER5, as compile-time constants.
 */
namespace Devices
{
    public class PanelConst
    {
        #region Names

        public const string UserColorName1 = "USER1";
        public const string UserColorName2 = "USER2";
        public const string UserColorName3 = "USER3";
        public const string UserColorName4 = "USER4";
        public const string UserColorName5 = "USER5";

        #endregion
    }
}
