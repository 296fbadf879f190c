/*
 * Marker attribute for a parameter; it holds no data, and a parameter may carry it only once.
 */
using System;

namespace RegistryCleaner.Annotations
{
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public sealed class InvokerParameterNameAttribute : Attribute { }
}
