/*
 * Shows a business-picker dialog whose content is a dropdown of fixed business names and whose
 * actions are Cancel and Select. Cancel dismisses the hosting dialog. Select calls OpenDialog,
 * which closes this dialog and, depending on ServiceId, opens a follow-up profile dialog through
 * the injected dialog service. The cascaded dialog instance must be present for Cancel and Close
 * to act on the real dialog.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;

namespace RaldaTor.AuthPages.Components.Dialog.ServiceDialog
{
    public class BizSelectionDialog : ComponentBase
    {
        /// <summary>
        /// Chooses which follow-up dialog OpenDialog opens, and is passed on to that dialog as its
        /// own ServiceId parameter.
        /// </summary>
        [Parameter]
        public int ServiceId { get; set; }

        [Inject]
        private IDialogService dialog { get; set; }

        /// <summary>
        /// Supplied by the enclosing MudBlazor dialog host; the default instance only stands in
        /// until a cascaded value is assigned.
        /// </summary>
        [CascadingParameter]
        private MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();

        /// <summary>
        /// Builds the markup by hand, with content and action areas passed as RenderFragment
        /// parameters; the sequence numbers stay fixed so the renderer can diff frames between
        /// renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MudDialog>(0);
            __builder.AddComponentParameter(1, "Class", "py-2 px-10");
            __builder.AddComponentParameter(2, "Style", "border-radius: 15px;");
            __builder.AddAttribute(3, "DialogContent", (RenderFragment)(__builder2 =>
            {
                // The dropdown's items are hard-coded strings, so the list does not change with
                // ServiceId.
                __builder2.OpenComponent<MudSelect<string>>(4);
                __builder2.AddComponentParameter(5, "Label", "Business");
                __builder2.AddAttribute(6, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<MudSelectItem<string>>(7);
                    __builder3.AddComponentParameter(8, "Value", "Sunrise Orchard");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(9, "\n            ");
                    __builder3.OpenComponent<MudSelectItem<string>>(10);
                    __builder3.AddComponentParameter(11, "Value", "Harbor Bistro");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(12, "\n            ");
                    __builder3.OpenComponent<MudSelectItem<string>>(13);
                    __builder3.AddComponentParameter(14, "Value", "Add new Business");
                    // This last item renders an icon followed by its label as custom child
                    // content, rather than only its Value text.
                    __builder3.AddAttribute(15, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        __builder4.OpenComponent<MudIcon>(16);
                        __builder4.AddComponentParameter(17, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>");
                        __builder4.AddComponentParameter(18, "Class", "pr-3");
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(19, "Add new Business\n            ");
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
            }));
            __builder.AddAttribute(20, "DialogActions", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<MudButton>(21);
                __builder2.AddComponentParameter(22, "Variant", Variant.Text);
                // Cancel ends the dialog through the cascaded instance without opening anything
                // else.
                __builder2.AddComponentParameter(23, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MudDialog.Cancel()));
                __builder2.AddAttribute(24, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.AddContent(25, "Cancel");
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(26, "\n        ");
                __builder2.OpenComponent<SubmitButton>(27);
                __builder2.AddComponentParameter(28, "className", "submit-btn");
                __builder2.AddComponentParameter(29, "button_name", "Select");
                // Select always passes business id 1, whatever item is chosen in the dropdown.
                __builder2.AddComponentParameter(30, "OnClick", EventCallback.Factory.Create(this, () => OpenDialog(1)));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }

        /// <summary>
        /// Closes this dialog before the switch, so every call dismisses it. Only ServiceId 1 opens
        /// CProfileDialog; with ServiceId 1 and BizId 1, it receives ServiceId=1 and BusinessId=1.
        /// Any other ServiceId just closes.
        /// </summary>
        private void OpenDialog(int BizId)
        {
            MudDialog.Close();
            switch (ServiceId)
            {
                case 1:
                    var parameters1 = new DialogParameters();
                    parameters1.Add("ServiceId", ServiceId);
                    parameters1.Add("BusinessId", BizId);
                    // The follow-up dialog is at most small width, shows a close button and closes
                    // on Escape.
                    var options1 = new DialogOptions
                    {
                        MaxWidth = MaxWidth.Small,
                        CloseButton = true,
                        CloseOnEscapeKey = true,

                    };
                    // Shown with an empty title.
                    dialog.ShowAsync<CProfileDialog>("", parameters1, options1);
                    break;
            }
        }
    }
}
