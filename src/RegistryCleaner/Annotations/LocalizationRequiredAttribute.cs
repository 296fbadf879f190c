/*
 * Defines an attribute for any code element that holds a single flag, Required, which is true when
 * the parameterless constructor is used.
 */
using System;

namespace RegistryCleaner.Annotations
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class LocalizationRequiredAttribute : Attribute
    {
        /// <summary>
        /// Chains to the bool constructor with true.
        /// </summary>
        public LocalizationRequiredAttribute() : this(true)
        {}
        
        public LocalizationRequiredAttribute(bool required)
        {
            Required = required;
        }

        public bool Required { get; private set; }
    }
}
