using System.Runtime.InteropServices;

namespace KSP.Utility
{
    public partial class MenuManager
    {
        /// <summary>
        /// The shell's TaskbarList COM object, used through ITaskbarList.
        /// </summary>
        [ComImport]
        [Guid("56FDF344-FD6D-11d0-958A-006097C9A090")]
        [ClassInterface(ClassInterfaceType.None)]
        private class CoTaskbarList
        {
        }
    }
}
