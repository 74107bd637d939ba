/*
 * Registers the app's view models with the dependency container through the IModuleRegistrar
 * contract. A single Register call passes each view model's Type to AddTransient, giving only the
 * type and no instance or factory. Construction is therefore left to the registrar behind
 * IServiceRegistrar, and each view model here has a public parameterless constructor it can use. A
 * view model is reachable through this module only if it has its own line in Register.
 */
using QUATEZO.Base.Injection;

namespace SelriTra.ViewModels.Injection
{
    public class ModuleRegistrar : IModuleRegistrar
    {
        /// <summary>
        /// Adds sixteen registrations: five from Scores, two from Tournament and nine from the root
        /// namespace. It returns nothing and keeps no state, so calling it twice repeats every
        /// AddTransient call.
        /// </summary>
        public void Register(IServiceRegistrar serviceCollection)
        {
            // The Scores and Tournament prefixes resolve against SelriTra.ViewModels, which
            // encloses this namespace.
            serviceCollection.AddTransient(typeof(Scores.CurrentTournamentScoresViewModel));
            serviceCollection.AddTransient(typeof(Scores.LiveEventsViewModel));
            serviceCollection.AddTransient(typeof(Scores.TeamDrawViewModel));
            serviceCollection.AddTransient(typeof(Scores.TournamentArchiveViewModel));
            serviceCollection.AddTransient(typeof(Scores.TournamentDrawViewModel));
            serviceCollection.AddTransient(typeof(Tournament.TournamentProfileViewModel));
            serviceCollection.AddTransient(typeof(Tournament.JointCalendarViewModel));
            serviceCollection.AddTransient(typeof(AppHealthViewModel));
            serviceCollection.AddTransient(typeof(ChallengerTVDetailViewModel));
            serviceCollection.AddTransient(typeof(ChallengerTVViewModel));
            serviceCollection.AddTransient(typeof(Head2HeadViewModel));
            serviceCollection.AddTransient(typeof(MatchDetailsViewModel));
            serviceCollection.AddTransient(typeof(MediaViewModel));
            serviceCollection.AddTransient(typeof(PartnersViewModel));
            serviceCollection.AddTransient(typeof(PlayerProfileViewModel));
            serviceCollection.AddTransient(typeof(TieDetailsViewModel));
            serviceCollection.AddTransient(typeof(RankingsViewModel));
        }
    }
}
