using System;
namespace RegistryCleaner.Annotations
{
    /// <summary>
    ///     Can be applied to symbols of types, members returning values or parameters of methods (also in
    ///     context menu: "Annotate with attribute..."). Is an indication to the usage control engine
    ///     how the marked symbol/symbols should be treated
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        // ReSharper disable once BadEnumValue
        Default = Itself,
        /// <summary>
        /// Values are distinct bits so they can be combined; Default equals this bit, value 1.
        /// </summary>
        Itself = 1,
        /// <summary>Members of entity marked with attribute are considered used</summary>
        Members = 2,
        /// <summary>Bearer of attribute and respective members are both considered used</summary>
        WithMembers = Itself | Members
    }
}
