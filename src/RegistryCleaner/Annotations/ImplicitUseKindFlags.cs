using System;
namespace RegistryCleaner.Annotations
{
    /// <summary>
    ///     Can be applied to symbols of types, members returning values or parameters of methods (also in
    ///     context menu: "Annotate with attribute..."). The symbol is marked as having "implicit usage",
    ///     so this symbol will not be marked as unused (as well as by other usage inspections)
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Combines bits 1, 2 and 4 into 7; InstantiatedNoFixedConstructorSignature (8) is left
        /// out.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        /// <summary>Only entity marked with attribute considered used</summary>
        Access = 1,
        /// <summary>Indicates implicit assignment to a member</summary>
        Assign = 2,
        /// <summary>
        ///     Indicates implicit instantiation of a type with fixed constructor signature.
        ///     That means any unused constructor parameters won't be reported as such.
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,
        /// <summary>Indicates implicit instantiation of a type</summary>
        InstantiatedNoFixedConstructorSignature = 8
    }
}
