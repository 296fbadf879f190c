// Stand-in for the maker's AbGui library: only the setting that names the type holding the localized texts.
using System;

namespace AbGui.Converters
{
    public class StringToLocalizedStringFormatConverter
    {
        public static Type DefaultLanguageTypeToApplyToConversions { get; set; }
    }
}
