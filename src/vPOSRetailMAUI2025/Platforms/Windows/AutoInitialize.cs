/*
 * A module initializer runs once as the assembly loads, before its other code, and here it starts
 * the Windows App SDK runtime load.
 */
using System.Runtime.CompilerServices;
using Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS;

namespace Microsoft.Windows.ApplicationModel.WindowsAppRuntime.Common
{
    internal class AutoInitialize
    {
        [ModuleInitializer]
        internal static void InitializeWindowsAppSDK()
        {
            global::Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS.AutoInitialize.AccessWindowsAppSDK();
        }
    }
}
