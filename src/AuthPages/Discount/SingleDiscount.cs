/*
 * Shows a MudBlazor dialog form for adding or editing a discount. A null Id means add mode;
 * otherwise OnParametersSetAsync loads the discount through the discount service and copies it
 * into createDiscountDTO, which is both the form model and the dialog's result. Input changes
 * write straight into that DTO through setter lambdas. On a valid submit the dialog closes with
 * Ok(createDiscountDTO), so persisting the discount is left to whoever opened the dialog. The
 * render helpers use regions so that each field reuses local sequence numbers.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.Header;
using RaldaTor.Services.ClientNest.ClientDiscountService;
using RaldaTor.Shared.DTOs.DiscountDTO;
using RaldaTor.Utilities;

namespace RaldaTor.AuthPages.Discount
{
    public class SingleDiscount : ComponentBase
    {
        [Inject] private ModifiedSnackBar ModifiedSnackBar { get; set; }
        [Inject] private IClientDiscountService ClientDiscountService { get; set; }

        /// <summary>
        /// Cascaded by MudBlazor when the component is shown as a dialog; Cancel and HandleSubmit
        /// end the dialog through it.
        /// </summary>
        [CascadingParameter] private MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();
        private bool loadingProgress = true;
        /// <summary>
        /// Id selects the mode: null gives the "ADD" header and SUBMIT button with no loading, and
        /// a value gives "EDIT" and triggers a fetch by that Id.
        /// </summary>
        [Parameter] public int? Id { get; set; }

        private void Cancel()
        {
            MudDialog.Cancel();
        }

        /// <summary>
        /// This object is bound as the EditForm model and returned as the dialog data; in edit mode
        /// it is replaced by a copy of the loaded discount.
        /// </summary>
        [Parameter]
        public CreateDiscountDTO createDiscountDTO { get; set; } = new CreateDiscountDTO();
        [Parameter]
        public GetDiscountDTO getDiscountDTO { get; set; } = new GetDiscountDTO();

        /// <summary>
        /// Runs on every parameter update, so a new Id reloads the discount. When Id is null, only
        /// getDiscountDTO is reset and createDiscountDTO keeps whatever the caller passed in.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            loadingProgress = true;

            if (Id == null)
            {
                getDiscountDTO = new GetDiscountDTO();
            }
            else
            {
                getDiscountDTO = await ClientDiscountService.GetSingleDiscount(Id.Value);

                // If the service returns null, createDiscountDTO keeps its previous contents
                // rather than being cleared.
                if(getDiscountDTO != null){
                    // Fields are copied into a fresh object, so form edits change
                    // createDiscountDTO but leave getDiscountDTO as loaded.
                    createDiscountDTO = new CreateDiscountDTO{
                        Code = getDiscountDTO.Code,
                        Description = getDiscountDTO.Description,
                        DiscType = getDiscountDTO.DiscType,
                        Amount = getDiscountDTO.Amount,
                        Percentage = getDiscountDTO.Percentage,
                        From = getDiscountDTO.From,
                        To = getDiscountDTO.To
                    };
                }
            }

            loadingProgress = false;
        }

        public bool isLoading = false;
        /// <summary>
        /// Reached only through OnValidSubmit, so it runs after DataAnnotationsValidator finds the
        /// model valid.
        /// </summary>
        private async Task HandleSubmit()
        {
            isLoading = true;

            // The caller receives the same createDiscountDTO instance that the inputs edited, as
            // the data of an Ok result.
            MudDialog.Close(DialogResult.Ok(createDiscountDTO));

            isLoading = false;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudDialog>(0);
            builder.AddComponentParameter(1, "DialogContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudPaper>(2);
                content.AddComponentParameter(3, "Class", "px-sm-2 mt-n4 px-1 pb-4");
                content.AddComponentParameter(4, "Elevation", 0);
                // BuildPaperContent is converted from a method group to a RenderFragment, so it
                // renders inside the MudPaper.
                content.AddComponentParameter(5, "ChildContent", (RenderFragment)BuildPaperContent);
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildPaperContent(RenderTreeBuilder builder)
        {
            // The two header branches use sequence numbers 0 and 3. Switching mode makes the diff
            // replace the header instead of updating its parameters in place; the SVG strings are
            // passed as raw icon markup.
            if (Id == null)
            {
                builder.OpenComponent<HeaderInfos>(0);
                builder.AddComponentParameter(1, "title", "ADD DISCOUNT");
                builder.AddComponentParameter(2, "icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>");
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<HeaderInfos>(3);
                builder.AddComponentParameter(4, "title", "EDIT DISCOUNT");
                builder.AddComponentParameter(5, "icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>");
                builder.CloseComponent();
            }

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "mt-3");
            builder.OpenComponent<EditForm>(8);
            // The model is the same object that every ValueChanged setter writes to, so validation
            // always sees the current input values.
            builder.AddComponentParameter(9, "Model", createDiscountDTO);
            builder.AddComponentParameter(10, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(HandleSubmit)));
            // The lambda ignores the EditContext and returns BuildFormContent as the form's child
            // fragment.
            builder.AddComponentParameter(11, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void BuildFormContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            // The For expression ties each field to its model property, so validation messages
            // from DataAnnotationsValidator show under the right input.
            AddTextField(builder, 1, "Code", "mb-5", createDiscountDTO.Code, value => createDiscountDTO.Code = value, () => createDiscountDTO.Code, InputType.Text, fullWidth: true);

            AddTextField(builder, 2, "Description﹙optional﹚", "mb-5", createDiscountDTO.Description, value => createDiscountDTO.Description = value, () => createDiscountDTO.Description, InputType.Text, lines: 5);

            builder.OpenComponent<MudSelect<string>>(3);
            builder.AddComponentParameter(4, "Margin", Margin.Dense);
            builder.AddComponentParameter(5, "AnchorOrigin", Origin.BottomCenter);
            builder.AddComponentParameter(6, "Label", "Discount Type");
            builder.AddComponentParameter(7, "Variant", Variant.Outlined);
            builder.AddComponentParameter(8, "Value", createDiscountDTO.DiscType);
            // Picking a type updates DiscType, and the re-render that follows shows the matching
            // value field below.
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { createDiscountDTO.DiscType = value; }));
            builder.AddComponentParameter(10, "ChildContent", (RenderFragment)(items =>
            {
                items.OpenComponent<MudSelectItem<string>>(11);
                items.AddComponentParameter(12, "Value", "Amount");
                items.CloseComponent();
                items.OpenComponent<MudSelectItem<string>>(13);
                items.AddComponentParameter(14, "Value", "Percentage");
                items.CloseComponent();
            }));
            builder.CloseComponent();

            // Only the field for the current type is rendered; if DiscType is anything other than
            // these two strings, such as null on a new discount, neither field appears. Switching
            // type does not clear the other value, so a previously entered Amount stays in the DTO
            // after choosing Percentage.
            if(createDiscountDTO.DiscType == "Amount")
            {
                AddTextField(builder, 15, "Amount", "mt-5", createDiscountDTO.Amount, value => createDiscountDTO.Amount = value, () => createDiscountDTO.Amount, InputType.Number);
            }
            else if(createDiscountDTO.DiscType == "Percentage")
            {
                AddTextField(builder, 16, "Percentage", "mt-5", createDiscountDTO.Percentage, value => createDiscountDTO.Percentage = value, () => createDiscountDTO.Percentage, InputType.Number);
            }

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "d-lg-flex d-md-flex d-sm-block justify-space-between gap-3");
            AddDatePicker(builder, 19, "Start Date", createDiscountDTO.From, value => createDiscountDTO.From = value);
            AddDatePicker(builder, 20, "End Date", createDiscountDTO.To, value => createDiscountDTO.To = value);
            builder.CloseElement();

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "d-flex justify-content-end");
            // Distinct sequence numbers (23 versus 27) keep the SUBMIT and EDIT buttons apart
            // during diffing.
            if(Id == null){
                builder.OpenComponent<SubmitButton>(23);
                builder.AddComponentParameter(24, "isLoading", isLoading);
                builder.AddComponentParameter(25, "button_name", "SUBMIT");
                builder.AddComponentParameter(26, "className", "submit-btn");
                builder.CloseComponent();
            }else{
                builder.OpenComponent<SubmitButton>(27);
                builder.AddComponentParameter(28, "isLoading", isLoading);
                builder.AddComponentParameter(29, "button_name", "EDIT");
                builder.AddComponentParameter(30, "className", "edit-btn");
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        private void AddTextField<T>(RenderTreeBuilder builder, int sequence, string label, string cssClass, T value, Action<T> setValue, Expression<Func<T>> valueExpression, InputType inputType, bool fullWidth = false, int lines = 0)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudTextField<T>>(0);
            builder.AddComponentParameter(1, "Class", cssClass);
            builder.AddComponentParameter(2, "Label", label);
            if (lines > 0)
            {
                builder.AddComponentParameter(3, "Lines", lines);
            }
            builder.AddComponentParameter(4, "For", valueExpression);
            builder.AddComponentParameter(5, "InputType", inputType);
            builder.AddComponentParameter(6, "Variant", Variant.Outlined);
            builder.AddComponentParameter(7, "Margin", Margin.Dense);
            if (fullWidth)
            {
                builder.AddComponentParameter(8, "FullWidth", true);
            }
            builder.AddComponentParameter(9, "Value", value);
            // Wrapping setValue in an EventCallback tied to this component makes the component
            // re-render after each change, which is what shows or hides the type-dependent field.
            builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<T>(this, setValue));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders a required date picker in dialog mode. Each call gets its own region, so the
        /// start and end pickers share inner sequence numbers 0–9 without conflict.
        /// </summary>
        private void AddDatePicker(RenderTreeBuilder builder, int sequence, string label, DateTime? date, Action<DateTime?> setDate)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col mb-5 mt-5");
            builder.OpenComponent<MudDatePicker>(2);
            builder.AddComponentParameter(3, "PickerVariant", PickerVariant.Dialog);
            builder.AddComponentParameter(4, "Label", label);
            builder.AddComponentParameter(5, "Variant", Variant.Outlined);
            builder.AddComponentParameter(6, "Margin", Margin.Dense);
            builder.AddComponentParameter(7, "Required", true);
            builder.AddComponentParameter(8, "Date", date);
            builder.AddComponentParameter(9, "DateChanged", EventCallback.Factory.Create<DateTime?>(this, setDate));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
