/*
 * Renders a dialog with a circular progress indicator, the bold numeric progress value and a
 * "View" button that navigates to the company-profile page. The tree is built by hand with
 * RenderTreeBuilder: a MudDialog wraps a MudContainer, whose child content holds the circle, the
 * text and the button in that order. The button stays disabled until the Progress parameter
 * reaches 100, and this is re-checked on every render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using RaldaTor;
using RaldaTor.Services.ClientRaldaTor;

namespace RaldaTor.AuthPages.Components.Dialog.ServiceDialog
{

    public class Loading: ComponentBase
    {
        /// <summary>
        /// The same value drives the circle (cast to double), the printed number and the button's
        /// disabled state.
        /// </summary>
        [Parameter] public int Progress { get; set; }
        [Inject] private NavigationManager navigationManager {  get; set; }
        [CascadingParameter] private MudDialogInstance MudDialog { get; set; } = new();
        [Inject] private IClientCompanyProfileService profileService {  get; set; }

        bool loading;
        bool isDisable;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // This is recomputed on each render, so a parent that raises Progress re-enables the
            // button: 99 gives disabled, 100 or more gives enabled.
            isDisable = Progress < 100;

            builder.OpenComponent<MudDialog>(0);
            builder.AddComponentParameter(1, "Class", "px-10");
            builder.AddComponentParameter(2, "Style", "border-radius: 15px;");
            builder.AddAttribute(3, "DialogContent", (RenderFragment)(dialogContent =>
            {
                dialogContent.OpenComponent<MudContainer>(4);
                dialogContent.AddComponentParameter(5, "Class", "d-flex flex-column align-center justify-center");
                dialogContent.AddAttribute(6, "ChildContent", (RenderFragment)(container =>
                {
                    container.OpenComponent<MudProgressCircular>(7);
                    container.AddComponentParameter(8, "Value", (double)Progress);
                    container.AddComponentParameter(9, "Color", Color.Primary);
                    // This is only a local fragment; nothing is emitted until AddContent inserts
                    // it after the circle.
                    RenderFragment progressText = progress =>
                    {
                        progress.OpenComponent<MudText>(11);
                        progress.AddComponentParameter(12, "Typo", Typo.subtitle1);
                        progress.AddComponentParameter(13, "Color", Color.Dark);
                        progress.AddAttribute(14, "ChildContent", (RenderFragment)(text =>
                        {
                            text.OpenElement(15, "b");
                            text.AddContent(16, Progress);
                            text.CloseElement();
                        }));
                        progress.CloseComponent();
                    };
                    // Because the circle is closed before progressText is added, the text renders
                    // as a sibling after the circle, not inside it.
                    container.CloseComponent();
                    // Sequence 10 keeps this builder's numbers ascending (7, 8, 9, 10, 17, 18…),
                    // since the fragment's own frames live in a separate region.
                    container.AddContent(10, progressText);
                    container.AddMarkupContent(17, "\n            ");
                    container.OpenComponent<MudButton>(18);
                    container.AddComponentParameter(19, "Disabled", isDisable);
                    container.AddComponentParameter(20, "Color", Color.Primary);
                    container.AddComponentParameter(21, "Variant", Variant.Filled);
                    // NavigationManager resolves the relative path against the app's base URI.
                    container.AddComponentParameter(22, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => navigationManager.NavigateTo("company-profile")));
                    container.AddAttribute(23, "ChildContent", (RenderFragment)(button =>
                    {
                        button.AddContent(24, "View");
                    }));
                    container.CloseComponent();
                }));
                dialogContent.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
