/*
 * Holds the strings that PreferredLanguageToStringMapper returns for each language choice.
 */
namespace QUATEZO.Services.Mappers
{
    public class EnumConsts
    {
        public const string PreferredLanguageDefault = "Default";
        public const string PreferredLanguageEnglish = "en-US";
        public const string PreferredLanguageSpanish = "es-ES";
    }
}
