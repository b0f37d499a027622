// Stand-in for the maker's AbGui.Converters: only the setting of which type holds the texts for
// localized conversions. It uses nothing from WPF.
using System;

namespace AbGui.Converters
{
    public static class StringToLocalizedStringFormatConverter
    {
        public static Type DefaultLanguageTypeToApplyToConversions { get; set; }
    }
}
