/*
 * Maps each PreferredLanguage value to its culture string in EnumConsts. Both Default and any
 * unlisted value give the "Default" string.
 */
using QUATEZO.Models.Enums;

namespace QUATEZO.Services.Mappers.Enums
{
    public class PreferredLanguageToStringMapper : IEnumToStringMapper<PreferredLanguage>
    {
        public string Map(PreferredLanguage value)
        {
            switch (value)
            {
                case PreferredLanguage.Default:
                    return EnumConsts.PreferredLanguageDefault;

                case PreferredLanguage.English:
                    return EnumConsts.PreferredLanguageEnglish;

                case PreferredLanguage.Spanish:
                    return EnumConsts.PreferredLanguageSpanish;

                // Any value outside the three named cases, such as an integer cast to the enum,
                // falls back to the default string instead of throwing.
                default:
                    return EnumConsts.PreferredLanguageDefault;
            }
        }
    }
}
