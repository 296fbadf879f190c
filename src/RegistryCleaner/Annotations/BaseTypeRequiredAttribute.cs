/*
 * Defines an attribute that is placed on other attribute classes to record a required base type;
 * it marks itself with Attribute as that type.
 */
using System;

namespace RegistryCleaner.Annotations
{
    /// <summary>
    /// AllowMultiple lets one class carry several of these, each naming its own base type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    [BaseTypeRequired(typeof(Attribute))]
    public sealed class BaseTypeRequiredAttribute : Attribute
    {
        public BaseTypeRequiredAttribute([NotNull] Type baseType)
        {
            BaseType = baseType;
        }

        [NotNull]
        public Type BaseType { get; private set; }
    }
}
