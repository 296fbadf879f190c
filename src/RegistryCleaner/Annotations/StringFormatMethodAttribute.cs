/*
 * Declares annotation attributes that only mark code: one stores the name of a format parameter
 * and the rest hold no data. Their AttributeUsage settings limit each marker to certain targets,
 * such as methods, parameters, properties or classes. The two view markers derive from
 * PathReferenceAttribute rather than directly from Attribute, so they also carry whatever that
 * base type defines.
 */
using System;

namespace RegistryCleaner.Annotations
{
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class StringFormatMethodAttribute : Attribute
    {
        /// <summary>
        /// The name is stored exactly as given; nothing here checks that the marked member has a
        /// parameter by that name.
        /// </summary>
        public StringFormatMethodAttribute(string formatParameterName)
        {
            FormatParameterName = formatParameterName;
        }
        public string FormatParameterName { get; private set; }
    }

    /// <summary>
    /// Inherited is set, but AllowMultiple keeps its default of false, so a parameter can carry
    /// this marker only once.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, Inherited=true)]
    public sealed class InstantHandleAttribute : Attribute { }

// method is pure (same output iff same input, no side effects)
[AttributeUsage(AttributeTargets.Method, Inherited=true)]
public sealed class PureAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcMasterAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcModelTypeAttribute : Attribute { }

    /// <summary>
    /// Allowed on both methods and parameters, unlike the template markers, which are limited to
    /// parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcPartialViewAttribute : PathReferenceAttribute { }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class AspMvcSupressViewErrorAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcDisplayTemplateAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcEditorTemplateAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcTemplateAttribute : Attribute { }
    
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcViewAttribute : PathReferenceAttribute { }

    /// <summary>
    /// The only marker in this file that can go on a property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class AspMvcActionSelectorAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, Inherited = true)]
    public sealed class RazorSectionAttribute : Attribute { }


}
