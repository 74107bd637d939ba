/*
 * Switches the styling of a two-button segment control and shows or hides the LiveDesc panel as
 * list items appear. The scroll handler stores the scrolled list in the shared listView field and
 * subscribes it to item-appearing events once it has moved past 10 units. SetSegmentControl
 * unsubscribes that list, so panel toggling resumes only after the next such scroll. Android
 * toggles the panel's visibility, and other platforms animate its height and opacity.
 */
using SelriTra.Extensions;
using SelriTra.Features.Config;
using SelriTra.Features.Rankings.Models;
using SelriTra.Framework;
using SelriTra.Framework.IoC;
using SelriTra.Models;
using SelriTra.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelriTra.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace SelriTra.Features.Rankings
{
    public partial class RankingsPage : ContentBasePage
    {
        /// <summary>
        /// Index 0 marks the official button as selected and 1 marks the live button. Any other
        /// value changes no styling, but the handler is still detached.
        /// </summary>
        public void SetSegmentControl(int currentIndex)
        {
            if (listView != null)
            {
                // Removing the handler here means panel toggling stays off until
                // RankingsListTemplate_ItemScrolling subscribes it again.
                listView.ItemAppearing -= ListviewItemAppearing;
            }
            if (currentIndex == 0)
            {
                this.RankingsSegmentControl.TabIndex = 0;
                this.OfficialBtn.Style = (Style)Resources["SelectedButtonStyle"];
                this.OfficialBtn.BorderColor = Color.FromHex("#d9dbde");
                this.LiveBtn.Style = (Style)Resources["UnSelectedButtonStyle"];
                this.LiveBtn.BorderColor = Color.Transparent;
                this.RankingsSegmentControl.BorderColor = Color.FromHex("#d9dbde");
            }
            else if (currentIndex == 1)
            {
                this.RankingsSegmentControl.TabIndex = 1;
                this.OfficialBtn.Style = (Style)Resources["UnSelectedButtonStyle"];
                this.OfficialBtn.BorderColor = Color.Transparent;
                this.LiveBtn.Style = (Style)Resources["SelectedButtonStyle"];
                this.LiveBtn.BorderColor = Color.FromHex("#d9dbde");
                this.RankingsSegmentControl.BorderColor = Color.FromHex("#d9dbde");
            }
        }

        /// <summary>
        /// This is an async void event handler, so the awaited animations finish after the event
        /// has returned.
        /// </summary>
        async void ListviewItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var liveRanking = e.Item as PlayerLiveRanking;
            int index;
            if (liveRanking != null)
            {
                index = liveRankings.IndexOf(liveRanking);
            }
            else
            {
                var officialRanking = e.Item as PlayerRanking;
                if (officialRanking != null)
                    index = (availableRankingsFull?.Data?.Rankings.Players.IndexOf(officialRanking)).GetValueOrDefault();
            }

            if ((sender as ListView).IsRefreshing == true)
            {
                return;
            }
            // An index of 0 or less returns early, so the first row appearing never changes the
            // panel.
            if (e.ItemIndex <= 0) return;
            Console.WriteLine("itemIndex {0}", e.ItemIndex);
            // The appearing index decides the panel's state. Item 11 appearing collapses it, while
            // item 5 appearing restores it.
            if (e.ItemIndex > 10)
            {
                if (Device.RuntimePlatform == "Android")
                {
                    LiveDesc.IsVisible = false;
                }
                else
                {
                    // The collapse runs only while the requested height is nonzero. The height
                    // change takes 100 ms and the fade takes 300 ms, and both run at once.
                    if (LiveDesc.HeightRequest != 0)
                    {
                        await Task.WhenAll(LiveDesc.HeightTo(0, 100, easing: Easing.CubicIn), LiveDesc.FadeTo(0, 300));
                    }
                }
            }
            else
            {
                if (Device.RuntimePlatform == "Android")
                {
                    LiveDesc.IsVisible = true;
                }
                else
                {
                    // The panel expands only from a zero requested height. Its margin is set first
                    // so the panel grows with its padding in place.
                    if (LiveDesc.HeightRequest == 0)
                    {
                        LiveDesc.Margin = new Thickness(20, 10);
                        if (AppConfig.PreferredFont == SelriTra.Models.Enums.PreferredFont.Default)
                        {
                            // Because this branch runs only off Android, the inner platform test
                            // gives 150 as well, so every language gets 150 here.
                            int liveDescHeightRequest = App.CurrentSettings.CurrentLanguage.Equals("en")
                                ? 150
                                : Device.RuntimePlatform == "Android" ? 180 : 150;
                            await Task.WhenAll(LiveDesc.HeightTo(liveDescHeightRequest, 100, easing: Easing.CubicIn), LiveDesc.FadeTo(1, 300));
                        }
                        else
                        {
                            // With a non-default font, the height change to 100 finishes before
                            // the fade starts, rather than both running together.
                            await LiveDesc.HeightTo(100, 150, easing: Easing.SinIn);
                            await LiveDesc.FadeTo(1, 300);
                        }
                    }
                }
            }
        }

        private void RankingsListTemplate_LiveRankingFilterTapped(object sender, EventArgs e)
        {
        }

        private void RankingsListTemplate_ItemScrolling(object sender, ScrolledEventArgs e)
        {
            // Removing the handler before adding it keeps each list subscribed once, however many
            // scroll events go past 10.
            if (e.ScrollY > 10)
            {
                listView = sender as ListView;
                listView.ItemAppearing -= ListviewItemAppearing;
                listView.ItemAppearing += ListviewItemAppearing;
            }
        }
    }
}
