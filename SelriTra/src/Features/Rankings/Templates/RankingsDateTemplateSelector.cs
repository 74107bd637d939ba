/*
 * Picks the row template for ranking items shown in a grouped ListView, choosing by the item's
 * runtime type, its HasAds flag and, for live player rankings, whether a partner is set. Each
 * typed branch reads the container's ItemsSource as a list of groups of that same item type. It
 * returns the chosen template only when that list has at least one group; otherwise it returns a
 * new empty DataTemplate. The template properties are assigned from outside and are returned
 * unchanged.
 */
using System.Collections.Generic;
using SelriTra.Features.Rankings.Models;
using SelriTra.Models;
using SelriTra.Utils;
using Xamarin.Forms;

namespace SelriTra.Features.Rankings.Templates
{
    public class RankingsDateTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Returned for PlayerRanking rows whose HasAds is false.
        /// </summary>
        public DataTemplate PlayerRankTemplate { get; set; }
        public DataTemplate TeamRankTemplate { get; set; }
        /// <summary>
        /// Despite its name, returned for PlayerLiveRanking items that have a LiveRankingsPartner
        /// and no ads.
        /// </summary>
        public DataTemplate TeamLiveRankTemplate { get; set; }
        public DataTemplate LiveRankTemplate { get; set; }
        /// <summary>
        /// Shared ad row template, returned for any of the three ranking types when HasAds is true,
        /// ahead of every other template for that type.
        /// </summary>
        public DataTemplate PlayerRankingsAdTemplate { get; set; }

        public RankingsDateTemplateSelector()
        {
        }


        /// <summary>
        /// Type tests run in the order PlayerRanking, TeamRanking, PlayerLiveRanking; an item
        /// matching none of them falls through to an empty DataTemplate at the end.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is PlayerRanking)
            {
                if ((item as PlayerRanking).HasAds)
                {
                    // Requires the container to be a ListView whose ItemsSource is a
                    // List<GroupedList<string, PlayerRanking>>. Every branch repeats the same
                    // Count > 0 test, so a list with zero groups yields an empty template instead
                    // of a real one.
                    if (((List<GroupedList<string, PlayerRanking>>)(container as ListView).ItemsSource).Count > 0)
                    {
                        return PlayerRankingsAdTemplate;
                    }
                    else
                    {
                        return new DataTemplate();
                    }
                }
                else
                {
                    if (((List<GroupedList<string, PlayerRanking>>)(container as ListView).ItemsSource).Count > 0)
                    {
                        return PlayerRankTemplate;
                    }
                    else
                    {
                        return new DataTemplate();
                    }
                }
            }
            else if (item is TeamRanking)
            {
                if ((item as TeamRanking).HasAds)
                {
                    // Here ItemsSource must hold grouped TeamRanking lists, so one selector can
                    // serve a list of any of the three ranking types.
                    if (((List<GroupedList<string, TeamRanking>>)(container as ListView).ItemsSource).Count > 0)
                    {
                        return PlayerRankingsAdTemplate;
                    }
                    else
                    {
                        return new DataTemplate();
                    }
                }
                else
                {
                    if (((List<GroupedList<string, TeamRanking>>)(container as ListView).ItemsSource).Count > 0)
                    {
                        return TeamRankTemplate;
                    }
                    else
                    {
                        return new DataTemplate();
                    }
                }



            }
            else if (item is PlayerLiveRanking)
            {
                // A non-null partner switches the non-ad row to TeamLiveRankTemplate, while HasAds
                // is still checked first and takes priority.
                if ((item as PlayerLiveRanking).LiveRankingsPartner != null)
                {
                    if ((item as PlayerLiveRanking).HasAds)
                    {
                        if (((List<GroupedList<string, PlayerLiveRanking>>)(container as ListView).ItemsSource).Count > 0)
                        {
                            return PlayerRankingsAdTemplate;
                        }
                        else
                        {
                            return new DataTemplate();
                        }
                    }
                    else
                    {
                        if (((List<GroupedList<string, PlayerLiveRanking>>)(container as ListView).ItemsSource).Count > 0)
                        {
                            return TeamLiveRankTemplate;
                        }
                        else
                        {
                            return new DataTemplate();
                        }
                    }
                }
                else
                {
                    if ((item as PlayerLiveRanking).HasAds)
                    {
                        if (((List<GroupedList<string, PlayerLiveRanking>>)(container as ListView).ItemsSource).Count > 0)
                        {
                            return PlayerRankingsAdTemplate;
                        }
                        else
                        {
                            return new DataTemplate();
                        }
                    }
                    else
                    {
                        // Plain live row, reached only with no partner, no ads and at least one
                        // group present.
                        if (((List<GroupedList<string, PlayerLiveRanking>>)(container as ListView).ItemsSource).Count > 0)
                        {
                            return LiveRankTemplate;
                        }
                        else
                        {
                            return new DataTemplate();
                        }
                    }
                    
                }
            }

            // Reached only when the item is none of the three ranking types.
            return new DataTemplate();
        }
    }
}
