/*
 * Blazor page that shows one availed service record, chosen by the route id, with its project
 * timeline and a live comment thread. OnInitializedAsync runs first: it reads the user's id claim
 * and opens a SignalR hub connection whose handler appends incoming comments for this record.
 * OnParametersSetAsync then loads the record, picks the current timeline item and builds the
 * breadcrumbs. Comments the user writes go through the project service and are shown locally only
 * when it reports success. The hub connection lives as long as the component and is disposed with
 * it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOProjectService;
using RaldaTor.Shared.DTOs.BuilderDTO.TimelineDTO;
using RaldaTor.Shared.DTOs.CommentDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO;
using RaldaTor.Utilities;
using System.Security.Claims;

namespace RaldaTor.AuthPages.Dashboard.ServicesPage
{
    [Route("/Availed-Services/{UserAvailedId:int}/{ServiceName}")]
    public partial class ZALRIVOProjectOutput : ComponentBase, IAsyncDisposable
    {
        [Inject]
        private AuthenticationStateProvider AuthStateProvider { get; set; } = default!;

        [Inject]
        private IJSRuntime JavaScript { get; set; } = default!;

        [Inject]
        private IDialogService DialogService { get; set; } = default!;

        [Inject]
        private NavigationManager navigationManager { get; set; } = default!;

        [Inject]
        private IClientZALRIVOProjectService ClientZALRIVOProjectService { get; set; } = default!;

        [Inject]
        private Microsoft.Extensions.Configuration.IConfiguration Configuration { get; set; } = default!;

        [Parameter]
        public string ServiceName { get; set; } = default!;

        [Parameter]
        public int? UserAvailedId { get; set; }

        private HubConnection? HubConnection;
        private GetProjectAvailedDTO userAvailed { get; set; } = new GetProjectAvailedDTO();

        private List<BreadcrumbItem>? _items = default!;
        private bool loadingProgress = true;
        private string Comment = string.Empty;
        private Guid UserId;

        private TimelineItemDTO? selectedTimeline { get; set; } = default!;

        protected override async Task OnParametersSetAsync()
        {
            loadingProgress = true;
            // The int route constraint means the router always supplies this value, so the
            // null-forgiving Value is reached only with a number.
            var response = await ClientZALRIVOProjectService.GetProjectAvailed(UserAvailedId!.Value);
            // On a null response, the previous record and breadcrumbs stay as they were, but the
            // loading flag is still cleared.
            if (response != null)
            {
                // The current timeline item is the one whose Id matches the TimelineItemId of the
                // last status item. For example, status items pointing at items 3 then 5 select
                // item 5. It is null when there is no project, no status items, or no matching
                // item.
                userAvailed = response;

                // Set current Timeline
                selectedTimeline = response.ZALRIVOProject is not null && response.ZALRIVOProject.ZALRIVOProjectStatusItems.Any() ? response.Timeline?.TimelineItems?.FirstOrDefault(t => t.Id == response.ZALRIVOProject.ZALRIVOProjectStatusItems.Last().TimelineItemId) : null;

                // The third argument disables the "Services" crumb, while the second crumb links
                // to the service page by name.
                _items = new List<BreadcrumbItem>()
                {
                    new BreadcrumbItem("Services", "#", true),
                    new BreadcrumbItem($"{userAvailed.ServiceName}", $"/services/{userAvailed.ServiceName}", false)
                };
            }

            loadingProgress = false;
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // This runs after every render, not only the first, so each re-render, such as one
            // caused by a new comment, scrolls the comment container to the bottom after a short
            // wait.
            await Task.Delay(100);
            await JavaScript.InvokeVoidAsync("scrollToBottom", "comment-container");
        }

        protected override async Task OnInitializedAsync()
        {
            // Get User Id
            var authState = await AuthStateProvider.GetAuthenticationStateAsync();
            var user = authState.User;

            var user_id = user.Claims.FirstOrDefault(claim => claim.Type == ClaimTypes.NameIdentifier)?.Value;

            // A missing or malformed claim leaves the guid as Guid.Empty, and comments added
            // locally then carry that sender id.
            Guid.TryParse(user_id, out var guid);

            UserId = guid;

            await ReceiveMessage();
        }

        private async Task ReceiveMessage()
        {
            // The hub URL comes from the ServiceHubUrl setting and is resolved against the app's
            // base address, so a relative path also works.
            HubConnection = new HubConnectionBuilder()
           .WithUrl(navigationManager.ToAbsoluteUri(Configuration["ServiceHubUrl"]))
           .Build();

            // The handler compares each message with the loaded record's Id, so comments for other
            // records are ignored. The ??= also writes the fallback time back into the received
            // message.
            HubConnection.On<GetCommentDTO>("ReceiveMessage", (message) =>
            {
                if (message.UserAvailedServiceId == userAvailed.Id)
                {
                    userAvailed.Comments.Add(new GetCommentsDTO
                    {
                        SenderId = message.SenderId,
                        CommentMessage = message.Message,
                        DateCreated = message.DateCreated ??= Helpers.PHTime()
                    });

                    StateHasChanged();
                }
            });

            // A failed start is only logged, so the page still works but receives no live
            // comments.
            try
            {
                await HubConnection.StartAsync();
                Console.WriteLine("Connection started.");
            }
            catch
            {
                Console.WriteLine("Connection not started.");
            }
        }

        private async Task ScrollLeft()
        {
            // The scroll offset is -200, the mirror of ScrollRight's 200.
            await JavaScript.InvokeVoidAsync("scrollTimeline", "timelinePaper", -200);
        }

        private async Task ScrollRight()
        {
            await JavaScript.InvokeVoidAsync("scrollTimeline", "timelinePaper", 200);
        }

        private string GetTimelineItemClass(TimelineItemDTO item)
        {
            // This marks every timeline item that any status item references, not only the current
            // one.
            return userAvailed.ZALRIVOProject is not null && userAvailed.ZALRIVOProject.ZALRIVOProjectStatusItems is not null && userAvailed.ZALRIVOProject.ZALRIVOProjectStatusItems.FirstOrDefault(i => i.TimelineItemId == item.Id) is not null ? "active-item" : "";
        }

        private async Task ShowTimelineItem(TimelineItemDTO item)
        {
            var parameters = new DialogParameters
            {
                { "timelineItem", item }
            };

            var options = new DialogOptions { MaxWidth = MaxWidth.Large, FullWidth = true, CloseButton = true };
            // Awaiting Result holds this method until the dialog closes, and the returned result
            // is not used.
            var dialog = await DialogService.Show<Components.Timeline.TimelineItemDetails>("", parameters, options).Result;
        }

        private async Task WriteComment()
        {
            // Only an empty comment is skipped. Whitespace-only text is still sent.
            if (!string.IsNullOrEmpty(Comment))
            {
                var message = await ClientZALRIVOProjectService.CreateComment(userAvailed!.Id, Comment);
                // Only a return value of 1 counts as success. Any other value leaves the text in
                // the box so it can be sent again.
                if (message == 1)
                {
                    userAvailed.Comments.Add(new GetCommentsDTO
                    {
                        SenderId = UserId,
                        CommentMessage = Comment,
                        DateCreated = Helpers.PHTime()
                    });

                    Comment = string.Empty;
                    StateHasChanged();

                    await JavaScript.InvokeVoidAsync("scrollToBottom", "comment-container");
                }
            }
        }

        public async ValueTask DisposeAsync()
        {
            // The connection is null if the component is disposed before OnInitializedAsync has
            // created it.
            if (HubConnection is not null)
            {
                await HubConnection.DisposeAsync();
                Console.WriteLine("Connection is closed.");
            }
        }
    }
}
