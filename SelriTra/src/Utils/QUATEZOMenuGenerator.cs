/*
 * Builds the fixed tab lists, navigation and filter menus, settings links and notification
 * switches that pages bind to. Each method makes a new list of new items on every call, so a
 * caller can change a returned item's Slot or Title without affecting any other caller. Tab lists
 * place items by a zero-based Slot and often carry a literal Key string, while check-menu lists
 * identify items by Id. Titles come from AppResources. A few methods change their content by event
 * type, with "CH" matched case-insensitively, or by AssociationType. The settings link methods
 * also read icons from Application.Current.Resources; apart from that, no method reads or keeps
 * any shared state.
 */
using System.Collections.Generic;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Enums.Models;
using SelriTra.Features.Localization;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace SelriTra.Utils
{
    public static class QUATEZOMenuGenerator
    {
        /// <summary>
        /// Returns two tabs at Slots 0 and 1. Title is read from AppResources, but each Key is a
        /// fixed literal, so matching by Key does not depend on the text the user sees.
        /// </summary>
        public static List<SmartTabItem> TournamentTypesTabs()
        {
            return new List<SmartTabItem>
            {
                new SmartTabItem { Title = AppResources.Tour, Key = "SelriTra", Slot = 0 },
                new SmartTabItem { Title = AppResources.Challenger, Key = "QUATEZOChallengerTour", Slot = 1 }
            };
        }

        /// <summary>
        /// Has the same two-tab shape as TournamentTypesTabs, with tour at Slot 0 and challenger at
        /// Slot 1, but uses the LORVOTIX titles and keys.
        /// </summary>
        public static List<SmartTabItem> LORVOTIXTournamentCanlendarTabs()
        {
            return new List<SmartTabItem>
            {
                new SmartTabItem { Title = AppResources.LorvotixTourText, Key = "LORVOTIXTour", Slot = 0 },
                new SmartTabItem { Title = AppResources.LorvotixChallengerText, Key = "LORVOTIXChallengersTour", Slot = 1 }
            };
        }

        /// <summary>
        /// No Key is set on these tabs, so a caller can tell them apart only by Slot or Title.
        /// </summary>
        public static List<SmartTabItem> LiveEventTabs()
        {
            return new List<SmartTabItem>
            {
                new SmartTabItem { Title = AppResources.ZaltaVanTourText, Slot = 0 },
                new SmartTabItem { Title = AppResources.ZaltaVanChallengerText, Slot = 1 }
            };
        }

        /// <summary>
        /// Singles is at Slot 0 and Doubles at Slot 1, the same order as the Ids in
        /// FilterMenuItemLinks.
        /// </summary>
        public static List<SmartTabItem> RaceTypesTabs()
        {
            return new List<SmartTabItem>
            {
                new SmartTabItem { Title = AppResources.Singles, Slot = 0 },
                new SmartTabItem { Title = AppResources.Doubles, Slot = 1 }
            };
        }

        /// <summary>
        /// Only the first title depends on the flag. With isTeamTabs true the tab at Slot 0 reads
        /// Results, otherwise it reads Completed. Slot 1 is Draws in both cases.
        /// </summary>
        public static List<SmartTabItem> ArchiveTabs(bool isTeamTabs = false)
        {
            return new List<SmartTabItem>
            {
                new SmartTabItem { Title = !isTeamTabs? AppResources.Completed : AppResources.Results, Slot = 0 },
                new SmartTabItem { Title = AppResources.Draws, Slot = 1 }
            };
        }

        /// <summary>
        /// Slots 0 to 3 follow display order. The Keys "Live", "Completed", "Schedule" and "Draws"
        /// are reused by the other score tab sets below, sometimes under different titles and in
        /// different Slots, so select these tabs by Key rather than by Slot.
        /// </summary>
        public static List<SmartTabItem> ScoresSecondaryTabs()
        {
            return new List<SmartTabItem>
            {
                new SmartTabItem { Title = AppResources.Live, Slot = 0, Key = "Live" },
                new SmartTabItem { Title = AppResources.Completed, Slot = 1, Key = "Completed" },
                new SmartTabItem { Title = AppResources.Schedule, Slot = 2, Key = "Schedule" },
                new SmartTabItem { Title = AppResources.Draws, Slot = 3, Key = "Draws" }
            };

        }

        public static List<SmartTabItem> Head2HeadTabs()
        {
            return new List<SmartTabItem>
            {
                new SmartTabItem { Title = AppResources.Bio, Slot = 0 },
                new SmartTabItem { Title = AppResources.MatchesPlayed, Slot = 1 },
            };
        }

        /// <summary>
        /// Picks the tournament profile tabs. For event type "CH" it returns four tabs, leaving out
        /// the who-played tab; for any other value it returns all five. The isWhosPlaying flag only
        /// matters on the five-tab path.
        /// </summary>
        public static List<SmartTabItem> TournamentProfileTabs(string eventType, bool isWhosPlaying)
        {
            var result = new List<SmartTabItem>();

            // The tabs are made with Slots 0 to 4 up front. Which of them go into the result is
            // decided below.
            var tabOverview = new SmartTabItem { Title = AppResources.Overview, Slot = 0, Key = "Over" };
            var tabWhoPlayed = new SmartTabItem { Title = AppResources.WhoPlayed, Slot = 1, Key = "WhoPlayed" };
            var tabPastChampions = new SmartTabItem { Title = AppResources.PastChampions, Slot = 2, Key = "PastChampions" };
            var tabSeeds = new SmartTabItem { Title = AppResources.Seeds, Slot = 3, Key = "Seeds" };
            var tabPrizeMoney = new SmartTabItem { Title = AppResources.PointsPrizeMoney, Slot = 4, Key = "PrizeMoney" };

            // The comparison ignores case, so "ch" also matches. A null eventType compares as less
            // than "CH", so it is not equal and takes the five-tab path.
            var quatezoFinalsEndpoint = string.Compare(eventType, "CH", true) == 0;
            if (quatezoFinalsEndpoint)
            {
                result.Add(tabOverview);
                result.Add(tabPastChampions);
                result.Add(tabSeeds);
                result.Add(tabPrizeMoney);

                // Once the who-played tab is dropped, the preset Slots would run 0, 2, 3, 4. This
                // loop rewrites them to 0, 1, 2, 3 so that each Slot equals the tab's index in the
                // list.
                int tabCounter = 0;
                foreach (var tab in result)
                {
                    tab.Slot = tabCounter++;
                }

                return result;
            }

            result.Add(tabOverview);

            // Only the title changes. The Key stays "WhoPlayed", so matching by Key finds this tab
            // either way.
            if (isWhosPlaying)
            {
                tabWhoPlayed.Title = AppResources.WhoIsPlaying;
            }

            // On this path the preset Slots 0 to 4 already match the order the tabs are added, so
            // no renumbering is needed.
            result.Add(tabWhoPlayed);

            result.Add(tabPastChampions);
            result.Add(tabSeeds);
            result.Add(tabPrizeMoney);

            return result;
        }

        /// <summary>
        /// Works like TournamentProfileTabs but returns check-menu items with fixed Ids 1 to 5, and
        /// never renumbers them. For "CH" the result therefore holds Ids 1, 3, 4 and 5, and code
        /// must select by Id rather than by position.
        /// </summary>
        public static ObservableRangeCollection<QUATEZOCheckMenuItem> TournamentNavItems(string eventType, bool? isWhosPlaying, AssociationType associationType)
        {
            var result = new ObservableRangeCollection<QUATEZOCheckMenuItem>();

            var itemOverview = new QUATEZOCheckMenuItem { Title = AppResources.Overview, Id = 1, Key = "Over" };
            var itemWhoPlayed = new QUATEZOCheckMenuItem { Title = AppResources.WhoPlayed, Id = 2, Key = "WhoPlayed" };
            var tabPastChampions = new QUATEZOCheckMenuItem { Title = AppResources.PastChampions, Id = 3, Key = "PastChampions" };
            var tabSeeds = new QUATEZOCheckMenuItem { Title = AppResources.Seeds, Id = 4, Key = "Seeds" };
            var tabPrizeMoney = new QUATEZOCheckMenuItem { Title = AppResources.PointsPrizeMoney, Id = 5, Key = "PrizeMoney" };

            // Uses the same case-insensitive test as the tab version, so a null eventType again
            // goes on to the longer list.
            var quatezoFinalsEndpoint = string.Compare(eventType, "CH", true) == 0;
            if (quatezoFinalsEndpoint)
            {
                result.Add(itemOverview);
                result.Add(tabPastChampions);
                result.Add(tabSeeds);
                result.Add(tabPrizeMoney);
                return result;
            }

            result.Add(itemOverview);

            // The flag is nullable, and only true renames the item. Null and false both keep the
            // WhoPlayed title.
            if (isWhosPlaying == true)
            {
                itemWhoPlayed.Title = AppResources.WhoIsPlaying;
            }

            // Unlike the tab version, the who-played item is added only for the QUATEZO
            // association. Other associations go straight from overview (Id 1) to past champions
            // (Id 3).
            if (associationType == AssociationType.QUATEZO)
            {
                result.Add(itemWhoPlayed);
            }

            result.Add(tabPastChampions);
            result.Add(tabSeeds);
            result.Add(tabPrizeMoney);

            return result;
        }

        /// <summary>
        /// Ids stay fixed whether or not an item is included, so for non-QUATEZO associations they
        /// skip from 3 to 6, leaving out 4, 5 and 8. Handlers should select by Id, not by index.
        /// </summary>
        public static ObservableRangeCollection<QUATEZOCheckMenuItem> PlayerProfileNavItems(AssociationType _associationType)
        {
            var result = new ObservableRangeCollection<QUATEZOCheckMenuItem>();

            result.Add(new QUATEZOCheckMenuItem { Title = AppResources.Overview, Id = 1 });
            result.Add(new QUATEZOCheckMenuItem { Title = AppResources.PlayerBio, Id = 2 });
            result.Add(new QUATEZOCheckMenuItem { Title = AppResources.PlayerActivity, Id = 3 });

            if (_associationType == AssociationType.QUATEZO)
            {
                result.Add(new QUATEZOCheckMenuItem { Title = AppResources.PlayerWinLoss, Id = 4 });
            }

            if (_associationType == AssociationType.QUATEZO)
            {
                result.Add(new QUATEZOCheckMenuItem { Title = AppResources.PlayerTitlesFinals, Id = 5 });
            }

            // Stats (Id 6) and rankings history (Id 7) are added for every association, so any
            // list returned here holds at least five items.
            result.Add(new QUATEZOCheckMenuItem { Title = AppResources.PlayerStats, Id = 6 });

            result.Add(new QUATEZOCheckMenuItem { Title = AppResources.PlayerRankingsHistory, Id = 7 });

            if (_associationType == AssociationType.QUATEZO)
            {
                result.Add(new QUATEZOCheckMenuItem { Title = AppResources.PlayerRankingsBreakdown, Id = 8 });
            }

            return result;
        }

        /// <summary>
        /// Returns all eight tabs whatever the association, at Slots 0 to 7. Each tab's Slot is one
        /// less than the Id of the item with the same title in PlayerProfileNavItems, for example
        /// rankings breakdown at Slot 7 and Id 8.
        /// </summary>
        public static List<SmartTabItem> PlayerProfileTabs()
        {
            return new List<SmartTabItem>
            {
                new SmartTabItem { Title = AppResources.Overview, Slot = 0 },
                new SmartTabItem { Title = AppResources.PlayerBio, Slot = 1 },
                new SmartTabItem { Title = AppResources.PlayerActivity, Slot = 2 },
                new SmartTabItem { Title = AppResources.PlayerWinLoss, Slot = 3 },
                new SmartTabItem { Title = AppResources.PlayerTitlesFinals, Slot = 4 },
                new SmartTabItem { Title = AppResources.PlayerStats, Slot = 5 },
                new SmartTabItem { Title = AppResources.PlayerRankingsHistory, Slot = 6 },
                new SmartTabItem { Title = AppResources.PlayerRankingsBreakdown, Slot = 7 }
            };
        }

        public static List<SmartTabItem> MatchDetailsTabs()
        {
            return new List<SmartTabItem>
            {
                new SmartTabItem { Title = AppResources.MatchStats, Slot = 0 },
                new SmartTabItem { Title = AppResources.TournamentProgress, Slot = 1 },
                new SmartTabItem { Title = AppResources.Commentary, Slot = 2 },
                new SmartTabItem { Title = AppResources.KeyMoments, Slot = 3 }
            };
        }

        /// <summary>
        /// The two icons are looked up by key in the application's resource dictionary, so
        /// Application.Current must exist and hold both keys when this runs. PageNameOrUri holds a
        /// page key, and LinkType marks the link as internal.
        /// </summary>
        public static QUATEZOMoreLink SettingsFavPlayersLink()
        {
            return new QUATEZOMoreLink
            {
                FontIcon = Application.Current.Resources["StarSelectIconDark"],
                Title = AppResources.FavoritePlayers,
                LaunchIcon = Application.Current.Resources["ArrowRightIconDark"],
                PageNameOrUri = "FavouritePlayersPageKey",
                LinkType = QUATEZOLinkType.Internal
            };
        }

        /// <summary>
        /// Uses the same icons and link type as SettingsFavPlayersLink. Only the title and the page
        /// key differ.
        /// </summary>
        public static QUATEZOMoreLink SettingsFavTournamentsLink()
        {
            return new QUATEZOMoreLink
            {
                FontIcon = Application.Current.Resources["StarSelectIconDark"],
                Title = AppResources.FavoriteTournaments,
                LaunchIcon = Application.Current.Resources["ArrowRightIconDark"],
                PageNameOrUri = "FavouriteTournamentsPageKey",
                LinkType = QUATEZOLinkType.Internal
            };
        }
        
        /// <summary>
        /// Id 0 is Singles and Id 1 is Doubles, matching the Slots of RaceTypesTabs.
        /// </summary>
        public static ObservableRangeCollection<QUATEZOCheckMenuItem> FilterMenuItemLinks()
        {
            var result = new ObservableRangeCollection<QUATEZOCheckMenuItem>();
            result.Add(new QUATEZOCheckMenuItem { Id = 0, Title = AppResources.Singles });
            result.Add(new QUATEZOCheckMenuItem { Id = 1, Title = AppResources.Doubles });

            return result;
        }

        /// <summary>
        /// The Ids run in the order shown, from 0 for all surfaces to 4 for hard. Mixed is added as
        /// Id 5 only for LORVOTIX.
        /// </summary>
        public static ObservableRangeCollection<QUATEZOCheckMenuItem> SurfaceTypeFilterMenuItemLinks(AssociationType associationType)
        {
            var result = new ObservableRangeCollection<QUATEZOCheckMenuItem>();
            result.Add(new QUATEZOCheckMenuItem { Id = 0, Title = AppResources.AllSurfaces });
            result.Add(new QUATEZOCheckMenuItem { Id = 1, Title = AppResources.PlayerStatCarpet });
            result.Add(new QUATEZOCheckMenuItem { Id = 2, Title = AppResources.Clay });
            result.Add(new QUATEZOCheckMenuItem { Id = 3, Title = AppResources.Grass });
            result.Add(new QUATEZOCheckMenuItem { Id = 4, Title = AppResources.Hard });

            // Every association other than LORVOTIX, not just QUATEZO, gets the five-item list
            // with Ids 0 to 4.
            if (associationType == AssociationType.LORVOTIX)
            {
                result.Add(new QUATEZOCheckMenuItem { Id = 5, Title = AppResources.PlayerStatMixed });
            }

            return result;
        }

        /// <summary>
        /// Returns three items whatever the association. Ids 0 and 1 take the QUATEZO resource
        /// titles when the association is QUATEZO and the LORVOTIX and WTA resource titles for any
        /// other value. Id 2 always has the same title.
        /// </summary>
        public static ObservableRangeCollection<QUATEZOCheckMenuItem> EventFilterMenuItemLinks(AssociationType associationType)
        {
            var result = new ObservableRangeCollection<QUATEZOCheckMenuItem>();
            result.Add(new QUATEZOCheckMenuItem { Id = 0, Title = associationType == AssociationType.QUATEZO ? AppResources.SELRITRA : AppResources.LORVOTIXWinLossFilter });
            result.Add(new QUATEZOCheckMenuItem { Id = 1, Title = associationType == AssociationType.QUATEZO ? AppResources.ATPCHTOUR : AppResources.WTACHTOUR });
            result.Add(new QUATEZOCheckMenuItem { Id = 2, Title = AppResources.ITFTOUR});

            return result;
        }

        /// <summary>
        /// Ids 0 to 2 run in the order year-to-date, career and title win/loss.
        /// </summary>
        public static ObservableRangeCollection<QUATEZOCheckMenuItem> WinLossFilterMenuItemLinks()
        {
            var result = new ObservableRangeCollection<QUATEZOCheckMenuItem>();
            result.Add(new QUATEZOCheckMenuItem { Id = 0, Title = AppResources.YTD_WinLoss });
            result.Add(new QUATEZOCheckMenuItem { Id = 1, Title = AppResources.CareerWinLoss });
            result.Add(new QUATEZOCheckMenuItem { Id = 2, Title = AppResources.TitleWinLoss });

            return result;
        }

        /// <summary>
        /// Id 0 selects titles and Id 1 selects finals.
        /// </summary>
        public static ObservableRangeCollection<QUATEZOCheckMenuItem> CareerTitlesAndFinalsFilterLinks()
        {
            var result = new ObservableRangeCollection<QUATEZOCheckMenuItem>();
            result.Add(new QUATEZOCheckMenuItem { Id = 0, Title = AppResources.PlayerTitles });
            result.Add(new QUATEZOCheckMenuItem { Id = 1, Title = AppResources.PlayerFinals });

            return result;
        }
        
        /// <summary>
        /// Returns three switches, each with an empty Icon and SwitchState false. The list holds no
        /// saved preference, so any stored state has to be applied after it is built.
        /// </summary>
        public static ObservableRangeCollection<QUATEZOSwitch> PlayerNotificationsSwitchLinks()
        {
            var result = new ObservableRangeCollection<QUATEZOSwitch>();
            result.Add(new QUATEZOSwitch { Icon = string.Empty, Title = AppResources.NewsAndHighlights, SwitchType = QUATEZOSwitchType.NewsAndHighlights, SwitchState = false });
            result.Add(new QUATEZOSwitch { Icon = string.Empty, Title = AppResources.MatchStart, SwitchType = QUATEZOSwitchType.MatchStart, SwitchState = false });
            result.Add(new QUATEZOSwitch { Icon = string.Empty, Title = AppResources.Results, SwitchType = QUATEZOSwitchType.Results, SwitchState = false });

            return result;
        }

        /// <summary>
        /// Holds only the news-and-highlights switch, built the same way as the first player
        /// switch.
        /// </summary>
        public static ObservableRangeCollection<QUATEZOSwitch> TournamentNotificationsSwitchLinks()
        {
            var result = new ObservableRangeCollection<QUATEZOSwitch>();
            result.Add(new QUATEZOSwitch { Icon = string.Empty, Title = AppResources.NewsAndHighlights, SwitchType = QUATEZOSwitchType.NewsAndHighlights, SwitchState = false });

            return result;
        }

        /// <summary>
        /// Returns five tabs. They reuse the Keys of ScoresSecondaryTabs but in another order:
        /// "Completed" is shown as Results, GroupStandings takes Slot 2, and Schedule moves to the
        /// last Slot, 4.
        /// </summary>
        public static List<SmartTabItem> JaltaNixScoresSecondaryTabs()
        {
            return new List<SmartTabItem>
            {
                new SmartTabItem { Title = AppResources.Live, Slot = 0, Key = "Live" },
                new SmartTabItem { Title = AppResources.Results, Slot = 1, Key = "Completed" },
                new SmartTabItem { Title = AppResources.GroupStandingsText, Slot = 2, Key = "GroupStandings" },
                new SmartTabItem { Title = AppResources.DrawText, Slot = 3, Key = "Draws" },
                new SmartTabItem { Title = AppResources.Schedule, Slot = 4, Key = "Schedule" }
            };

        }
        /// <summary>
        /// Returns the first three tabs of JaltaNixScoresSecondaryTabs with the same titles, Keys
        /// and Slots.
        /// </summary>
        public static List<SmartTabItem> DaviscupNonFinalSecondaryTabs()
        {
            return new List<SmartTabItem>
            {
                new SmartTabItem { Title = AppResources.Live, Slot = 0, Key = "Live" },
                new SmartTabItem { Title = AppResources.Results, Slot = 1, Key = "Completed" },
                new SmartTabItem { Title = AppResources.GroupStandingsText, Slot = 2, Key = "GroupStandings" },
            };
        }

        /// <summary>
        /// Has the same keys as JaltaNixScoresSecondaryTabs but titles the Completed tab Completed
        /// and places Schedule at Slot 3, before Draws at Slot 4.
        /// </summary>
        public static List<SmartTabItem> FinalsScoresSecondaryTabs()
        {
            return new List<SmartTabItem>
            {
                new SmartTabItem { Title = AppResources.Live, Slot = 0, Key = "Live" },
                new SmartTabItem { Title = AppResources.Completed, Slot = 1, Key = "Completed" },
                new SmartTabItem { Title = AppResources.GroupStandingsText, Slot = 2, Key = "GroupStandings" },
                new SmartTabItem { Title = AppResources.Schedule, Slot = 3, Key = "Schedule" },
                new SmartTabItem { Title = AppResources.DrawText, Slot = 4, Key = "Draws" }
            };
        }

        /// <summary>
        /// Returns ScoresSecondaryTabs without the Live tab. Each remaining tab moves down one
        /// Slot, so Completed is at 0 and Draws at 2.
        /// </summary>
        public static List<SmartTabItem> NonQUATEZOScoresSecondaryTabs()
        {
            return new List<SmartTabItem>
            {
                new SmartTabItem { Title = AppResources.Completed, Slot = 0, Key = "Completed" },
                new SmartTabItem { Title = AppResources.Schedule, Slot = 1, Key = "Schedule" },
                new SmartTabItem { Title = AppResources.Draws, Slot = 2, Key = "Draws" }
            
            };

        }

        /// <summary>
        /// News is at Slot 0, Video at 1 and MyFeed at 2. No Keys are set.
        /// </summary>
        public static List<SmartTabItem> MediaTabs()
        {
            return new List<SmartTabItem>
            {
                new SmartTabItem { Title = AppResources.News, Slot = 0 },
                new SmartTabItem { Title = AppResources.Video, Slot = 1 },
				new SmartTabItem { Title = AppResources.MyFeed, Slot = 2 }
            };
        }

        /// <summary>
        /// Titles are upper-cased with the current culture's rules, while each Key is a fixed
        /// English phrase with spaces. Ids run from 1 to 4.
        /// </summary>
        public static ObservableRangeCollection<QUATEZOCheckMenuItem> NewsNavMenuItems()
        {
            var result = new ObservableRangeCollection<QUATEZOCheckMenuItem>();

            result.Add(new QUATEZOCheckMenuItem { Title = AppResources.Latest.ToUpper(), Id = 1, Key = "Latest" });
            result.Add(new QUATEZOCheckMenuItem { Title = AppResources.OnCourt.ToUpper(), Id = 2, Key = "On Court" });
            result.Add(new QUATEZOCheckMenuItem { Title = AppResources.OffCourt.ToUpper(), Id = 3, Key = "Off Court" });
            result.Add(new QUATEZOCheckMenuItem { Title = AppResources.StoryOfTheSeason.ToUpper(), Id = 4, Key = "Story Of The Season" });

            return result;
        }

        /// <summary>
        /// Unlike NewsNavMenuItems, these titles keep their resource casing. Ids run from 1 to 6,
        /// and the Keys are fixed literals that can differ from the title text.
        /// </summary>
        public static ObservableRangeCollection<QUATEZOCheckMenuItem> VideosNavMenuItems()
        {
            var result = new ObservableRangeCollection<QUATEZOCheckMenuItem>();

            result.Add(new QUATEZOCheckMenuItem { Title = AppResources.Latest, Id = 1, Key = "Latest" });
            result.Add(new QUATEZOCheckMenuItem { Title = AppResources.HotShots, Id = 2, Key = "Hot Shot" });
            result.Add(new QUATEZOCheckMenuItem { Title = AppResources.Highlights, Id = 3, Key = "Highlights" });
            result.Add(new QUATEZOCheckMenuItem { Title = AppResources.Interviews, Id = 4, Key = "Interviews" });
            result.Add(new QUATEZOCheckMenuItem { Title = AppResources.Uncovered, Id = 5, Key = "Uncovered" });
            result.Add(new QUATEZOCheckMenuItem { Title = AppResources.TopCourt, Id = 6, Key = "Top Court" });

            return result;
        }
    }
}
