// Stand-in for Rg.Plugins.Popup.Services.PopupNavigation: the stack of popup pages shown over the app (bottom first).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        public static PopupNavigationStack Instance { get; } = new PopupNavigationStack();
    }

    // Nothing is animated here, so `animate` is ignored.
    public class PopupNavigationStack
    {
        readonly List<PopupPage> stack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack => stack;

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            if (stack.Contains(page))
                throw new InvalidOperationException("The page has been pushed already. Pop or remove the page before to push it again");

            // Parented to the application like a shown page, so bindings, resources and DynamicResource resolve.
            page.Parent = Application.Current;
            stack.Add(page);
            page.SendAppearing();
            // Nothing is put on screen and the task is already complete, whereas the library's
            // PushAsync hands the page to the platform and its task ends once the page is shown.
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            if (stack.Count == 0)
                throw new InvalidOperationException("No Page in PopupStack");

            return RemovePageAsync(stack[stack.Count - 1], animate);
        }

        public async Task PopAllAsync(bool animate = true)
        {
            if (stack.Count == 0)
                throw new InvalidOperationException("No Page in PopupStack");

            foreach (var page in stack.AsEnumerable().Reverse().ToList())
                await RemovePageAsync(page, animate);
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
                throw new ArgumentNullException(nameof(page));
            if (!stack.Remove(page))
                throw new InvalidOperationException("The page has not been pushed yet or has been removed already");

            page.SendDisappearing();
            page.Parent = null;
            return Task.CompletedTask;
        }
    }
}
