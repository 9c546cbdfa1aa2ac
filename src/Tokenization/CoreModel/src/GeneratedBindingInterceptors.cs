namespace Microsoft.Maui.Controls.Generated
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;

    [GeneratedCode("Microsoft.Maui.Controls.BindingSourceGen, Version=10.0.0.0, Culture=neutral, PublicKeyToken=null", "10.0.0.0")]
    internal static class GeneratedBindingInterceptors
    {
        static bool ShouldUseSetter(BindingMode mode, BindableProperty bindableProperty)
        {
            return mode is BindingMode.OneWayToSource or BindingMode.TwoWay
                || (mode == BindingMode.Default
                    && (bindableProperty.DefaultBindingMode is BindingMode.OneWayToSource
                        or BindingMode.TwoWay));
        }

        static bool ShouldUseSetter(BindingMode mode)
        {
            return mode is BindingMode.OneWayToSource or BindingMode.TwoWay
                || (mode == BindingMode.Default);
        }
    }
}
