/*
 * Fills a MudBlazor dialog with one timeline item's title and description, each in its own styled
 * MudText inside a single div. The item comes from whoever opens the dialog, passed as a component
 * parameter.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using RaldaTor.Shared.DTOs.BuilderDTO.TimelineDTO;

namespace RaldaTor.AuthPages.Components.Timeline
{
    public class TimelineItemDetails : ComponentBase
    {
        [CascadingParameter] MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();
        /// <summary>
        /// Defaults to an empty DTO, but the type is nullable and a caller may pass null. The
        /// render code reads it through ?., so a null item gives blank text instead of an
        /// exception.
        /// </summary>
        [Parameter] public TimelineItemDTO? timelineItem { get; set; } = new();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudDialog>(0);
            // Only DialogContent is set, so this component adds no title or action buttons to the
            // dialog.
            builder.AddAttribute(1, "DialogContent", (RenderFragment)(content =>
            {
                content.OpenElement(2, "div");
                content.AddAttribute(3, "class", "w-100 mb-2");

                content.OpenComponent<MudText>(4);
                content.AddComponentParameter(5, "Typo", Typo.h4);
                content.AddComponentParameter(6, "Class", "mt-2 p-2");
                // The doubled font-weight declarations resolve to the later one, 500, as normal
                // CSS order rules apply.
                content.AddComponentParameter(7, "style", "font-size: 15px !important; font-weight: 300!important; letter-spacing: .4px!important;color: #536B89 !important; font-weight: 500 !important; background-color: aliceblue; text-align: center; border-radius: 10px");
                content.AddAttribute(8, "ChildContent", (RenderFragment)(title => title.AddContent(9, timelineItem?.Title)));
                content.CloseComponent();
                content.AddMarkupContent(10, "\n            ");

                content.OpenComponent<MudText>(11);
                content.AddComponentParameter(12, "Typo", Typo.h4);
                content.AddComponentParameter(13, "Class", "mt-2 p-2");
                content.AddComponentParameter(14, "style", "font-size: 13px !important; font-weight: 300!important; letter-spacing: .4px!important;color: #536B89 !important; font-weight: 400 !important;");
                content.AddAttribute(15, "ChildContent", (RenderFragment)(description => description.AddContent(16, timelineItem?.Description)));
                content.CloseComponent();

                content.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
