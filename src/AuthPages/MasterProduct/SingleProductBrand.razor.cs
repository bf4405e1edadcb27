/*
 * Renders a MudBlazor dialog form for adding or editing a product brand, with the mode chosen by
 * whether Id is null. On each parameter change, OnParametersSetAsync runs first: given an Id, it
 * fetches the brand through the injected service and copies its Title into createProductBrandDTO,
 * the form's model. While that runs, loadingProgress makes BuildRenderTree draw only a skeleton.
 * On a valid submit the dialog closes with the DTO as its Ok result, so the component that opened
 * the dialog receives the entered title; nothing is saved here.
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
using RaldaTor.Services.ClientNest.ClientProductBrandService;
using RaldaTor.Shared.DTOs.MasterProductDTO;
using RaldaTor.Shared.Models.Products;

namespace RaldaTor.AuthPages.MasterProduct
{
	public class SingleProductBrand: ComponentBase
	{
        /// <summary>
        /// SVG path markup handed to HeaderInfos as its icon; AddIcon is used when Id is null and
        /// EditIcon otherwise.
        /// </summary>
        private const string AddIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>";
        private const string EditIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>";

        [Inject]
        IClientProductBrandService ClientProductBrandService { get; set; }
        /// <summary>
        /// Supplied by the enclosing MudBlazor dialog; HandleSubmit closes this instance to return
        /// the result to the caller.
        /// </summary>
        [CascadingParameter] MudDialogInstance MudDialog { get; set; } = new();
        /// <summary>
        /// Null means add mode; a value selects the brand to load and switches the header and
        /// button to their edit variants.
        /// </summary>
        [Parameter]
        public int? Id { get; set; }
        [Parameter]
        public ProductBrand singleBrand { get; set; } = new();

        /// <summary>
        /// Form model. In edit mode OnParametersSetAsync replaces it with a new DTO that holds the
        /// loaded title; in add mode the supplied or default instance is used unchanged.
        /// </summary>
        [Parameter]
        public CreateProductBrandDTO createProductBrandDTO { get; set; } = new();

        /// <summary>
        /// Starts true so that the first render, which happens before any fetch completes, shows
        /// the skeleton rather than an empty form.
        /// </summary>
        private bool loadingProgress = true;
        public bool isLoading = false;

        /// <summary>
        /// Sequence numbers are fixed literals because Blazor's diff matches frames by them, so
        /// each must stay unique and tied to the same frame across renders. Renumbering or reusing
        /// one can make the diff patch the wrong element.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (loadingProgress)
            {
                // While loading, the skeleton is the whole output and no dialog frames are
                // emitted.
                builder.OpenComponent<TableSkeletonLoading>(0);
                builder.CloseComponent();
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
                    // The two header branches use separate sequence numbers (7-9 and 10-12), so a
                    // switch between add and edit is diffed as a different frame rather than as
                    // changed attributes.
                    if (Id == null)
                    {
                        paperBuilder.OpenComponent<HeaderInfos>(7);
                        paperBuilder.AddAttribute(8, "title", "ADD BRAND");
                        paperBuilder.AddAttribute(9, "icon", AddIcon);
                        paperBuilder.CloseComponent();
                    }
                    else
                    {
                        paperBuilder.OpenComponent<HeaderInfos>(10);
                        paperBuilder.AddAttribute(11, "title", "EDIT BRAND");
                        paperBuilder.AddAttribute(12, "icon", EditIcon);
                        paperBuilder.CloseComponent();
                    }
                    paperBuilder.OpenElement(13, "div");
                    paperBuilder.AddAttribute(14, "class", "mt-3");
                    paperBuilder.OpenComponent<EditForm>(15);
                    paperBuilder.AddAttribute(16, "Model", createProductBrandDTO);
                    // HandleSubmit runs only after validation passes; an invalid form shows its
                    // messages and keeps the dialog open.
                    paperBuilder.AddAttribute(17, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleSubmit));
                    paperBuilder.AddAttribute(18, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                    {
                        // Validates createProductBrandDTO against its data annotation attributes,
                        // per field as values change and for the whole model on submit.
                        formBuilder.OpenComponent<DataAnnotationsValidator>(19);
                        formBuilder.CloseComponent();

                        formBuilder.OpenComponent<MudTextField<string>>(20);
                        formBuilder.AddAttribute(21, "Class", "mb-5");
                        formBuilder.AddAttribute(22, "Label", "Brand Name");
                        // The For expression ties this input to Title in the EditContext, so that
                        // the input shows Title's validation messages.
                        formBuilder.AddAttribute(23, "For", (Expression<Func<string>>)(() => createProductBrandDTO.Title));
                        formBuilder.AddAttribute(24, "InputType", InputType.Text);
                        formBuilder.AddAttribute(25, "Variant", Variant.Outlined);
                        formBuilder.AddAttribute(26, "Margin", Margin.Dense);
                        formBuilder.AddAttribute(27, "Required", true);
                        // Value and ValueChanged form a manual two-way binding: each edit writes
                        // straight into the DTO, and because the callback's receiver is this
                        // component, it re-renders afterwards.
                        formBuilder.AddAttribute(28, "Value", createProductBrandDTO.Title);
                        formBuilder.AddAttribute(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => createProductBrandDTO.Title = value));
                        formBuilder.CloseComponent();

                        formBuilder.OpenElement(30, "div");
                        formBuilder.AddAttribute(31, "class", "d-flex justify-content-end");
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
        /// Runs before the first render and again whenever a parameter changes. Because
        /// loadingProgress is set before the await, the render Blazor makes when the method first
        /// yields shows the skeleton, and the render after completion shows the form.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            loadingProgress = true;
            // In add mode the brand is reset and the form model is left as it stands.
            if (Id == null)
            {
                singleBrand = new();
            }
            else
            {
                // For example, Id = 5 fetches brand 5, and the DTO becomes a new object carrying
                // that brand's title, so the text field opens filled in.
                singleBrand = await ClientProductBrandService.GetSingleProductBrand((int)Id);
                // On a null result the DTO is not replaced, so the form keeps whatever model it
                // already had.
                if (singleBrand is not null)
                {
                    createProductBrandDTO = new()
                    {
                        Title = singleBrand.Title,

                    };
                }
            }
            loadingProgress = false;
        }
        /// <summary>
        /// Returns the DTO wrapped in DialogResult.Ok; whoever awaits the dialog's result decides
        /// what to do with it.
        /// </summary>
        async Task HandleSubmit()
        {
            MudDialog.Close(DialogResult.Ok(createProductBrandDTO));
        }
    }
}
