using System;
using QUATEZO.Models.Configs;
using QUATEZO.Models.Enums;
using QUATEZO.Services.Mappers.Enums;
using QUATEZO.Services.Providers;
using Xunit;

namespace SelriTra.Tests
{
    public class ProvidersTests
    {
        [Fact]
        public void LanguageMapsToTheCultureTheApiExpects()
        {
            var mapper = new PreferredLanguageToStringMapper();
            Assert.Equal("en-US", mapper.Map(PreferredLanguage.English));
            Assert.Equal("es-ES", mapper.Map(PreferredLanguage.Spanish));
            Assert.Equal("Default", mapper.Map((PreferredLanguage)99));
        }

        [Fact]
        public void ParamValuesKeepTheApiCasingAndRejectUnlistedValues()
        {
            var provider = new ParamValuesProvider();
            Assert.Equal("CH", provider.Get(EventLevel.Challenger));
            Assert.Equal("sglrace/nextgen", provider.Get(RankingTrack.SinglesRaceNextGen));
            Assert.Throws<ArgumentException>(() => provider.Get(TournamentType.ITF));
        }

        [Fact]
        public void DefaultsExistOnlyForTheApplicationConfiguration()
        {
            var provider = new DefaultsProvider();
            Assert.False(provider.Get<ApplicationConfiguration>().IsPoliciesAccepted);
            Assert.Throws<ArgumentException>(() => provider.Get<ServerConfiguration>());
        }
    }
}
