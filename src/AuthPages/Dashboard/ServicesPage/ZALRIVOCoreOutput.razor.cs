/*
 * Renders the dashboard page for one availed ZALRIVO Core service and keeps its comment list live.
 * OnInitializedAsync fetches the service record through the injected client service. It then
 * derives two things onto that same object: the next upcoming milestone (CurrentCommitment) and a
 * cumulative list of completed steps (StatusDetails), both judged against DateTime.Today. Next it
 * opens a SignalR hub connection whose handler appends incoming comments for this service to the
 * record's Comments list and re-renders. BuildRenderTree builds the markup by hand and shows a
 * skeleton until loading finishes, and DisposeAsync tears down the hub connection when the
 * component goes away.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.SignalR.Client;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.CardContainer;
using RaldaTor.AuthPages.Components.MudChip;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.Shared.DTOs.CommentDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO;
using static RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO.ZALRIVOCoreDTO;
using RaldaTor.Shared.Enum;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOCoreServices;
using RaldaTor.Utilities;
using System.Threading.Tasks;

namespace RaldaTor.AuthPages.Dashboard.ServicesPage
{
    /// <summary>
    /// The route template contains a space, and the breadcrumb href in OnInitializedAsync repeats
    /// the same literal, so the two must change together.
    /// </summary>
    [Route("/Availed-Services/ZALRIVO Core")]
    public class ZALRIVOCoreOutput : ComponentBase, IAsyncDisposable
    {
        #region Injections

        [Inject] IDialogService? dialog { get; set; }
        [Inject] NavigationManager? navigationManager { get; set; }
        /// <summary>
        /// Source of the service record; OnInitializedAsync makes a single call to
        /// GetZALRIVOCoreOutput and keeps the result in ZALRIVOCore.
        /// </summary>
        [Inject] IClientZALRIVOCoreService? coreService { get; set; }
        /// <summary>
        /// Read only for the ServiceHubUrl key, which ReceiveMessage turns into an absolute URI
        /// against the app's base address before connecting.
        /// </summary>
        [Inject] Microsoft.Extensions.Configuration.IConfiguration? Configuration { get; set; }

        #endregion

        #region Declarations

        /// <summary>
        /// Null until the fetch in OnInitializedAsync completes; after that, SetCurrentCommitment,
        /// SetStatusDetails and the hub handler all mutate this one instance instead of keeping
        /// separate state.
        /// </summary>
        public GetZALRIVOCoreDTO? ZALRIVOCore { get; set; }
        /// <summary>
        /// Stays true from the start of OnInitializedAsync until the hub connection attempt has
        /// finished, so the page body appears only after SignalR setup has also run.
        /// </summary>
        private bool isLoading = false;  // Loading Flag
        private List<BreadcrumbItem>? _items;
        /// <summary>
        /// Created in ReceiveMessage and disposed in DisposeAsync; it stays null if the component
        /// is disposed before initialization reaches the hub setup.
        /// </summary>
        private HubConnection? HubConnection;

        // Back arrow icon
        private const string BackIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 11H7.83l5.59-5.59L12 4l-8 8 8 8 1.41-1.41L7.83 13H20v-2z\"/>";
        #endregion

        #region Rendering
        /// <summary>
        /// Sequence numbers are literal constants tied to each source position, as Blazor's diffing
        /// expects; nested fragments such as grid, left and right get their own builders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Loading Skeleton
            if (isLoading)
            {
                // While loading, BuildRenderTree returns after the skeleton. This guard is what
                // keeps the ZALRIVOCore! dereferences below from running before
                // OnInitializedAsync has filled it in.
                builder.OpenComponent<TableSkeletonLoading>(0);
                builder.CloseComponent();
                return;
            }

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "pa-sm-10 pa-5 position-relative");

            // Header
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "d-flex gap-3");
            builder.OpenComponent<IconButton>(5);
            builder.AddComponentParameter(6, "icon", BackIcon);
            // The back button always navigates to the service table, the same target as the
            // Services breadcrumb.
            builder.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create(this, () => navigationManager!.NavigateTo("/service-table")));
            builder.CloseComponent();
            builder.OpenComponent<MudText>(9);
            builder.AddComponentParameter(10, "Typo", Typo.h4);
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(title => title.AddContent(12, "ZALRIVO CORE")));
            builder.CloseComponent();
            builder.CloseElement();

            // Breadcrumbs
            builder.OpenComponent<MudBreadcrumbs>(14);
            // _items is assigned in OnInitializedAsync before isLoading turns false, so it is
            // non-null whenever this line runs.
            builder.AddComponentParameter(15, "Items", _items);
            builder.AddComponentParameter(16, "Class", "ml-n2 mb-n5");
            builder.CloseComponent();

            // Project Status
            builder.OpenComponent<ProjectStatusCard>(18);
            // CurrentCommitment was computed by SetCurrentCommitment; when no milestone date is
            // today or later, it is a fresh CurrentCommitment with nothing assigned.
            builder.AddComponentParameter(19, "Commitment", ZALRIVOCore!.CurrentCommitment);
            builder.AddComponentParameter(20, "ProjectStatus", ZALRIVOCore.ProjectStatus);
            builder.CloseComponent();

            builder.OpenComponent<StatusMudChip>(22);
            // The status chip receives the enum's name as a string, while ProjectStatusCard above
            // receives the enum value itself.
            builder.AddComponentParameter(23, "ProjectStatus", ZALRIVOCore.ProjectStatus.ToString());
            builder.CloseComponent();

            builder.OpenComponent<MudGrid>(25);
            builder.AddAttribute(26, "ChildContent", (RenderFragment)(grid =>
            {
                // Preview and Status Details
                grid.OpenComponent<MudItem>(27);
                grid.AddComponentParameter(28, "xs", 12);
                grid.AddComponentParameter(29, "md", 8);
                grid.AddComponentParameter(30, "Class", "d-flex flex-column justify-content-md-between");
                grid.AddAttribute(31, "ChildContent", (RenderFragment)(left =>
                {
                    left.OpenComponent<MudButton>(32);
                    left.AddComponentParameter(33, "Variant", Variant.Filled);
                    left.AddComponentParameter(34, "Style", "border-radius: 15px; background-color: #101642; color: white; text-transform: none !important; padding: 20px;");
                    left.AddComponentParameter(35, "FullWidth", true);
                    left.AddComponentParameter(36, "Class", "mb-3 mb-md-0");
                    // The preview button is disabled only when ProjectLink is null; Target _blank
                    // opens the link in a new tab.
                    left.AddComponentParameter(37, "Disabled", ZALRIVOCore.ProjectLink == null);
                    left.AddComponentParameter(38, "Target", "_blank");
                    left.AddComponentParameter(39, "Href", ZALRIVOCore.ProjectLink);
                    left.AddAttribute(40, "ChildContent", (RenderFragment)(button => button.AddContent(41, "System Preview")));
                    left.CloseComponent();

                    left.OpenComponent<StatusDetailsCard>(43);
                    // The list shown here is the one SetStatusDetails built from ProjectStatus and
                    // the milestone dates.
                    left.AddComponentParameter(44, "StatusDetails", ZALRIVOCore.StatusDetails);
                    left.CloseComponent();
                }));
                grid.CloseComponent();

                // Comments
                grid.OpenComponent<MudItem>(46);
                grid.AddComponentParameter(47, "xs", 12);
                grid.AddComponentParameter(48, "md", 4);
                grid.AddAttribute(49, "ChildContent", (RenderFragment)(right =>
                {
                    right.OpenComponent<ProjectCommentCard>(50);
                    // This is the same Comments list instance that the hub handler appends to, so
                    // appended messages reach this card on the next render triggered by that
                    // handler's StateHasChanged.
                    right.AddComponentParameter(51, "ProjectComments", ZALRIVOCore.Comments);
                    // AvailedServiceId is also the key the hub handler compares against to decide
                    // whether an incoming comment belongs to this page.
                    right.AddComponentParameter(52, "AvailedId", ZALRIVOCore.AvailedServiceId);
                    right.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }
        #endregion

        #region Hooks
        /// <summary>
        /// Sets isLoading before the first await so any render during the fetch shows the skeleton
        /// instead of reading a null ZALRIVOCore. SetCurrentCommitment and SetStatusDetails both
        /// dereference ZALRIVOCore, so they must run after the fetch. The code assumes
        /// GetZALRIVOCoreOutput returns a non-null value.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Loading Skeleton
            isLoading = true;

            // Get
            ZALRIVOCore = await coreService!.GetZALRIVOCoreOutput();

            // Current Commitment
            SetCurrentCommitment();

            // Set Status message
            SetStatusDetails();

            // The Services crumb is rendered disabled, while the crumb for the current page stays
            // enabled and points back at this route.
            _items = new List<BreadcrumbItem>()
            {
                new BreadcrumbItem("Services", href: "/service-table", disabled:true),
                new BreadcrumbItem("ZALRIVO Core", href: "/Availed-Services/ZALRIVO Core", disabled:false)
            };

            // SignalR
            await ReceiveMessage();

            // Cleared only after ReceiveMessage returns; because StartAsync failures are caught
            // there, a failed connection still ends loading and shows the page, just without live
            // comment updates.
            isLoading = false;
        }

        // Receiving Message
        private async Task ReceiveMessage()
        {
            // The hub URL comes from configuration and is resolved through ToAbsoluteUri, so a
            // relative value resolves against the app's base address.
            HubConnection = new HubConnectionBuilder()
                .WithUrl(navigationManager!.ToAbsoluteUri(Configuration!["ServiceHubUrl"]))
                .Build();

            // The handler is registered before StartAsync so it is in place as soon as the
            // connection opens. Messages for other availed services arrive through the same hub
            // method and are dropped by the ID check. When a message has no DateCreated, ??=
            // stores Helpers.PHTime() back into the message object as well as into the new
            // comment.
            HubConnection.On<GetCommentDTO>("ReceiveMessage", message =>
            {
                // Current Selected Service is from ID
                if (message.UserAvailedServiceId == ZALRIVOCore!.AvailedServiceId)
                {
                    // Auto Append
                    ZALRIVOCore!.Comments.Add(new()
                    {
                        SenderId = message.SenderId,
                        CommentMessage = message.Message,
                        DateCreated = message.DateCreated ??= Helpers.PHTime(),
                    });

                    // Refresh
                    StateHasChanged();
                }
            });

            // Any exception from StartAsync is swallowed and only written to the console, so
            // initialization continues and the page keeps the comments as fetched.
            try
            {
                // With CancellationToken.None, nothing in this component can cancel the start
                // attempt; it runs until it connects or throws.
                await HubConnection.StartAsync(CancellationToken.None);
                Console.WriteLine("Connection started.");

            }
            catch
            {
                Console.WriteLine("Connection not started.");
            }
        }

        /// <summary>
        /// The null check covers disposal that happens before ReceiveMessage has created the
        /// connection, for example while the fetch is still pending.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (HubConnection is not null)
            {
                await HubConnection!.DisposeAsync();
                Console.WriteLine("Connection is closed.");
            }
        }


        // This will set the correct proximity date depending on the status
        private void SetCurrentCommitment()
        {
            // This method replaces any earlier commitment and then checks the milestones in a
            // fixed order: FirstDraft, SecondPresentation, TrainingSupport, DateOfCompletion. The
            // first one dated today or later wins. Because DateTime.Today is midnight, a date
            // falling on today still counts. Example: today is the 10th, FirstDraft the 5th,
            // SecondPresentation the 12th, TrainingSupport the 11th. The result is the follow-up
            // message with the 12th, because order matters here, not the earliest date.
            ZALRIVOCore!.CurrentCommitment = new CurrentCommitment();

            // Get the current date
            // First check if there is a first draft date or the current date is greater
            if (ZALRIVOCore!.FirstDraft != null && ZALRIVOCore.FirstDraft >= DateTime.Today)
            {
                // First Draft status
                ZALRIVOCore.CurrentCommitment.CommitmentDate = ZALRIVOCore.FirstDraft;
                ZALRIVOCore.CurrentCommitment.CommitmentMessage = "Initial draft presentation of the system:";
            }
            // Second Presentation
            else if (ZALRIVOCore!.SecondPresentation != null && ZALRIVOCore.SecondPresentation >= DateTime.Today)
            {
                // Reached only when FirstDraft is null or before today.
                ZALRIVOCore.CurrentCommitment.CommitmentDate = ZALRIVOCore.SecondPresentation;
                ZALRIVOCore.CurrentCommitment.CommitmentMessage = "Follow-up presentation of the system:";
                // Second Presentation status
            }
            // Training and support
            else if (ZALRIVOCore!.TrainingSupport != null && ZALRIVOCore.TrainingSupport >= DateTime.Today)
            {
                // Reached only when both FirstDraft and SecondPresentation are null or already
                // past.
                ZALRIVOCore.CurrentCommitment.CommitmentDate = ZALRIVOCore.TrainingSupport;
                ZALRIVOCore.CurrentCommitment.CommitmentMessage = "System training and support:";
            }
            else if (ZALRIVOCore!.DateOfCompletion != null && ZALRIVOCore.DateOfCompletion >= DateTime.Today)
            {
                // This is the last branch and no else follows, so when DateOfCompletion is also
                // null or past, CurrentCommitment keeps no date or message.
                ZALRIVOCore.CurrentCommitment.CommitmentDate = ZALRIVOCore.DateOfCompletion;
                ZALRIVOCore.CurrentCommitment.CommitmentMessage = "Project completion target date:";

            }
        }

        // This will list all the project status details
        private void SetStatusDetails()
        {
            // Initialize the status details
            ZALRIVOCore!.StatusDetails = new();

            // ----------------------------------
            // Define the Status Messages
            // ----------------------------------
            // Meeting Scheduled
            StatusDetails meetingScheduled = new StatusDetails()
            {
                StatusMessage = "Meeting successfully scheduled.",
                DateOfStatus = null,
            };

            // Meeting Conducted
            StatusDetails meetingConducted = new()
            {
                StatusMessage = "Successfully conducted a meeting at Brightfield Partners Ltd.",
                DateOfStatus = null,
            };

            // Gathering Requirements
            StatusDetails gatheringData = new()
            {
                StatusMessage = "Gathered all necessary data.",
                DateOfStatus = null
            };

            // System Design
            StatusDetails systemDesign = new()
            {
                StatusMessage = "Completed the system design.",
                DateOfStatus = null
            };

            // System Implementation
            StatusDetails systemImplementation = new()
            {
                StatusMessage = "Implemented the system designs and logic.",
                DateOfStatus = null
            };

            // Initial Draft Presentation
            StatusDetails firstDraftPrsentation = new()
            {
                StatusMessage = "Successful initial draft system presentation.",
                DateOfStatus = ZALRIVOCore!.FirstDraft
            };

            // System Testing
            StatusDetails systemTesting = new()
            {
                StatusMessage = "Successfully tested the system across all use cases.",
                DateOfStatus = null
            };

            // Second Presentation
            StatusDetails secondPresentation = new()
            {
                StatusMessage = "Successful follow-up system presentation.",
                DateOfStatus = ZALRIVOCore!.SecondPresentation
            };

            // System Deployment
            StatusDetails systemDeployment = new()
            {
                StatusMessage = "System successfully deployed.",
                DateOfStatus = null
            };

            // Training and Support
            StatusDetails trainingSupport = new()
            {
                StatusMessage = "Provided training and support for system usage.",
                DateOfStatus = ZALRIVOCore!.TrainingSupport
            };

            // Completed
            StatusDetails completed = new()
            {
                StatusMessage = "The system has been completed.",
                DateOfStatus = ZALRIVOCore!.DateOfCompletion
            };

            // System Maintenance
            StatusDetails systemMaintenance = new()
            {
                StatusMessage = "Performing system maintenance.",
                DateOfStatus = null
            };

            // Cancelled
            StatusDetails cancelled = new()
            {
                StatusMessage = "Service has been cancelled.",
                DateOfStatus = null
            };

            // ----------------------------------
            // Add to the StatusDetails collection based on Status
            // ----------------------------------

            // Meeting Scheduled
            if (ZALRIVOCore!.ProjectStatus == ProjectStatus.MeetingScheduled)
            {
                // The list is cumulative: each status adds the fixed steps that precede it. The
                // dated milestones are added only when their date is strictly before today, so a
                // milestone dated today still appears as the upcoming commitment rather than as a
                // finished step. MeetingScheduled gets just this single entry.
                ZALRIVOCore!.StatusDetails.Add(meetingScheduled);
            }

            // Gathering Requirements
            if (ZALRIVOCore!.ProjectStatus == ProjectStatus.GatheringRequirements)
            {
                // From GatheringRequirements onward, each branch repeats the previous branch's
                // entries and adds one more step; the first-draft entry is appended only if its
                // date has passed.
                ZALRIVOCore!.StatusDetails.Add(meetingScheduled);
                ZALRIVOCore!.StatusDetails.Add(meetingConducted);
                if (ZALRIVOCore!.FirstDraft != null && ZALRIVOCore.FirstDraft < DateTime.Today)
                {
                    ZALRIVOCore!.StatusDetails.Add(firstDraftPrsentation);
                }
            }

            // System design
            if (ZALRIVOCore!.ProjectStatus == ProjectStatus.SystemDesign)
            {
                // SystemDesign adds gatheringData to the earlier steps, and the past first draft
                // still goes last.
                ZALRIVOCore!.StatusDetails.Add(meetingScheduled);
                ZALRIVOCore!.StatusDetails.Add(meetingConducted);
                ZALRIVOCore!.StatusDetails.Add(gatheringData);
                if (ZALRIVOCore!.FirstDraft != null && ZALRIVOCore.FirstDraft < DateTime.Today)
                {
                    ZALRIVOCore!.StatusDetails.Add(firstDraftPrsentation);
                }
            }

            // System Implementation
            if (ZALRIVOCore!.ProjectStatus == ProjectStatus.SystemImplementation)
            {
                // SystemImplementation adds systemDesign; the first draft still comes after all
                // fixed steps here.
                ZALRIVOCore!.StatusDetails.Add(meetingScheduled);
                ZALRIVOCore!.StatusDetails.Add(meetingConducted);
                ZALRIVOCore!.StatusDetails.Add(gatheringData);
                ZALRIVOCore!.StatusDetails.Add(systemDesign);
                if (ZALRIVOCore!.FirstDraft != null && ZALRIVOCore.FirstDraft < DateTime.Today)
                {
                    ZALRIVOCore!.StatusDetails.Add(firstDraftPrsentation);
                }
            }

            // System Testing
            if (ZALRIVOCore!.ProjectStatus == ProjectStatus.SystemTesting)
            {
                // From SystemTesting on, the past first draft sits between systemDesign and
                // systemImplementation, and a past second presentation follows
                // systemImplementation.
                ZALRIVOCore!.StatusDetails.Add(meetingScheduled);
                ZALRIVOCore!.StatusDetails.Add(meetingConducted);
                ZALRIVOCore!.StatusDetails.Add(gatheringData);
                ZALRIVOCore!.StatusDetails.Add(systemDesign);
                if (ZALRIVOCore!.FirstDraft != null && ZALRIVOCore.FirstDraft < DateTime.Today)
                {
                    ZALRIVOCore!.StatusDetails.Add(firstDraftPrsentation);
                }
                ZALRIVOCore!.StatusDetails.Add(systemImplementation);
                if (ZALRIVOCore!.SecondPresentation != null && ZALRIVOCore.SecondPresentation < DateTime.Today)
                {
                    ZALRIVOCore!.StatusDetails.Add(secondPresentation);
                }
            }

            // System Deployment
            if (ZALRIVOCore!.ProjectStatus == ProjectStatus.SystemDeployment)
            {
                // SystemDeployment adds training and completion inside its own branch, which is
                // why the shared training and completion checks further down exclude this status.
                ZALRIVOCore!.StatusDetails.Add(meetingScheduled);
                ZALRIVOCore!.StatusDetails.Add(meetingConducted);
                ZALRIVOCore!.StatusDetails.Add(gatheringData);
                ZALRIVOCore!.StatusDetails.Add(systemDesign);

                if (ZALRIVOCore!.FirstDraft != null && ZALRIVOCore.FirstDraft < DateTime.Today)
                {
                    ZALRIVOCore!.StatusDetails.Add(firstDraftPrsentation);
                }

                ZALRIVOCore!.StatusDetails.Add(systemImplementation);
                if (ZALRIVOCore!.SecondPresentation != null && ZALRIVOCore.SecondPresentation < DateTime.Today)
                {
                    ZALRIVOCore!.StatusDetails.Add(secondPresentation);
                }

                // systemTesting is added unconditionally here, before the dated training and
                // completion entries.
                ZALRIVOCore!.StatusDetails.Add(systemTesting);

                if (ZALRIVOCore!.TrainingSupport != null && ZALRIVOCore.TrainingSupport < DateTime.Today)
                {
                    ZALRIVOCore!.StatusDetails.Add(trainingSupport);
                }

                if (ZALRIVOCore!.DateOfCompletion != null && ZALRIVOCore.DateOfCompletion < DateTime.Today)
                {
                    ZALRIVOCore!.StatusDetails.Add(completed);
                }
            }

            // Training and Support
            if (ZALRIVOCore!.ProjectStatus != ProjectStatus.SystemDeployment && ZALRIVOCore.ProjectStatus != ProjectStatus.Completed
                && ZALRIVOCore.TrainingSupport != null && ZALRIVOCore.TrainingSupport < DateTime.Today)
            {
                // This check applies to every status except SystemDeployment and Completed,
                // including MeetingScheduled and Cancelled, so a past training date is appended
                // after that status's own entries. Example: status SystemDesign, FirstDraft past,
                // TrainingSupport past, DateOfCompletion null gives meetingScheduled,
                // meetingConducted, gatheringData, firstDraftPrsentation, trainingSupport. The two
                // excluded statuses add this entry themselves, which keeps it from appearing
                // twice.
                ZALRIVOCore!.StatusDetails.Add(trainingSupport);
            }

            // This is the same rule for the completion entry; it runs after the training check, so
            // completion always follows training when both dates are past.
            if (ZALRIVOCore!.ProjectStatus != ProjectStatus.SystemDeployment && ZALRIVOCore.ProjectStatus != ProjectStatus.Completed
                && ZALRIVOCore.DateOfCompletion != null && ZALRIVOCore.DateOfCompletion < DateTime.Today)
            {
                ZALRIVOCore!.StatusDetails.Add(completed);
            }

            // Completed
            if (ZALRIVOCore!.ProjectStatus == ProjectStatus.Completed)
            {
                // The Completed branch lists the same steps as SystemDeployment up to the dated
                // completion entry, then adds deployment and maintenance.
                ZALRIVOCore!.StatusDetails.Add(meetingScheduled);
                ZALRIVOCore!.StatusDetails.Add(meetingConducted);
                ZALRIVOCore!.StatusDetails.Add(gatheringData);
                ZALRIVOCore!.StatusDetails.Add(systemDesign);

                if (ZALRIVOCore!.FirstDraft != null && ZALRIVOCore.FirstDraft < DateTime.Today)
                {
                    ZALRIVOCore!.StatusDetails.Add(firstDraftPrsentation);
                }

                ZALRIVOCore!.StatusDetails.Add(systemImplementation);
                if (ZALRIVOCore!.SecondPresentation != null && ZALRIVOCore.SecondPresentation < DateTime.Today)
                {
                    ZALRIVOCore!.StatusDetails.Add(secondPresentation);
                }

                ZALRIVOCore!.StatusDetails.Add(systemTesting);
                if (ZALRIVOCore!.TrainingSupport != null && ZALRIVOCore.TrainingSupport < DateTime.Today)
                {
                    ZALRIVOCore!.StatusDetails.Add(trainingSupport);
                }

                if (ZALRIVOCore!.DateOfCompletion != null && ZALRIVOCore.DateOfCompletion < DateTime.Today)
                {
                    ZALRIVOCore!.StatusDetails.Add(completed);
                }

                // Deployment and maintenance always close the Completed list, after any dated
                // training and completion entries.
                ZALRIVOCore!.StatusDetails.Add(systemDeployment);
                ZALRIVOCore!.StatusDetails.Add(systemMaintenance);
            }

            // Cancelled
            if (ZALRIVOCore!.ProjectStatus == ProjectStatus.Cancelled)
            {
                // The shared training and completion checks run earlier in the method, so a
                // Cancelled record with past dates lists those entries before the cancellation
                // entry.
                ZALRIVOCore!.StatusDetails.Add(cancelled);
            }
        }

        #endregion
    }
}
