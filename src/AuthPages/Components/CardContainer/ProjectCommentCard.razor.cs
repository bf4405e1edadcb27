/*
 * Renders a chat-style comment thread for the given AvailedId, plus a text field for posting to
 * it. Bubbles come from the ProjectComments parameter. Each one is marked as the signed-in user's
 * or someone else's by comparing its SenderId with the UserId read from the NameIdentifier claim
 * at initialisation. Clicking the send icon calls WriteComment, which posts through the core
 * service and, on a result of 1, appends the comment locally instead of reloading. After parameter
 * changes and after a local post, the JS function scrollToBottom is invoked on the
 * comment-container element so the latest message stays in view.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOCoreServices;
using RaldaTor.Shared.DTOs.CommentDTO;
using RaldaTor.Utilities;

namespace RaldaTor.AuthPages.Components.CardContainer
{
    public class ProjectCommentCard : ComponentBase
    {
        [Inject] private IJSRuntime JSRuntime {  get; set; }
        [Inject] private AuthenticationStateProvider AuthStateProvider { get; set; }
        [Inject] private IClientZALRIVOCoreService coreService { get; set; }

        /// <summary>
        /// Rendered in list order. WriteComment may add to this same list object after a successful
        /// post, and a new list from the parent replaces those local additions.
        /// </summary>
        [Parameter] public List<GetCommentsDTO> ProjectComments { get; set; }
        [Parameter] public int AvailedId { get; set; }

        /// <summary>
        /// Set from the NameIdentifier claim in OnInitializedAsync. It is compared with each
        /// comment's SenderId to decide which bubbles are labelled You and aligned to the end.
        /// </summary>
        private Guid UserId;

        /// <summary>
        /// Emitted as raw markup with the card, so its selectors, including the bare p rule, apply
        /// to the whole page while the card is shown.
        /// </summary>
        private const string CommentCardStyle = @"<style>
    .comment-card {
        border-radius: 15px;
        background-color: white;
        height: 100%;
        padding: 10px;
        display: flex;
        flex-direction: column;
    }
    .comment-container {
        max-height: 300px;
        height: 100%;
        overflow-y: scroll;
        display: flex;
        flex-direction: column;
        justify-content: flex-start;
        gap: 10px;
    }
    p {
        margin: 0;
    }
</style>
";

        private const string SendIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M3.4 20.4l17.45-7.48c.81-.35.81-1.49 0-1.84L3.4 3.6c-.66-.29-1.39.2-1.39.91L2 9.12c0 .5.37.93.87.99L17 12 2.87 13.88c-.5.07-.87.5-.87 1l.01 4.61c0 .71.73 1.2 1.39.91z\"/>";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, CommentCardStyle);
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "comment-card");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "id", "comment-container");
            builder.AddAttribute(5, "class", "comment-container");
            // Null and empty lists both get the placeholder logo and prompt instead of bubbles.
            if (ProjectComments == null || ProjectComments.Count == 0)
            {
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "d-flex flex-column align-center justify-center");
                builder.AddAttribute(8, "style", "height: 300px;");
                builder.OpenComponent<MudImage>(9);
                builder.AddComponentParameter(10, "Src", "./images/ZALRIVOLogo/zalrivo-logo-gray-transparent.png");
                builder.AddComponentParameter(11, "Height", (int?)80);
                builder.AddComponentParameter(12, "Alt", "ZALRIVO Logo white png");
                builder.CloseComponent();
                builder.AddMarkupContent(14, "<p class=\"fst-italic\" style=\"color: #d3d3d3\">Start the conversation.</p>");
                builder.CloseElement();
            }
            else
            {
                foreach (var comment in ProjectComments)
                {
                    // Own comments get a reversed row, a dark bubble with its square corner on the
                    // right, and the You label. All others are labelled Admin.
                    bool isOwnComment = comment.SenderId == UserId;

                    builder.OpenElement(15, "div");
                    builder.AddAttribute(16, "class", (isOwnComment ? "align-end" : "align-start") + " d-flex flex-column w-100");
                    builder.OpenElement(17, "p");
                    builder.AddContent(18, isOwnComment ? "You" : "Admin");
                    builder.CloseElement();
                    builder.OpenElement(20, "div");
                    builder.AddAttribute(21, "class", (isOwnComment ? "flex-row-reverse" : "flex-row") + " d-flex gap-1 align-center");
                    builder.AddAttribute(22, "style", "width: fit-content");
                    builder.OpenElement(23, "p");
                    builder.AddAttribute(24, "class", "shadow-sm");
                    builder.AddAttribute(25, "style", "background-color: " + (isOwnComment ? "#101642; color: white; border-radius: 13px 13px 0 13px;" : "#f5f3f4; border-radius: 13px 13px 13px 0;") + " max-width: 65%; padding: 10px;");
                    builder.AddContent(26, comment.CommentMessage);
                    builder.CloseElement();
                    builder.OpenElement(28, "p");
                    builder.AddAttribute(29, "style", "color: #d3d3d3");
                    // The relative time is worked out from DateCreated by Helpers.GetTimeElapsed
                    // at render time, so it only changes when the card re-renders.
                    builder.AddContent(30, Helpers.GetTimeElapsed(comment.DateCreated));
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            builder.CloseElement();

            builder.OpenComponent<MudTextField<string>>(32);
            builder.AddComponentParameter(33, "Placeholder", "Write a message...");
            builder.AddComponentParameter(34, "Variant", Variant.Text);
            // Immediate pushes every keystroke through ValueChanged into Comment, so the text is
            // current when the send adornment is clicked.
            builder.AddComponentParameter(35, "Immediate", true);
            builder.AddComponentParameter(36, "Underline", false);
            builder.AddComponentParameter(37, "FullWidth", true);
            builder.AddComponentParameter(38, "Style", "color: #101642; border: 1px solid #101642;margin: 0; padding: 15px; border-radius: 15px;");
            builder.AddComponentParameter(39, "Adornment", Adornment.End);
            builder.AddComponentParameter(40, "OnAdornmentClick", EventCallback.Factory.Create<MouseEventArgs>(this, WriteComment));
            builder.AddComponentParameter(41, "IconSize", Size.Large);
            builder.AddComponentParameter(42, "AdornmentIcon", SendIcon);
            builder.AddComponentParameter(43, "Value", Comment);
            builder.AddComponentParameter(44, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Comment = value));
            builder.CloseComponent();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // If this call does not finish at once, a render happens first with UserId unset.
            // Every bubble then shows as Admin until this method completes and the card
            // re-renders.
            var state = await AuthStateProvider.GetAuthenticationStateAsync();
            var userId = state.User.Claims.FirstOrDefault(claim => claim.Type == System.Security.Claims.ClaimTypes.NameIdentifier);
            // The TryParse result is ignored. With no NameIdentifier claim, or a value that is not
            // a Guid, UserId keeps its default value.
            Guid.TryParse(userId?.Value, out UserId);
        }

        protected override async Task OnParametersSetAsync()
        {
            // Awaiting the delay yields, which lets the renderer draw the new parameters before
            // scrollToBottom runs, so the scroll reaches the newest comment. This runs on every
            // parameter set, including the first.
            await Task.Delay(100);
            await JSRuntime.InvokeVoidAsync("scrollToBottom", "comment-container");
        }


        private string Comment = string.Empty;

        private async Task WriteComment()
        {
            // Only null or empty text is skipped; whitespace-only text is still sent.
            if (!string.IsNullOrEmpty(Comment))
            {
                int isSuccess = await coreService.CreateComment(AvailedId, Comment);

                // Any return other than 1 leaves the typed text in the field and adds nothing to
                // the list.
                if (isSuccess == 1)
                {
                    // The local entry avoids reloading comments from the service. Its DateCreated
                    // comes from Helpers.PHTime, not from the stored comment.
                    ProjectComments ??= new List<GetCommentsDTO>();
                    ProjectComments.Add(new GetCommentsDTO
                    {
                        SenderId = UserId,
                        CommentMessage = Comment,
                        DateCreated = Helpers.PHTime()
                    });

                    Comment = string.Empty;
                    // The re-render shows the new bubble and the cleared field, and the container
                    // is then scrolled to its bottom.
                    StateHasChanged();
                    await JSRuntime.InvokeVoidAsync("scrollToBottom", "comment-container");
                }
            }
        }
    }
}
