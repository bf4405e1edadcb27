/*
 * Lets a signed-in client pick one of their businesses, or start adding a new one, before going on
 * to the dashboard. OnInitializedAsync loads the business list from the business service and reads
 * the user's email claim. BuildRenderTree shows a welcome line, a select and a submit button; the
 * select offers a disabled placeholder (0), one entry per business (its Id) and an add entry (-1).
 * HandleSubmit branches on selectedBizId, which the select's ValueChanged callback keeps current:
 * a positive Id stores that business locally and goes to the dashboard, -1 opens the add-business
 * dialog, and anything else shows a warning.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using RaldaTor.AuthPages.Components.Dialog.ServiceDialog;
using RaldaTor.Layout;
using RaldaTor.Services.ClientAuthService;
using RaldaTor.Services.ClientBusinessService;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Utilities;

namespace RaldaTor.AuthPages.Dashboard.Businesses
{
    /// <summary>
    /// Only users in the CLIENT role can reach this route, and the page renders inside
    /// AuthMainLayout.
    /// </summary>
    [Layout(typeof(AuthMainLayout))]
	[Authorize(Roles = "CLIENT")]
    [Route("/business-selection")] 
    public class BusinessSelection : ComponentBase
    {
        [Inject] private IDialogService dialog { get; set; } = default!;
        [Inject] private ILocalStorageService LocalStorageService { get; set; } = default!;
        [Inject] private IClientAuthService ClientAuthService { get; set; } = default!;
        [Inject] private NavigationManager NavigationManager { get; set; } = default!;
        [Inject] private ModifiedSnackBar ModifiedSnackBar { get; set; } = default!;
        [Inject] private AuthenticationStateProvider AuthStateProvider { get; set; } = default!;
        [Inject] private IClientBusinessServices bizService { get; set; } = default!;

        /// <summary>
        /// Filled once in OnInitializedAsync. Until that call returns, the select shows only the
        /// placeholder and the add entry.
        /// </summary>
        List<GetBizDTO> myBusinesses = new();
        /// <summary>
        /// The select's current value. 0 is the placeholder, -1 is the add entry, and positive
        /// values are business Ids, so HandleSubmit can tell real businesses apart only while their
        /// Ids are positive.
        /// </summary>
        private int selectedBizId;
        /// <summary>
        /// Shown after WELCOME. It starts empty, so a render that happens before initialization
        /// finishes shows no address.
        /// </summary>
        private string email = string.Empty;
        private bool isRender;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Page-scoped CSS written as raw markup. It targets MudBlazor's outlined input classes
            // to give the select box a white, rounded background.
            builder.AddMarkupContent(0, "<style>\n    .btn-submit:hover {\n        background-color: #060817 !important;\n    }\n\n    .mud-input.mud-input-outlined {\n        background: white !important;\n        border-radius: 5px !important;\n    }\n\n    .mud-input.mud-input-outlined.mud-input-adorned-end {\n        background: white !important;\n        border-radius: 5px !important;\n    }\n</style>\n\n\n");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "data-aos", "fade-down");
            builder.AddAttribute(3, "class", "mt-0 mt-sm-0");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "d-flex justify-content-center mt-sm-10 pb-10");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "d-flex flex-column justify-content-center col-12 col-md-6 pt-8 pb-8");
            builder.AddAttribute(8, "style", "background-color: white; border-radius: 15px;");
            builder.AddMarkupContent(9, "<div class=\"d-flex justify-content-center mt-5 mb-5 \"><img src=\"/images/logo.png\" width=\"160\" height=\"145\"></div>\n\n    ");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "d-flex justify-content-center mt-sm-10 pb-10");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "d-flex flex-column justify-content-center col-12");

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "d-flex px-sm-10 justify-content-center flex-column mb-7");
            builder.AddAttribute(16, "style", "word-wrap: break-word");
            builder.OpenComponent<MudText>(17);
            builder.AddComponentParameter(18, "Typo", Typo.h4);
            builder.AddComponentParameter(19, "Class", "fw-bold text-center");
            builder.AddComponentParameter(20, "Style", "letter-spacing: .5px; font-size: 21px!important; z-index: 5; color: #101642!important ; font-family: 'Poppins'!important; font-weight: 500!important; border-bottom: 1px solid #DDFFCD; padding-bottom: 18px;");
            builder.AddAttribute(21, "ChildContent", (RenderFragment)(welcome =>
            {
                welcome.AddMarkupContent(22, "\n                    WELCOME,<br> ");
                welcome.AddContent(23, email);
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(24, "\n\n            ");

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "d-flex px-sm-10 px-5 justify-content-center flex-column mb-5");
            builder.OpenComponent<MudSelect<int>>(27);
            builder.AddComponentParameter(28, "Class", "");
            builder.AddComponentParameter(29, "Margin", Margin.Dense);
            builder.AddComponentParameter(30, "Label", "My Businesses");
            builder.AddComponentParameter(31, "Variant", Variant.Outlined);
            builder.AddComponentParameter(32, "AnchorOrigin", Origin.BottomCenter);
            // Value and ValueChanged together act as a two-way binding. The callback writes
            // selectedBizId, and because it is created with this as its receiver the component
            // re-renders afterwards, passing the new Value back down.
            builder.AddComponentParameter(33, "Value", selectedBizId);
            builder.AddComponentParameter(34, "ValueChanged", EventCallback.Factory.Create<int>(this, value => selectedBizId = value));
            builder.AddAttribute(35, "ChildContent", (RenderFragment)(options =>
            {
                options.OpenComponent<MudSelectItem<int>>(36);
                // The placeholder uses 0, the same as selectedBizId's starting value, so the
                // select first shows it. Being disabled, it cannot be picked again later.
                options.AddComponentParameter(37, "Value", 0);
                options.AddComponentParameter(38, "Disabled", true);
                options.AddAttribute(39, "ChildContent", (RenderFragment)(text => text.AddContent(40, "Select Business")));
                options.CloseComponent();

                // One option per loaded business, using its Id as the value. Sequence numbers 41
                // to 44 repeat on each pass, and with no key set, diffing matches options by their
                // position.
                foreach (var biz in myBusinesses)
                {
                    options.OpenComponent<MudSelectItem<int>>(41);
                    options.AddComponentParameter(42, "Value", biz.Id);
                    options.AddAttribute(43, "ChildContent", (RenderFragment)(text => text.AddContent(44, biz.BusinessName)));
                    options.CloseComponent();
                }

                options.OpenComponent<MudSelectItem<int>>(45);
                // -1 is a marker, not a business Id; HandleSubmit opens the add-business dialog
                // when it sees it.
                options.AddComponentParameter(46, "Value", -1);
                options.AddAttribute(47, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<MudIcon>(48);
                    content.AddComponentParameter(49, "Icon", Icons.Material.Filled.Add);
                    content.CloseComponent();
                    content.AddContent(50, " Add new business");
                }));
                options.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(51, "\n                    ");

            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", "d-flex px-sm-10 px-5 justify-content-center flex-column mb-4");
            builder.OpenComponent<MudButton>(54);
            builder.AddComponentParameter(55, "Class", "submit-btn w-100");
            builder.AddComponentParameter(56, "Style", "font-family: 'Poppins' !important;\n                                    background: #101642 !important;\n                                    color: #E0E4FF !important;\n                                    font-weight: 500 !important;\n                                    font-size: 13px !important;\n                                    border-radius: 10px;\n                                    padding-top: 10px;\n                                    padding-bottom: 10px;\n                                    transition: .3s ease;");
            builder.AddComponentParameter(57, "ButtonType", ButtonType.Submit);
            builder.AddComponentParameter(58, "Variant", Variant.Filled);
            builder.AddComponentParameter(59, "Size", Size.Large);
            // Clicking runs HandleSubmit, which reads selectedBizId as last set by the select.
            builder.AddComponentParameter(60, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleSubmit));
            builder.AddComponentParameter(61, "DropShadow", false);
            builder.AddAttribute(62, "ChildContent", (RenderFragment)(label =>
            {
                label.AddMarkupContent(63, "\n                                   SELECT\n                        ");
            }));
            builder.CloseComponent();
            builder.CloseElement();

            // These five calls close the divs opened with sequence numbers 12, 10, 6, 4 and 1,
            // innermost first; the divs at 14, 25 and 52 were already closed above.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Blazor renders once when this method first awaits and again when it finishes. The page
        /// can therefore appear briefly with an empty list and no email.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Loaded before the auth state is read, so if GetAllBiz throws, the exception leaves
            // this method and email stays empty.
            myBusinesses = await bizService.GetAllBiz();
            var authState = await AuthStateProvider.GetAuthenticationStateAsync();
            if (authState.User.Identity != null && authState.User.Identity.IsAuthenticated)
            {
                // Safely access claims here
                var user = authState.User;
                // The claim type is the standard email address URI, the same value as
                // ClaimTypes.Email. If the user has no such claim, ?.Value gives null and nothing
                // is shown after WELCOME.
                email = user.Claims.FirstOrDefault(claim => claim.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress")?.Value;
            }
        }

        private async Task HandleSubmit()
        {
            // Positive values count as business Ids. 0 and every other value except -1 fall
            // through to the warning at the end.
            if (selectedBizId > 0)
            {
                // Looks the Id up again in the loaded list. If it isn't found, nothing happens: no
                // message and no navigation.
                var selectedBiz = myBusinesses.FirstOrDefault(b => b.Id == selectedBizId);
                if (selectedBiz != null)
                {
                    // Awaited so that storing the business finishes before the page changes.
                    await bizService.AddBizLocal(selectedBiz);
                    NavigationManager.NavigateTo("/dashboard");
                }
            }
            else if(selectedBizId == -1)
            {
                // The add-business dialog opens with an empty title, a close button and Escape to
                // close. The page does not wait for its result, so myBusinesses is not reloaded
                // here when it closes.
                DialogOptions options = new()
                {

                    MaxWidth = MaxWidth.Medium,
                    CloseButton = true,
                    CloseOnEscapeKey = true,
                };
                dialog.Show<AddBizDialog>("", options);
            }
            else
            {
                ModifiedSnackBar.ShowMessage("Please select a business.", Severity.Warning);
            }
        }

        /// <summary>
        /// Acts only when the auth service returns exactly "success". In that case it clears the
        /// locally stored business, asks the provider for the auth state again and sends the user
        /// to the login page. Any other result changes nothing.
        /// </summary>
        private async Task Logout()
        {
            var result = await ClientAuthService.Logout();
            if (result == "success")
            {
                await bizService.RemoveBizLocal();
                await AuthStateProvider.GetAuthenticationStateAsync();
                NavigationManager.NavigateTo("/login");
            }
        }
    }
}
