#pragma warning disable CS0105
using global::System;
using global::System.Runtime.CompilerServices;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Text;
using global::Microsoft.UI.Xaml;
using global::Microsoft.UI.Xaml.Controls;
using global::Microsoft.UI.Xaml.Controls.Primitives;
using global::Microsoft.UI.Xaml.Data;
using global::Microsoft.UI.Xaml.Documents;
using global::Microsoft.UI.Xaml.Input;
using global::Microsoft.UI.Xaml.Interop;
using global::Microsoft.UI.Xaml.Markup;
using global::Microsoft.UI.Xaml.Media;
using global::Microsoft.UI.Xaml.Navigation;
using global::WinRT;
#pragma warning restore CS0105
#pragma warning disable 649 // "({0}) is never assigned to, and will always have its default value {1}"
#pragma warning disable 169 // "The private field '{0}' is never used"

namespace vPOSRetailMAUI2025.vPOSRetailMAUI2025_XamlTypeInfo
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2512")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.Markup.IXamlMetadataProvider")]
    [global::WinRT.WinRTExposedType(typeof(global::WinRT.vPOSRetailMAUI2025VtableClasses.vPOSRetailMAUI2025_vPOSRetailMAUI2025_XamlTypeInfo_XamlMetaDataProviderWinRTTypeDetails))]
    public sealed class XamlMetaDataProvider : global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider
    {
        private global::vPOSRetailMAUI2025.vPOSRetailMAUI2025_XamlTypeInfo.XamlTypeInfoProvider _provider;

        private global::vPOSRetailMAUI2025.vPOSRetailMAUI2025_XamlTypeInfo.XamlTypeInfoProvider Provider
        {
            get
            {
                if (_provider == null)
                {
                    _provider = new global::vPOSRetailMAUI2025.vPOSRetailMAUI2025_XamlTypeInfo.XamlTypeInfoProvider();
                }
                return _provider;
            }
        }

        [global::Windows.Foundation.Metadata.DefaultOverload]
        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlType(global::System.Type type)
        {
            return Provider.GetXamlTypeByType(type);
        }

        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlType(string fullName)
        {
            return Provider.GetXamlTypeByName(fullName);
        }

        public global::Microsoft.UI.Xaml.Markup.XmlnsDefinition[] GetXmlnsDefinitions()
        {
            return new global::Microsoft.UI.Xaml.Markup.XmlnsDefinition[0];
        }
    }
}
