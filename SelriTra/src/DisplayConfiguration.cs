/*
 * Applies user display preferences to the application-wide resource dictionary and answers
 * screen-size questions. A static constructor resolves the preferences repository from
 * ServiceLocator.Container once, so the container must be set before any member is first touched.
 * LoadFontSize shifts each text size and height resource by an offset taken from the stored font
 * preference. SetHighConstract rewrites the secondary text colour. The two screen helpers convert
 * pixels to device-independent units by dividing by density.
 */
using QUATEZO.Models.Configs;
using QUATEZO.Models.Enums;
using QUATEZO.Services.Repositories;
using SelriTra.Injection;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelriTra
{
    public static class DisplayConfiguration
    {
        private static IPreferencesRepository _preferencesRepository;

        /// <summary>
        /// Plain shared static value; nothing in this class reads or writes it.
        /// </summary>
        public static long DisplayedInterstitialTimestamp { get; set; }

        /// <summary>
        /// Runs on first access to any member; if the container is null or lacks the repository,
        /// the type fails to initialize and every later access throws too.
        /// </summary>
        static DisplayConfiguration()
        {
            _preferencesRepository = ServiceLocator.Container.Get<IPreferencesRepository>();
        }

        public static void LoadFontSize()
        {
            var applicationConfiguration = _preferencesRepository.Get<ApplicationConfiguration>();

            // Each resource is set to base plus offset, not added to its old value, so calling
            // again after a preference change re-applies cleanly. A preference outside the three
            // listed cases keeps the offset at 0.
            int fontIncreases = 0;
            switch (applicationConfiguration.PreferredFont)
            {
                case PreferredFont.System:
                    fontIncreases = 0;
                    break;
                // Example: Medium adds 4, so TextSize10 becomes 14 and XXLHeadlineHeight becomes
                // 60.
                case PreferredFont.Medium:
                    fontIncreases = 4;
                    break;
                case PreferredFont.Large:
                    fontIncreases = 6;
                    break;
            }

            //// Usage level 1
            Application.Current.Resources["TextSize7"] = 7 + fontIncreases;

            //// Usage level 2
            Application.Current.Resources["TextSize8"] = 8 + fontIncreases;

            //// Usage level 3
            Application.Current.Resources["TextSize10"] = 10 + fontIncreases;
            Application.Current.Resources["TextSize11"] = 11 + fontIncreases;

            //// Usage level 4
            Application.Current.Resources["NoteHeight"] = 12 + fontIncreases;

            //// Usage level 5
            Application.Current.Resources["TextHeight13"] = 13 + fontIncreases;

            //// Usage level 6
            Application.Current.Resources["ScoreTabItemFontSize"] = 14 + fontIncreases;

            //// Usage level 7
            Application.Current.Resources["DefaultLabelHeight"] = 15 + fontIncreases;
            Application.Current.Resources["HighlightHeight"] = 15 + fontIncreases;
            Application.Current.Resources["DefaultContentLabelHeight"] = 15 + fontIncreases;

            //// Usage level 8
            Application.Current.Resources["TitleHeight"] = 16 + fontIncreases;

            //// Usage level 9
            Application.Current.Resources["XXSHeadlineHeight"] = 18 + fontIncreases;
            Application.Current.Resources["BodyHeight"] = 18 + fontIncreases;
            Application.Current.Resources["NavItemHeight"] = 18 + fontIncreases;

            //// Usage level 10
            Application.Current.Resources["XSHeadlineHeight"] = 20 + fontIncreases;

            //// Usage level 11
            Application.Current.Resources["SmallHeadlineHeight"] = 22 + fontIncreases;

            //// Usage level 12
            Application.Current.Resources["MediumHeadlineHeight"] = 24 + fontIncreases;
            Application.Current.Resources["JALTANIXDrawsRoundNameHeight"] = 24 + fontIncreases;

            //// Usage level 13
            Application.Current.Resources["LargeHeadlineHeight"] = 28 + fontIncreases;

            //// Usage level 14
            Application.Current.Resources["XLHeadlineHeight"] = 32 + fontIncreases;
            Application.Current.Resources["JALTANIXDrawsFinalRoundNameHeight"] = 32 + fontIncreases;

            //// Usage level 15
            Application.Current.Resources["JALTANIXDrawsMatchWinsNameHeight"] = 36 + fontIncreases;

            //// Usage level 16
            Application.Current.Resources["XXLHeadlineHeight"] = 56 + fontIncreases;
        }

        public static void SetHighConstract()
        {
            // The cast requires PrimaryTextColor to exist as a Color resource; the high-contrast
            // branch copies its current value, while the other branch restores a fixed grey.
            if (_preferencesRepository.Get<ApplicationConfiguration>().IsHighContrastView)
            {
                Application.Current.Resources["SecondaryTextColor"] = (Color)Application.Current.Resources["PrimaryTextColor"];
            }
            else
            {
                Application.Current.Resources["SecondaryTextColor"] = Color.FromHex("#99A6AE");
            }
        }

        /// <summary>
        /// Example: 750 by 1334 pixels at density 2 gives 375 by 667 units, which counts as small;
        /// both limits must hold.
        /// </summary>
        public static bool IsASmallDevice()
        {
            DisplayInfo displayInfo = DeviceDisplay.MainDisplayInfo;
            double width = displayInfo.Width / displayInfo.Density;
            double height = displayInfo.Height / displayInfo.Density;

            return width <= 375d && height <= 667d;
        }

        /// <summary>
        /// Example: 1080 pixels at density 3 gives 360 units wide, and the default ratio of 1.77
        /// yields a height of about 203.4.
        /// </summary>
        public static double GetVideoHeightUsingAspectRatio(double ratio = 1.77)
        {
            var displayInfo = DeviceDisplay.MainDisplayInfo;
            return (displayInfo.Width / displayInfo.Density) / ratio;
        }
    }
}
