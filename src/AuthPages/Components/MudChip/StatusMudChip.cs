/*
 * Turns one or more status strings from its parameters into a small upper-case MudChip, choosing
 * the label text, a MudBlazor colour and, for project statuses, an inline style.
 * OnParametersSetAsync runs on each parameter update before rendering and fills the public fields
 * stats, chipColor, CustomColor and Variant, which BuildRenderTree then reads. The checks run in a
 * fixed order, and each one that applies overwrites stats and usually chipColor. When several
 * parameters are set, the last matching block decides the chip.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.MudChip
{
    public class StatusMudChip : ComponentBase
    {
        /// <summary>
        /// Label shown in the chip. It starts empty, so a chip given no status parameters renders
        /// without text.
        /// </summary>
        public string stats = string.Empty;
        [Parameter] public string ProjectStatus { get; set; } = default!;
        [Parameter] public string Status { get; set; } = default!;
        [Parameter] public string ProjectStatusTitle { get; set; } = default!;
        [Parameter] public string Phase { get; set; } = default!;
        [Parameter] public string Approval { get; set; } = default!;
        [Parameter] public string Attendance { get; set; } = default!;
        [Parameter] public string PaymentStatus { get; set; } = default!;
        /// <summary>
        /// These are not parameters: OnParametersSetAsync fills them, and they are kept between
        /// parameter updates. A value set on one pass stays until a later block overwrites it.
        /// </summary>
        public Color chipColor { get; set; }
        public string CustomColor { get; set; } = default!;
        public Variant Variant { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudBlazor.MudChip<string>>(0);
            // Variant keeps its default until ProjectStatusTitle switches it to Outlined.
            builder.AddAttribute(1, "Variant", Variant);
            builder.AddAttribute(2, "Color", chipColor);
            builder.AddAttribute(3, "Size", Size.Small);
            // For project statuses, CustomColor carries the text and background colours as the
            // chip's inline style.
            builder.AddAttribute(4, "Style", CustomColor);
            builder.AddAttribute(5, "Class", "rounded-3 text-uppercase");
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content => content.AddContent(7, stats)));
            builder.CloseComponent();
        }

        protected override async Task OnParametersSetAsync()
        {
            // Project statuses only build the inline style: full width, blurred backdrop and bold
            // text, followed by a colour pair that the switch appends. The style is reassigned
            // before appending, so repeated passes don't stack colours. "DESIGN" gives blue text
            // on a 20% blue background, and any unlisted status falls back to the same amber as
            // SCHEDULING.
            if (!string.IsNullOrEmpty(ProjectStatus))
            {
                stats = ProjectStatus;
                CustomColor = "width: 100%; backdrop-filter: blur(5px); font-weight: bolder; margin-bottom: 20px;";
                switch (ProjectStatus)
                {
                    case "SCHEDULING":
                        CustomColor += "color: #F7B202; background-color: rgba(247,178,2,0.2);";
                        break;
                    case "MEETING":
                        CustomColor += "color: #F7B202; background-color: rgba(247,178,2,0.2);";
                        break;
                    case "CANCELLED":
                        CustomColor += "color: #FF0000; background-color: rgba(255,0,0,0.2);";
                        break;
                    case "REQUIREMENTS_GATHERING":
                        CustomColor += "color: #F7B202; background-color: rgba(247,178,2,0.2);";
                        break;
                    case "DESIGN":
                        CustomColor += "color: #0000FF; background-color: rgba(0,0,255,0.2);";
                        break;
                    case "IMPLEMENTATION":
                        CustomColor += "color: #0000FF; background-color: rgba(0,0,255,0.2);";
                        break;
                    case "TESTING":
                        CustomColor += "color: #0000FF; background-color: rgba(0,0,255,0.2);";
                        break;
                    case "DEPLOYMENT":
                        CustomColor += "color: #00cc63; background-color: rgba(0, 255, 124, 0.2); ";
                        break;
                    case "MAINTENANCE":
                        CustomColor += "color: #00cc63; background-color: rgba(0, 255, 124, 0.2); ";
                        break;
                    default:
                        CustomColor += "color: #F7B202; background-color: rgba(247,178,2,0.2);";
                        break;
                }
            }

            // Maps workflow values to a chip colour and, for some, a readable label.
            // "PENDING_PAYMENT" becomes "VERIFYING PAYMENT" in Warning, while "APPROVED" keeps its
            // raw text in Success. Unknown values show as given in Primary.
            if (!string.IsNullOrEmpty(Status))
            {
                stats = Status;
                switch (Status)
                {
                    case "PROCESSING":
                        chipColor = Color.Primary;
                        break;
                    case "TO_BE_PAID":
                        chipColor = Color.Primary;
                        stats = "TO BE PAID";
                        break;
                    case "PENDING_PAYMENT":
                        chipColor = Color.Warning;
                        stats = "VERIFYING PAYMENT";
                        break;
                    case "PAID":
                        chipColor = Color.Success;
                        stats = "PAID";
                        break;
                    case "FOR_REVISION":
                        chipColor = Color.Warning;
                        stats = "FOR REVISION";
                        break;
                    case "APPROVED":
                        chipColor = Color.Success;
                        break;
                    case "CREATED":
                        chipColor = Color.Success;
                        break;
                    case "COMPLETED":
                        chipColor = Color.Success;
                        break;
                    default:
                        chipColor = Color.Primary;
                        break;
                }
            }

            // Only REQUIREMENTS_GATHERING gets a reworded label here. DESIGN, IMPLEMENTATION and
            // TESTING all share Warning.
            if (!string.IsNullOrEmpty(Phase))
            {
                stats = Phase;
                switch (Phase)
                {
                    case "REQUIREMENTS_GATHERING":
                        chipColor = Color.Primary;
                        stats = "GATHERING REQUIREMENTS";
                        break;
                    case "DESIGN":
                        chipColor = Color.Warning;
                        break;
                    case "IMPLEMENTATION":
                        chipColor = Color.Warning;
                        break;
                    case "TESTING":
                        chipColor = Color.Warning;
                        break;
                    case "DEPLOYMENT":
                        chipColor = Color.Success;
                        break;
                    case "MAINTENANCE":
                        chipColor = Color.Primary;
                        break;
                    default:
                        chipColor = Color.Primary;
                        break;
                }
            }

            // Shows ProjectStatusTitle as plain text in an outlined chip with the default colour.
            if (!string.IsNullOrEmpty(ProjectStatusTitle))
            {
                stats = ProjectStatusTitle;
                Variant = Variant.Outlined;
                chipColor = Color.Default;
            }

            // This check and the next two test only for null, so an empty string still enters and
            // sets stats to empty. Approval has no default case: an unlisted value shows as given,
            // and chipColor keeps whatever an earlier block chose.
            if (Approval != null)
            {
                stats = Approval;
                switch (Approval)
                {
                    case "PENDING":
                        chipColor = Color.Warning;
                        break;
                    case "APPROVED":
                        chipColor = Color.Success;
                        break;
                    case "REJECTED":
                        chipColor = Color.Error;
                        break;
                    case "CANCELED":
                        chipColor = Color.Error;
                        break;
                    case "TO_BE_PAID":
                        chipColor = Color.Primary;
                        stats = "TO BE PAID";
                        break;
                    case "DONE":
                        chipColor = Color.Success;
                        break;
                }
            }

            // As with Approval, unlisted attendance values keep the earlier colour. "NO_SHOW"
            // becomes "NO SHOW" in Error.
            if (Attendance != null)
            {
                stats = Attendance;
                switch (Attendance)
                {
                    case "NO_SHOW":
                        chipColor = Color.Error;
                        stats = "NO SHOW";
                        break;
                    case "ATTENDED":
                        chipColor = Color.Success;
                        break;
                    case "LATE":
                        chipColor = Color.Warning;
                        break;
                    case "CANCELLED":
                        chipColor = Color.Warning;
                        break;
                }
            }

            // This block runs last, so it wins over every other block. With Status "PAID" and
            // PaymentStatus "PENDING", the chip ends as "VERIFYING PAYMENT" in Warning, because
            // this block overwrites the Success and "PAID" set by the Status block.
            if (PaymentStatus != null)
            {
                stats = PaymentStatus;
                switch (PaymentStatus)
                {
                    case "TO_BE_PAID":
                        chipColor = Color.Warning;
                        stats = "TO BE PAID";
                        break;
                    case "PENDING":
                        chipColor = Color.Warning;
                        stats = "VERIFYING PAYMENT";
                        break;
                    case "APPROVED":
                        chipColor = Color.Success;
                        stats = "PAID";
                        break;
                    case "REJECTED":
                        chipColor = Color.Error;
                        stats = "PAYMENT REJECTED";
                        break;
                    case "CANCELLED":
                        chipColor = Color.Default;
                        break;
                    default:
                        chipColor = Color.Primary;
                        break;
                }
            }
        }
    }
}
