/*
 * Draws a project's progress card: an optional commitment message with its date, then a horizontal
 * MudTimeline with one image avatar per ProjectStatus value. Each avatar's CSS class comes from
 * SetIconClass, which compares that value with the ProjectStatus parameter. Stages up to the
 * current one are dark, later ones grey, and all are red when the project is cancelled. A second,
 * CSS-toggled image of the current stage replaces the timeline on narrow screens. Both image paths
 * are built from enum member names.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO;
using RaldaTor.Shared.Enum;

namespace RaldaTor.AuthPages.Components.CardContainer
{
    public class ProjectStatusCard : ComponentBase
    {
        [Parameter] public CurrentCommitment Commitment { get; set; }
        /// <summary>
        /// The current stage. It drives the colour of every timeline dot and picks the single image
        /// shown on narrow screens.
        /// </summary>
        [Parameter] public ProjectStatus ProjectStatus { get; set; }

        /// <summary>
        /// Below 530 px wide the horizontal timeline is hidden and the timeline-svg image is shown
        /// instead; above that width it is the reverse. The rules are page-wide because the block
        /// is emitted as raw markup.
        /// </summary>
        private const string StatusCardStyle = @"<style>
    .timeline-svg{
        display: none;
    }
    .timeline {
        display: block;
    }

    .active-timeline-icon,
    .active-cancelled-icon,
    .disable-timeline-icon{
        padding: 10px;
    }

    .active-timeline-icon {
        background-color: #101642;
    }

    .active-cancelled-icon {
        background-color: #FF3F3F;
    }

    .disable-timeline-icon {
        background-color: #BDBDBD;
    }

    @media screen and (max-width: 530px)
    {
        .timeline-svg{
            display: block;
        }
        .timeline {
            display: none;
        }
        .status-container {
            align-items: center;
        }
    }
</style>

";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, StatusCardStyle);
            builder.OpenComponent<MudCard>(1);
            builder.AddComponentParameter(2, "Elevation", 25);
            builder.AddComponentParameter(3, "Class", "bg-white");
            builder.AddComponentParameter(4, "Style", "border-radius: 30px; margin: 20px 0 10px 0; padding: 20px;");
            builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MudCardContent>(6);
                // RenderStatus is passed as the fragment for MudCardContent, so everything it
                // builds draws inside the card content.
                card.AddComponentParameter(7, "ChildContent", (RenderFragment)RenderStatus);
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderStatus(RenderTreeBuilder builder)
        {
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "status-container d-flex flex-column gap-2");
            // The commitment line is skipped when there is no commitment; a commitment without a
            // date shows its message with no date.
            if (Commitment != null)
            {
                builder.OpenElement(10, "div");
                builder.OpenComponent<MudText>(11);
                builder.AddComponentParameter(12, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddContent(13, Commitment.CommitmentMessage);
                    text.AddContent(14, " ");
                    text.OpenElement(15, "strong");
                    // The month name follows the current culture's formatting.
                    text.AddContent(16, Commitment.CommitmentDate?.Date.ToString("MMMM dd, yyyy"));
                    text.CloseElement();
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "timeline");
            builder.OpenComponent<MudTimeline>(19);
            builder.AddComponentParameter(20, "TimelineOrientation", TimelineOrientation.Horizontal);
            builder.AddComponentParameter(21, "ChildContent", (RenderFragment)(timeline =>
            {
                // One item is drawn per enum value, in the order Enum.GetValues returns them,
                // which is by underlying value. Adding an enum member adds a dot and needs a
                // matching image.
                foreach (var status in Enum.GetValues<ProjectStatus>())
                {
                    timeline.OpenComponent<MudTimelineItem>(22);
                    timeline.AddComponentParameter(23, "Size", Size.Large);
                    timeline.AddComponentParameter(24, "Variant", Variant.Filled);
                    timeline.AddComponentParameter(25, "ItemDot", (RenderFragment)(dot =>
                    {
                        dot.OpenComponent<MudAvatar>(26);
                        dot.AddComponentParameter(27, "Size", Size.Large);
                        dot.AddComponentParameter(28, "Class", SetIconClass(status));
                        dot.AddComponentParameter(29, "ChildContent", (RenderFragment)(avatar =>
                        {
                            avatar.OpenComponent<MudImage>(30);
                            // The file name is the enum member's name, so renaming a member means
                            // renaming its image under project-status-asset.
                            avatar.AddComponentParameter(31, "Src", $"./images/project-status-asset/{status}.png");
                            avatar.AddComponentParameter(32, "Alt", $"{status} png");
                            avatar.CloseComponent();
                        }));
                        dot.CloseComponent();
                    }));
                    timeline.CloseComponent();
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "timeline-svg");
            builder.OpenComponent<MudImage>(36);
            // One image per status under mobile-view, named after the current ProjectStatus
            // member.
            builder.AddComponentParameter(37, "Src", $"./images/project-status-asset/mobile-view/{ProjectStatus}.png");
            builder.AddComponentParameter(38, "Alt", "Gathering png");
            builder.AddComponentParameter(39, "Width", (int?)100);
            builder.AddComponentParameter(40, "Fluid", true);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Compares enum values numerically. With a current status whose value is 2, items 0 to 2
        /// get the active class and items 3 and up get the grey one.
        /// </summary>
        private string SetIconClass(ProjectStatus status)
        {
            // Cancelled overrides the comparison, so every dot turns red, whether its stage comes
            // before or after Cancelled.
            if (ProjectStatus == ProjectStatus.Cancelled) return "active-cancelled-icon";

            if (status > ProjectStatus)
            {
                return "disable-timeline-icon";
            }
            else
            {
                return "active-timeline-icon";
            }
        }
    }
}
