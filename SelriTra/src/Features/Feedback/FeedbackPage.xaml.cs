/*
 * Collects an email address, name and message from a form, validates them, and sends them through
 * a feedback service. The submit handler validates the entries, builds a UserFeedback request from
 * their text, and on a non-empty service response shows a success message in the activity grid and
 * hides a sub-grid. The activity grid's busy flag is the shared state that blocks overlapping
 * submissions, and it is cleared on every path. The close button is wired up once the template is
 * applied, and it clears the inputs before navigating back.
 */
using SelriTra.Features.Localization;
using SelriTra.Models.Enums;
using SelriTra.Pages;
using SelriTra.Utils;
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Feedback
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedbackPage : ContentBasePage
    {
        private readonly IFeedbackService _feedbackService;

        public FeedbackPage()
        {
            InitializeComponent();
            // The service is resolved once per page instance and reused for every submission.
            _feedbackService = ServiceLocator.Instance.Resolve<IFeedbackService>();
            telemetryService.TrackEvent("screenView", "screenName", "More/Feedback");
        }

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Template children such as the header bar only exist after the control template is
            // applied, so the close button and title are wired here rather than in the
            // constructor.
            LoadNavigationMenu();
        }

        private void LoadNavigationMenu()
        {
            var headerBar = GetTemplateChild("BasicNavigationControlTemplateName") as Headers.BasicNavigationControlTemplate;
            headerBar.FindByName<Button>("CloseBtn").Clicked += Backbtn_Clicked;
            headerBar.FindByName<Label>("TitleName").Text = AppResources.Feedback;
        }

        private async void Backbtn_Clicked(object sender, EventArgs e)
        {
            // Clearing the inputs before leaving means this page instance shows an empty form if
            // it is displayed again.
            EmailEntry.Text = null;
            UserNameEntry.Text = null;
            PledgeEditor.Text = null;
            await OnBackPress();
        }

        private bool IsNotEmail(string emailString)
        {
            // Returns true when the whole string matches the address pattern, ignoring case; \A
            // and \Z anchor the match so any extra surrounding text fails, and Validate negates
            // the result to flag a bad address.
            return Regex.IsMatch(emailString,
                  @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z",
                  RegexOptions.IgnoreCase);
        }

        private bool Validate()
        {
            // Hiding every error label first stops a message from an earlier attempt staying
            // visible after the field is corrected.
            EmailErrorLabel.IsVisible = UserNameErrorLabel.IsVisible = MessageErrorLabel.IsVisible = false;

            if (string.IsNullOrEmpty(EmailEntry.Text))
            {
                EmailErrorLabel.Text = AppResources.EmailEmptyMsg;
                EmailErrorLabel.IsVisible = true;
            }
            else if (!IsNotEmail(EmailEntry.Text))
            {
                EmailErrorLabel.Text = AppResources.EmailAddressMsg;
                EmailErrorLabel.IsVisible = true;
            }

            if (string.IsNullOrEmpty(UserNameEntry.Text))
            {
                UserNameErrorLabel.Text = AppResources.UserEmptyMsg;
                UserNameErrorLabel.IsVisible = true;
            }

            if (string.IsNullOrEmpty(PledgeEditor.Text))
            {
                MessageErrorLabel.Text = AppResources.MessageEmptyMsg;
                MessageErrorLabel.IsVisible = true;
            }

            // All three fields are checked before returning, so every error shows at once. For
            // example, an empty email and an empty message with a name filled in leave two labels
            // visible, and the method returns false.
            return !MessageErrorLabel.IsVisible && !UserNameErrorLabel.IsVisible && !EmailErrorLabel.IsVisible;
        }

        private async void OnSubmitTapped(object sender, EventArgs e)
        {
            // Taps are ignored while a submission is in progress.
            if (ActivityStatusGridName.IsBusy)
            {
                return;
            }

            ActivityStatusGridName.IsBusy = true;
            ActivityStatusGridName.ShowMessage = false;

            try
            {
                if (Validate())
                {
                    var requestObj = new UserFeedback()
                    {
                        Email = EmailEntry.Text,
                        Name = UserNameEntry.Text,
                        Message = PledgeEditor.Text
                    };

                    var response = await _feedbackService.SubmitFeedbackAsync(requestObj);
                    // A null or empty response counts as a failure. The early return still runs
                    // the finally block, which clears the busy flag.
                    if (string.IsNullOrEmpty(response))
                    {
                        await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                        return;
                    }
                    ActivityStatusGridName.Message = AppResources.FeedbackSuccessMessage;
                    ActivityStatusGridName.MessageType = MessageTypes.InformationMsg;
                    ActivityStatusGridName.ShowMessage = true;
                    FeedBackSubGridName.IsVisible = false;
                    telemetryService.TrackEvent("appClick", "selectedItem", "More/Feedback_submit");
                }                
            }
            catch (Exception exec)
            {
                await OpenErrorPopup(MessageTypes.ErrorMsg, AppResources.ErrorMsg, false);
                telemetryService.TrackException(exec);
            }
            finally
            {
                // Runs after success, after the empty-response return and after any exception.
                ActivityStatusGridName.IsBusy = false;
            }
        }
    }
}
