using System;

namespace RegistryCleaner.Annotations
{
    /// <summary>
    /// The marked parameter is a path to a file or folder; not sealed, the view attributes derive from it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class PathReferenceAttribute : Attribute { }
}
