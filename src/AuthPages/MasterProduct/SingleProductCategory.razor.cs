/*
 * Shows a MudBlazor dialog form for creating a product category or editing one identified by Id.
 * OnParametersSetAsync runs before rendering: for an Id it loads the category through the injected
 * service and rebuilds createProductCategoryDTO from its Title. BuildRenderTree draws a skeleton
 * until loadingProgress is cleared, then the dialog, whose header and submit button depend on
 * whether Id is null. A valid submit closes the dialog with the DTO as its Ok result, and Cancel
 * closes it as canceled; any saving is left to the code that opened the dialog.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.Header;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.Services.ClientNest.ClientProductCategoryService;
using RaldaTor.Shared.DTOs.MasterProductDTO;
using RaldaTor.Shared.Models.Products;

namespace RaldaTor.AuthPages.MasterProduct
{
	public class SingleProductCategory : ComponentBase
    {
        /// <summary>
        /// SVG path markup passed as the HeaderInfos icon, AddIcon for a new category and EditIcon
        /// for an existing one.
        /// </summary>
        private const string AddIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>";
        private const string EditIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>";

        [Inject]
        IClientProductCategoryService ClientProductCategoryService { get; set; }
        /// <summary>
        /// Cascaded from the surrounding MudBlazor dialog; Cancel and HandleSubmit both close the
        /// dialog through it.
        /// </summary>
        [CascadingParameter] MudDialogInstance MudDialog { get; set; } = new();
        /// <summary>
        /// A null Id selects add mode; a value is the key passed to GetSingleProductCategory and
        /// selects edit mode.
        /// </summary>
        [Parameter]
        public int? Id { get; set; }
        [Parameter]
        public ProductCategory singleCategory { get; set; } = new();

        /// <summary>
        /// In edit mode this instance is replaced after loading; in add mode the caller's instance,
        /// or the default, stays as the model.
        /// </summary>
        [Parameter]
        public CreateProductCategoryDTO createProductCategoryDTO { get; set; } = new();

        /// <summary>
        /// True from construction, so the render before the first load completes draws the
        /// skeleton.
        /// </summary>
        private bool loadingProgress = true;
        /// <summary>
        /// Forwarded as-is to whichever SubmitButton is rendered.
        /// </summary>
        public bool isLoading = false;
        /// <summary>
        /// Closes the dialog as canceled, so the caller gets a canceled result instead of an Ok
        /// one.
        /// </summary>
        void Cancel()
        {
            MudDialog.Cancel();
        }

        /// <summary>
        /// Frames carry hard-coded sequence numbers that Blazor's diff uses to match old and new
        /// output, so each number must remain unique and attached to the same frame whenever this
        /// method changes.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (loadingProgress)
            {
                builder.OpenComponent<TableSkeletonLoading>(0);
                builder.CloseComponent();
                // Returning here keeps the dialog out of the tree entirely while data is loading.
                return;
            }
            builder.OpenComponent<MudBlazor.MudDialog>(1);
            builder.AddAttribute(2, "DialogContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<MudPaper>(3);
                dialogBuilder.AddAttribute(4, "Class", "px-sm-2 mt-n4 px-1 pb-4");
                dialogBuilder.AddAttribute(5, "Elevation", 0);
                dialogBuilder.AddAttribute(6, "ChildContent", (RenderFragment)(paperBuilder =>
                {
                    // Add and edit headers use disjoint sequence numbers (7-9 and 10-12), so
                    // flipping Id between null and a value produces a replaced header frame.
                    if (Id == null)
                    {
                        paperBuilder.OpenComponent<HeaderInfos>(7);
                        paperBuilder.AddAttribute(8, "title", "ADD CATEGORY");
                        paperBuilder.AddAttribute(9, "icon", AddIcon);
                        paperBuilder.CloseComponent();
                    }
                    else
                    {
                        paperBuilder.OpenComponent<HeaderInfos>(10);
                        paperBuilder.AddAttribute(11, "title", "EDIT CATEGORY");
                        paperBuilder.AddAttribute(12, "icon", EditIcon);
                        paperBuilder.CloseComponent();
                    }
                    paperBuilder.OpenElement(13, "div");
                    paperBuilder.AddAttribute(14, "class", "mt-3");
                    paperBuilder.OpenComponent<EditForm>(15);
                    // The EditForm model is createProductCategoryDTO, whose Title the text field
                    // below reads and writes.
                    paperBuilder.AddAttribute(16, "Model", createProductCategoryDTO);
                    // Called only once DataAnnotationsValidator reports no errors; otherwise the
                    // dialog stays open with messages shown.
                    paperBuilder.AddAttribute(17, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleSubmit));
                    paperBuilder.AddAttribute(18, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                    {
                        formBuilder.OpenComponent<DataAnnotationsValidator>(19);
                        formBuilder.CloseComponent();

                        formBuilder.OpenComponent<MudTextField<string>>(20);
                        formBuilder.AddAttribute(21, "Class", "mb-5");
                        formBuilder.AddAttribute(22, "Label", "Category Name");
                        // Points validation at Title, so this field displays the messages raised
                        // for that property.
                        formBuilder.AddAttribute(23, "For", (Expression<Func<string>>)(() => createProductCategoryDTO.Title));
                        formBuilder.AddAttribute(24, "InputType", InputType.Text);
                        formBuilder.AddAttribute(25, "Variant", Variant.Outlined);
                        formBuilder.AddAttribute(26, "Margin", Margin.Dense);
                        // Required marks the field in MudBlazor; whether submission is blocked
                        // also depends on the validation attributes of the DTO type.
                        formBuilder.AddAttribute(27, "Required", true);
                        formBuilder.AddAttribute(28, "Value", createProductCategoryDTO.Title);
                        // Together with Value this binds the field both ways; edits go straight
                        // into the DTO, and the component re-renders because it is the callback's
                        // receiver.
                        formBuilder.AddAttribute(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => createProductCategoryDTO.Title = value));
                        formBuilder.CloseComponent();

                        formBuilder.OpenElement(30, "div");
                        formBuilder.AddAttribute(31, "class", "d-flex justify-content-end");
                        // The button label and CSS class follow the same Id test as the header.
                        if (Id == null)
                        {
                            formBuilder.OpenComponent<SubmitButton>(32);
                            formBuilder.AddAttribute(33, "isLoading", isLoading);
                            formBuilder.AddAttribute(34, "button_name", "SUBMIT");
                            formBuilder.AddAttribute(35, "className", "submit-btn");
                            formBuilder.CloseComponent();
                        }
                        else
                        {
                            formBuilder.OpenComponent<SubmitButton>(36);
                            formBuilder.AddAttribute(37, "isLoading", isLoading);
                            formBuilder.AddAttribute(38, "button_name", "EDIT");
                            formBuilder.AddAttribute(39, "className", "edit-btn");
                            formBuilder.CloseComponent();
                        }
                        formBuilder.CloseElement();
                    }));
                    paperBuilder.CloseComponent();
                    paperBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Invoked before the first render and after every parameter update; resetting
        /// loadingProgress first makes each reload show the skeleton until the await finishes.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            loadingProgress = true;
            if (Id == null)
            {
                // Add mode only clears the category; the form model is not touched.
                singleCategory = new();
            }
            else
            {
                singleCategory = await ClientProductCategoryService.GetSingleProductCategory((int)Id);
                // Builds a fresh form model from the fetched title; for example, loading category
                // 3 opens the field with category 3's current name.
                createProductCategoryDTO = new()
                {
                    Title = singleCategory.Title,
                };
            }
            loadingProgress = false;
        }
        async Task HandleSubmit()
        {
            // Hands the edited DTO back as DialogResult.Ok; the opener reads it from the dialog
            // result.
            MudDialog.Close(DialogResult.Ok(createProductCategoryDTO));
        }
    }
}
