using System;

namespace RegistryCleaner
{
    /// <summary>
    /// The German text of a Language property; WriteLanguageFiles writes it to de.lang.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class GermanAttribute : Attribute
    {
        public GermanAttribute(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }
}
