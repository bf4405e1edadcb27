/*
 * Renders a MudBlazor dialog form for adding or editing a master product, building all markup in
 * code with RenderTreeBuilder. A null Id means add mode; a value means the product is fetched in
 * OnParametersSetAsync and copied into createMasterProduct, which every input reads and writes
 * through Value/ValueChanged pairs. Brands and categories are requested once in OnInitializedAsync
 * and then read from the service's getBrands and getCategories to fill the two selects. Chosen
 * images are checked and collected in files; on a valid submit they are packed into multipart
 * content and, when imgs is empty, uploaded through the blob storage service, and the model is
 * returned as the dialog result.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.Header;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.Services.ClientNest.ClientBlobStorageService;
using RaldaTor.Services.ClientNest.ClientMasterProductService;
using RaldaTor.Shared.DTOs.MasterProductDTO;
using RaldaTor.Shared.Models.Products;
using System.Linq.Expressions;
using System.Net.Http.Headers;

namespace RaldaTor.AuthPages.MasterProduct
{
    /// <summary>
    /// The whole UI comes from BuildRenderTree, and the loadingProgress field decides whether the
    /// skeleton or the dialog is drawn.
    /// </summary>
    public class SingleMasterProduct: ComponentBase
    {
        [Inject]
        private ISnackbar Snackbar { get; set; }
        [Inject]
        private IClientBlobStorageService ClientBlobStorageService { get; set; }
        [Inject]
        private IClientMasterProductService ClientMasterProductService { get; set; }

        /// <summary>
        /// When the component is hosted in a MudBlazor dialog, the cascading instance replaces this
        /// default, and HandleSubmit closes the dialog through it.
        /// </summary>
        [CascadingParameter]
        private MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();
        /// <summary>
        /// Null selects add mode (ADD header, SUBMIT button); any value selects edit mode and is
        /// the id passed to GetSingleMasterProduct.
        /// </summary>
        [Parameter]
        public int? Id { get; set; }
        /// <summary>
        /// Overwritten on every parameter set, with a fresh object in add mode or the fetched
        /// product in edit mode; it serves only as the source that edit mode copies into
        /// createMasterProduct.
        /// </summary>
        [Parameter]
        public GetMasterProduct singleProduct { get; set; } = new GetMasterProduct();
        /// <summary>
        /// The EditForm model that every input and the DataAnnotationsValidator work on, and the
        /// object handed back when the dialog closes.
        /// </summary>
        [Parameter]
        public CreateMasterProduct createMasterProduct { get; set; } = new CreateMasterProduct();

        /// <summary>
        /// Options for the UOM select, listed in this order; the chosen string is stored as-is in
        /// createMasterProduct.UOM.
        /// </summary>
        private static readonly string[] unitsOfMeasure = { "CONTAINER", "G", "GAL", "KG", "PACK", "PC", "PCS", "SET" };

        /// <summary>
        /// Sequence numbers here and in the builder methods are fixed per source position so
        /// Blazor's diff can match frames between renders; reusing or reordering them changes how
        /// updates are applied.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // loadingProgress starts true and OnParametersSetAsync clears it, so the form is never
            // drawn before the product and lookup lists have been awaited.
            if (loadingProgress)
            {
                builder.OpenComponent<TableSkeletonLoading>(0);
                builder.CloseComponent();
                return;
            }

            builder.OpenComponent<MudBlazor.MudDialog>(1);
            // The dialog body is passed as a RenderFragment attribute, so BuildPaperContent runs
            // inside the dialog's own render rather than inline here.
            builder.AddAttribute(2, "DialogContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<MudPaper>(3);
                dialogBuilder.AddAttribute(4, "Class", "px-sm-2 mt-n4 px-1 pb-4");
                dialogBuilder.AddAttribute(5, "Elevation", 0);
                dialogBuilder.AddAttribute(6, "ChildContent", (RenderFragment)BuildPaperContent);
                dialogBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Draws the header and the EditForm; the add and edit branches use different sequence
        /// numbers (0-2 vs 3-5), so switching Id makes Blazor replace the header instead of
        /// patching it.
        /// </summary>
        private void BuildPaperContent(RenderTreeBuilder builder)
        {
            if (Id == null)
            {
                builder.OpenComponent<HeaderInfos>(0);
                builder.AddAttribute(1, "title", "ADD PRODUCT");
                builder.AddAttribute(2, "icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>");
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<HeaderInfos>(3);
                builder.AddAttribute(4, "title", "EDIT PRODUCT");
                builder.AddAttribute(5, "icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>");
                builder.CloseComponent();
            }

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "mt-3");
            builder.OpenComponent<EditForm>(8);
            builder.AddAttribute(9, "Model", createMasterProduct);
            // OnValidSubmit only fires after the DataAnnotationsValidator finds
            // createMasterProduct valid, so HandleSubmit never runs with a failing model.
            builder.AddAttribute(10, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleSubmit));
            // The EditContext argument is ignored; the lambda returns BuildFormContent as the
            // form's fragment for every context.
            builder.AddAttribute(11, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the fields inside the EditForm; each input writes straight back to
        /// createMasterProduct, so the model holds the latest values at submit time.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder builder)
        {
            // Validates createMasterProduct by its data-annotation attributes and feeds the result
            // to the EditForm.
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "mb-8");
            builder.OpenComponent<ListUploadButton>(3);
            // Each selection from the upload button goes to HandleFilesSelected, which adds to
            // files rather than replacing it.
            builder.AddAttribute(4, "OnFilesSelected", EventCallback.Factory.Create<IReadOnlyList<IBrowserFile>>(this, HandleFilesSelected));
            builder.AddAttribute(5, "title", "product");
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<MudTextField<string>>(6);
            builder.AddAttribute(7, "Class", "mb-5");
            builder.AddAttribute(8, "Label", "Product Name");
            // The For expression ties this field to createMasterProduct.Title, so validation
            // messages for that property appear on it.
            builder.AddAttribute(9, "For", (Expression<Func<string>>)(() => createMasterProduct.Title));
            builder.AddAttribute(10, "InputType", InputType.Text);
            builder.AddAttribute(11, "Variant", Variant.Outlined);
            builder.AddAttribute(12, "Margin", Margin.Dense);
            builder.AddAttribute(13, "Required", true);
            builder.AddAttribute(14, "Value", createMasterProduct.Title);
            // Creating the callback with this as receiver makes the component re-render after each
            // change, which keeps Value in step with the model.
            builder.AddAttribute(15, "ValueChanged", EventCallback.Factory.Create<string>(this, value => createMasterProduct.Title = value));
            builder.CloseComponent();

            builder.OpenComponent<MudTextField<string>>(16);
            builder.AddAttribute(17, "Class", "mb-5");
            builder.AddAttribute(18, "Label", "Description﹙optional﹚");
            builder.AddAttribute(19, "Lines", 5);
            builder.AddAttribute(20, "For", (Expression<Func<string>>)(() => createMasterProduct.Description));
            builder.AddAttribute(21, "InputType", InputType.Text);
            builder.AddAttribute(22, "Variant", Variant.Outlined);
            builder.AddAttribute(23, "Margin", Margin.Dense);
            builder.AddAttribute(24, "Value", createMasterProduct.Description);
            builder.AddAttribute(25, "ValueChanged", EventCallback.Factory.Create<string>(this, value => createMasterProduct.Description = value));
            builder.CloseComponent();

            builder.OpenComponent<MudTextField<string>>(26);
            builder.AddAttribute(27, "Class", "mb-5");
            builder.AddAttribute(28, "Label", "SKU");
            builder.AddAttribute(29, "For", (Expression<Func<string>>)(() => createMasterProduct.SKU));
            builder.AddAttribute(30, "InputType", InputType.Text);
            builder.AddAttribute(31, "Variant", Variant.Outlined);
            builder.AddAttribute(32, "Margin", Margin.Dense);
            builder.AddAttribute(33, "Required", true);
            builder.AddAttribute(34, "Value", createMasterProduct.SKU);
            builder.AddAttribute(35, "ValueChanged", EventCallback.Factory.Create<string>(this, value => createMasterProduct.SKU = value));
            builder.CloseComponent();

            builder.OpenComponent<MudSelect<string>>(36);
            builder.AddAttribute(37, "Class", "mb-4");
            builder.AddAttribute(38, "Margin", Margin.Dense);
            builder.AddAttribute(39, "AnchorOrigin", Origin.BottomCenter);
            builder.AddAttribute(40, "Label", "UOM");
            builder.AddAttribute(41, "Required", true);
            builder.AddAttribute(42, "Variant", Variant.Outlined);
            builder.AddAttribute(43, "Value", createMasterProduct.UOM);
            builder.AddAttribute(44, "ValueChanged", EventCallback.Factory.Create<string>(this, value => createMasterProduct.UOM = value));
            builder.AddAttribute(45, "ChildContent", (RenderFragment)(itemsBuilder =>
            {
                // Reusing sequence 46 for every item is how Blazor expresses repeated content;
                // without keys, items are matched by position between renders.
                foreach (var unit in unitsOfMeasure)
                {
                    itemsBuilder.OpenComponent<MudSelectItem<string>>(46);
                    itemsBuilder.AddAttribute(47, "Value", unit);
                    itemsBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();

            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "class", "d-lg-flex d-md-flex d-sm-block justify-space-between gap-3");

            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "col mb-5");
            // Bound as decimal, so the typed text is parsed into a number before ValueChanged
            // updates PkgQnty.
            builder.OpenComponent<MudTextField<decimal>>(52);
            builder.AddAttribute(53, "Label", "Packaging Qty");
            builder.AddAttribute(54, "For", (Expression<Func<decimal>>)(() => createMasterProduct.PkgQnty));
            builder.AddAttribute(55, "InputType", InputType.Number);
            builder.AddAttribute(56, "step", "0.01");
            builder.AddAttribute(57, "Variant", Variant.Outlined);
            builder.AddAttribute(58, "Margin", Margin.Dense);
            builder.AddAttribute(59, "required", true);
            builder.AddAttribute(60, "Value", createMasterProduct.PkgQnty);
            builder.AddAttribute(61, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => createMasterProduct.PkgQnty = value));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "class", "col mb-5");
            builder.OpenComponent<MudTextField<decimal>>(64);
            builder.AddAttribute(65, "Label", "Packaging Cost");
            builder.AddAttribute(66, "For", (Expression<Func<decimal>>)(() => createMasterProduct.PkgCost));
            builder.AddAttribute(67, "InputType", InputType.Number);
            builder.AddAttribute(68, "step", "0.01");
            builder.AddAttribute(69, "Variant", Variant.Outlined);
            builder.AddAttribute(70, "Margin", Margin.Dense);
            builder.AddAttribute(71, "Required", true);
            builder.AddAttribute(72, "Value", createMasterProduct.PkgCost);
            builder.AddAttribute(73, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => createMasterProduct.PkgCost = value));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenElement(74, "div");
            builder.AddAttribute(75, "class", "d-lg-flex d-md-flex d-sm-block justify-space-between gap-3");

            builder.OpenElement(76, "div");
            builder.AddAttribute(77, "class", "col mb-5");
            builder.OpenComponent<MudSelect<int>>(78);
            builder.AddAttribute(79, "Class", "");
            builder.AddAttribute(80, "AnchorOrigin", Origin.BottomCenter);
            builder.AddAttribute(81, "Margin", Margin.Dense);
            builder.AddAttribute(82, "Label", "Categories");
            builder.AddAttribute(83, "Variant", Variant.Outlined);
            builder.AddAttribute(84, "Value", createMasterProduct.ProductCategoryId);
            builder.AddAttribute(85, "ValueChanged", EventCallback.Factory.Create<int>(this, value => createMasterProduct.ProductCategoryId = value));
            builder.AddAttribute(86, "ChildContent", (RenderFragment)(itemsBuilder =>
            {
                itemsBuilder.OpenComponent<MudSelectItem<int>>(87);
                // The disabled placeholder has value 0, the int default, so a model whose
                // ProductCategoryId is still 0 shows "-Select Category-" and the user cannot pick
                // it back.
                itemsBuilder.AddAttribute(88, "Value", 0);
                itemsBuilder.AddAttribute(89, "Disabled", true);
                itemsBuilder.AddAttribute(90, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(91, "-Select Category-")));
                itemsBuilder.CloseComponent();

                // Reads the list from the service on every render; OnInitializedAsync awaits
                // GetAllCategories before the form is first drawn.
                foreach (var category in ClientMasterProductService.getCategories)
                {
                    itemsBuilder.OpenComponent<MudSelectItem<int>>(92);
                    itemsBuilder.AddAttribute(93, "Value", category.Id);
                    itemsBuilder.AddAttribute(94, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(95, category.Title)));
                    itemsBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(96, "div");
            builder.AddAttribute(97, "class", "col mb-5");
            builder.OpenComponent<MudSelect<int>>(98);
            builder.AddAttribute(99, "Class", "");
            builder.AddAttribute(100, "AnchorOrigin", Origin.BottomCenter);
            builder.AddAttribute(101, "Margin", Margin.Dense);
            builder.AddAttribute(102, "Label", "Brand");
            builder.AddAttribute(103, "Variant", Variant.Outlined);
            builder.AddAttribute(104, "Value", createMasterProduct.ProductBrandId);
            builder.AddAttribute(105, "ValueChanged", EventCallback.Factory.Create<int>(this, value => createMasterProduct.ProductBrandId = value));
            builder.AddAttribute(106, "ChildContent", (RenderFragment)(itemsBuilder =>
            {
                // Same placeholder scheme as categories: value 0 matches an unset ProductBrandId.
                itemsBuilder.OpenComponent<MudSelectItem<int>>(107);
                itemsBuilder.AddAttribute(108, "Value", 0);
                itemsBuilder.AddAttribute(109, "Disabled", true);
                itemsBuilder.AddAttribute(110, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(111, "-Select Brand-")));
                itemsBuilder.CloseComponent();

                foreach (var brand in ClientMasterProductService.getBrands)
                {
                    itemsBuilder.OpenComponent<MudSelectItem<int>>(112);
                    itemsBuilder.AddAttribute(113, "Value", brand.Id);
                    itemsBuilder.AddAttribute(114, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(115, brand.Title)));
                    itemsBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenElement(116, "div");
            builder.AddAttribute(117, "class", "d-flex justify-content-end");
            // The button label and class follow the mode chosen by Id; isLoading is passed along
            // so the button can show the busy state.
            if (Id == null)
            {
                builder.OpenComponent<SubmitButton>(118);
                builder.AddAttribute(119, "isLoading", isLoading);
                builder.AddAttribute(120, "button_name", "SUBMIT");
                builder.AddAttribute(121, "className", "submit-btn");
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<SubmitButton>(122);
                builder.AddAttribute(123, "isLoading", isLoading);
                builder.AddAttribute(124, "button_name", "EDIT");
                builder.AddAttribute(125, "className", "edit-btn");
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Blazor awaits this before OnParametersSetAsync, so both lookup calls complete before
        /// loadingProgress is cleared and the selects are drawn.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await ClientMasterProductService.GetAllBrands();
            await ClientMasterProductService.GetAllCategories();
        }
        /// <summary>
        /// Runs on the first render and again whenever the parent supplies parameters, so in edit
        /// mode each call fetches the product again and replaces createMasterProduct, dropping
        /// values typed since.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            loadingProgress = true;
            if (Id == null)
            {
                // In add mode createMasterProduct is left as it is, either the parameter value or
                // its default empty instance.
                singleProduct = new();
            }
            else
            {
                var getProduct = await ClientMasterProductService.GetSingleMasterProduct(Id.Value);
                singleProduct = getProduct;

                // If the fetch returns null, createMasterProduct keeps its previous value and the
                // form opens with it.
                if(singleProduct is not null)
                {
                    createMasterProduct = new CreateMasterProduct
                    {
                        Title = singleProduct.Title,
                        Description = singleProduct.Description,
                        SKU = singleProduct.SKU,
                        UOM = singleProduct.UOM,
                        PkgQnty = singleProduct.PkgQnty,
                        PkgCost=  singleProduct.PkgCost,
                        ProductCategoryId = singleProduct.ProductCategoryId,
                        ProductBrandId = singleProduct.ProductBrandId
                    };
                }
            }

            loadingProgress = false;
        }
        /// <summary>
        /// Called only after validation passes; the upload (when done) finishes before the dialog
        /// closes, so the returned model already carries the image URLs.
        /// </summary>
        private async Task HandleSubmit()
        {
            isLoading = true;
            // Adds a stream part for each entry in files to the shared content field.
            TransferImageToMultiContentForm();
            // If no files were chosen, content has no parts and is still passed to
            // UploadProductCarousel.
            if(imgs.Count == 0)
            {
                var getImageURLs = await ClientBlobStorageService.UploadProductCarousel(content);
                createMasterProduct.ProductImageURLs = getImageURLs;
            }

            // Ends the dialog with createMasterProduct as its Ok data; whatever opened the dialog
            // receives the model from the dialog result.
            MudDialog.Close(DialogResult.Ok(createMasterProduct));
            isLoading = false;
        }

        #region ImageUploadToMultiContent
        private MultipartFormDataContent content = new MultipartFormDataContent();
        private List<IBrowserFile> files = new List<IBrowserFile>();
        /// <summary>
        /// 1024 * 1024 * 5 = 5,242,880 bytes; used both to reject large files on selection and as
        /// the read limit when opening their streams.
        /// </summary>
        private long maxFileSize = 1024 * 1024 * 5;
        /// <summary>
        /// Only wraps the files; the browser streams are read when the multipart content is
        /// serialized during the upload, not here.
        /// </summary>
        private void TransferImageToMultiContentForm()
        {
            foreach (var file in files)
            {
                // OpenReadStream throws if the file's Size exceeds the given limit; passing
                // maxFileSize raises it from the 500 KB default to 5 MB, matching the check in
                // isImageValid.
                var fileContent = new StreamContent(file.OpenReadStream(maxFileSize));
                fileContent.Headers.ContentType = new MediaTypeHeaderValue(file.ContentType);
                // Every part uses the quoted form field name "files" with the browser file name,
                // so all images arrive under one field.
                content.Add(content: fileContent, name: "\"files\"", file.Name);
            }
        }
        /// <summary>
        /// Checks the type first, so a file that is both the wrong type and too large shows only
        /// the type message; each rejection shows its own snackbar and returns false.
        /// </summary>
        private bool isImageValid(IBrowserFile file)
        {
            // Compares against the content type reported for the file, not its extension; a file
            // reported as image/gif, for example, is rejected.
            if (file.ContentType != "image/jpeg" && file.ContentType != "image/png" && file.ContentType != "image/jpg")
            {
                Snackbar.Add("Please upload a valid image.", Severity.Error, config =>
                {
                    config.ShowTransitionDuration = 200;
                    config.HideTransitionDuration = 400;
                    config.VisibleStateDuration = 2500;
                });
                return false;
            }

            // The comparison is strict, so a file of exactly 5,242,880 bytes passes and one of
            // 5,242,881 bytes is rejected.
            if (file.Size > maxFileSize)
            {
                Snackbar.Add("The uploaded image is too large.", Severity.Error, config =>
                {
                    config.ShowTransitionDuration = 200;
                    config.HideTransitionDuration = 400;
                    config.VisibleStateDuration = 2500;
                });
                return false;
            }
            return true;
        }
        #endregion

        #region HandleSelectedFiles
        private List<string> imgs = new List<string>();
        /// <summary>
        /// Files are appended, so choosing files several times adds to the earlier selection. Files
        /// that fail the type or size check are left out.
        /// </summary>
        private void HandleFilesSelected(IReadOnlyList<IBrowserFile> selectedFiles)
        {
            // Each file is judged alone: picking three files where one is a PDF adds the other two
            // and shows one error.
            foreach (var file in selectedFiles)
            {
                if (isImageValid(file))
                    files.Add(file);
            }
        }
        #endregion

        /// <summary>
        /// True until OnParametersSetAsync finishes, which keeps BuildRenderTree on the skeleton.
        /// </summary>
        private bool loadingProgress = true;
        /// <summary>
        /// Set while HandleSubmit runs and passed to whichever SubmitButton is rendered.
        /// </summary>
        public bool isLoading;
    }
}
