/*
 * Builds a row of tappable round tabs, one framed label per draw item, and marks one of them as
 * selected. SetData and SetTeamData fill RoundStack only while it is empty; once it has children,
 * later calls only move the highlight through SetSelectedItem, so the items from the first filled
 * call decide the tabs. A tap raises OnRoundTapped with the tapped Frame as sender and that tab's
 * position. The normal look uses the TinyTextColor resource and the selected look uses
 * QUATEZOWhite.
 */
using SelriTra.Features.Scores;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SelriTra.Features.Scores.Models;
using Xamarin.Forms;

namespace SelriTra.Controls
{
    public partial class DrawPageHeaderControl : Grid
    {
        /// <summary>
        /// Holds the index most recently passed in, set even when the tabs are first built.
        /// </summary>
        public int SelectedItemIndex { get; set; }
        /// <summary>
        /// The int argument is the tapped tab's zero-based position among the items.
        /// </summary>
        public event EventHandler<int> OnRoundTapped;

        public DrawPageHeaderControl()
        {
            InitializeComponent();
        }

        internal void SetData(ObservableCollection<DrawCollection> drawCollection, int currentIndex)
        {
            SelectedItemIndex = currentIndex;
            // A non-empty stack means the tabs already exist, so the new collection is ignored
            // even if its length differs, and only the highlight moves.
            if (!RoundStack.Children.Any())
            {
                // A null or empty collection adds nothing, so the next call tries to build again.
                if (drawCollection != null && drawCollection.Any())
                {
                    for (var index = 0; index < drawCollection.Count; index++)
                    {
                        var drawItem = drawCollection[index];
                        var roundFrame = new Frame
                        {
                            Style = Resources["FrameStyle"] as Style,
                        };
                        var label = new Label
                        {
                            Text = drawItem.ShortName,
                            Style = Resources["RoundLabelStyle"] as Style,
                        };
                        roundFrame.BorderColor = (Color)Application.Current.Resources["TinyTextColor"];
                        // TabIndex stores the position for the tap handler; the third item gets 2.
                        roundFrame.TabIndex = index;
                        // A currentIndex outside the list highlights no tab on this first build.
                        if (index == currentIndex)
                        {
                            var color = (Color)Application.Current.Resources["QUATEZOWhite"];
                            label.TextColor = roundFrame.BorderColor = color;
                        }

                        roundFrame.Content = label;
                        RoundStack.Children.Add(roundFrame);

                        roundFrame.GestureRecognizers.Add(new TapGestureRecognizer
                        {
                            Command = new Command((drawItem) =>
                            {
                                // Reads TabIndex when the tap happens, not when the handler is
                                // made.
                                OnRoundTapped?.Invoke(roundFrame, roundFrame.TabIndex);
                            })
                        });
                    };
                }
            }
            else
            {
                SetSelectedItem(currentIndex);
            }
        }

        /// <summary>
        /// On the first build the highlight is chosen by matching the short name, while later calls
        /// ignore the name and use currentIndex.
        /// </summary>
        internal void SetTeamData(string teamDrawRoundName, int currentIndex, List<DrawRound> drawRounds = null)
        {
            SelectedItemIndex = currentIndex;
            if (!RoundStack.Children.Any())
            {
                if (drawRounds != null && drawRounds.Any())
                {
                    drawRounds.ForEach(drawItem =>
                    {
                        var roundFrame = new Frame
                        {
                            Style = Resources["FrameStyle"] as Style,
                        };
                        var label = new Label
                        {
                            Text = drawItem.ShortName,
                            Style = Resources["RoundLabelStyle"] as Style,
                        };
                        roundFrame.BorderColor = (Color)Application.Current.Resources["TinyTextColor"];
                        // String.Equals is an ordinal, case-sensitive match, so every item with
                        // that short name is highlighted, and a null name highlights none.
                        if (teamDrawRoundName != null && teamDrawRoundName.Equals(drawItem.ShortName))
                        {
                            var color = (Color)Application.Current.Resources["QUATEZOWhite"];
                            label.TextColor = roundFrame.BorderColor = color;
                        }

                        roundFrame.Content = label;
                        RoundStack.Children.Add(roundFrame);

                        // IndexOf finds the first item equal to this one, so equal items in the
                        // list all report the first one's position.
                        var currentIndex = drawRounds.IndexOf(drawItem);
                        roundFrame.GestureRecognizers.Add(new TapGestureRecognizer
                        {
                            Command = new Command((drawItem) =>
                            {
                                OnRoundTapped?.Invoke(roundFrame, currentIndex);
                            })
                        });
                    });
                }
            }
            else
            {
                SetSelectedItem(currentIndex);
            }
        }

        public void SetSelectedItem(int selectedItemIndex)
        {
            SelectedItemIndex = selectedItemIndex;
            // Resets every tab to the normal color first, so only one stays highlighted
            // afterwards.
            RoundStack.Children.ToArray().ToList().ForEach(frameItem =>
            {
                // Expects each child to be a Frame whose content is a Label, as the build methods
                // create.
                var currentFrame = frameItem as Frame;
                var currentLabel = currentFrame.Content as Label;
                var color = (Color)Application.Current.Resources["TinyTextColor"];
                currentLabel.TextColor = currentFrame.BorderColor = color;
            });

            // An index outside the tab count, or an empty stack, throws
            // ArgumentOutOfRangeException here after all tabs have already been reset.
            var selected = RoundStack.Children.ToList()[selectedItemIndex];

            if (selected is Frame currentFrame)
            {
                var currentLabel = currentFrame.Content as Label;
                var color = (Color)Application.Current.Resources["QUATEZOWhite"];
                currentLabel.TextColor = currentFrame.BorderColor = color;
            }
        }
    }
}
