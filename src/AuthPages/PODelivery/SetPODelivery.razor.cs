/*
 * Shows a dialog for entering a delivery's ETA, notes and photos, and returns the filled
 * SetDeliveryDTO as the dialog result. When Id is set, OnParametersSetAsync loads the delivery
 * through ClientPODeliveryService, copies its ETA and notes into the form model and its image URLs
 * into imgs, showing a skeleton until loading ends. Files picked through the upload button are
 * checked for type and size and kept in files. On a valid submit they are streamed into the shared
 * multipart content. They are uploaded through the blob service only when imgs is empty, and the
 * returned URLs are stored on the model before the dialog closes. The same imgs list decides both
 * whether the upload button or the carousels render and whether an upload happens.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.Header;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.Services.ClientNest.ClientBlobStorageService;
using RaldaTor.Services.ClientNest.ClientPODeliveryService;
using RaldaTor.Shared.DTOs.PaymentCycleDTO.PODeliveryDTO;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using static System.Net.WebRequestMethods;

namespace RaldaTor.AuthPages.PODelivery
{
    public class SetPODelivery : ComponentBase
    {
        // =================================================================
        // == INJECTED SERVICES
        // =================================================================
        [Inject] private ISnackbar Snackbar { get; set; }
        [Inject] IClientBlobStorageService ClientBlobStorageService { get; set; }
        [Inject] IClientPODeliveryService ClientPODeliveryService { get; set; }

        // =================================================================
        // == STATE PROPERTIES
        // =================================================================
        [CascadingParameter] private MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();

        /// <summary>
        /// Null means no stored delivery is read; any value makes OnParametersSetAsync fetch that
        /// delivery and overwrite the form model from it.
        /// </summary>
        [Parameter]
        public int? Id { get; set; }

        /// <summary>
        /// Replaced on every parameter pass, either with a blank object or with the fetched result,
        /// which may be null.
        /// </summary>
        [Parameter]
        public GetPODeliveryDTO singleDelivery { get; set; } = new GetPODeliveryDTO();

        /// <summary>
        /// Form model bound to the EditForm and handed back through MudDialog.Close; when a
        /// delivery loads it is replaced by a new object, so values passed in by the caller are
        /// dropped in that case.
        /// </summary>
        [Parameter]
        public SetDeliveryDTO setDeliveryDTO { get; set; } = new SetDeliveryDTO();
        /// <summary>
        /// Passed to SubmitButton; set true at the start of HandleSubmit and false after the dialog
        /// is closed.
        /// </summary>
        public bool isLoading;

        /// <summary>
        /// One multipart body for the component's lifetime; TransferImageToMultiContentForm appends
        /// a part to it per buffered file and the whole body is passed to the blob upload.
        /// </summary>
        private MultipartFormDataContent content = new MultipartFormDataContent();
        /// <summary>
        /// Browser files that passed isImageValid, held until submit streams them into content.
        /// </summary>
        private List<IBrowserFile> files = new List<IBrowserFile>();
        /// <summary>
        /// 5,242,880 bytes is 5 × 1024 × 1024; it is both the size limit in isImageValid and the
        /// read limit given to OpenReadStream.
        /// </summary>
        private long maxFileSize = 5242880L;

        /// <summary>
        /// URLs of images already stored for the loaded delivery; a non-empty list replaces the
        /// upload button with carousels and skips the upload on submit.
        /// </summary>
        private List<string> imgs = new List<string>();
        /// <summary>
        /// Starts true so the first render shows the skeleton before any fetched data is available.
        /// </summary>
        private bool loadingProgress = true;

        // =================================================================
        // == RENDERING
        // =================================================================

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Returning early keeps the dialog and form out of the tree until OnParametersSetAsync
            // finishes.
            if (loadingProgress)
            {
                builder.OpenComponent<TableSkeletonLoading>(0);
                builder.CloseComponent();
                return;
            }

            builder.OpenComponent<MudBlazor.MudDialog>(1);
            builder.AddAttribute(2, "DialogContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<MudPaper>(3);
                dialogBuilder.AddComponentParameter(4, "Class", "px-sm-2 mt-n4 px-1 pb-4");
                dialogBuilder.AddComponentParameter(5, "Elevation", 0);
                dialogBuilder.AddAttribute(6, "ChildContent", (RenderFragment)(paperBuilder =>
                {
                    paperBuilder.OpenComponent<HeaderInfos>(7);
                    paperBuilder.AddComponentParameter(8, "title", "SET DELIVERY");
                    paperBuilder.AddComponentParameter(9, "icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M3 15h.78c.55-.61 1.34-1 2.22-1s1.67.39 2.22 1H15V6H3v9z\" opacity=\".3\"/><path d=\"M17 8V4H3c-1.1 0-2 .9-2 2v11h2c0 1.66 1.34 3 3 3s3-1.34 3-3h6c0 1.66 1.34 3 3 3s3-1.34 3-3h2v-5l-3-4h-3zM6 18c-.55 0-1-.45-1-1s.45-1 1-1 1 .45 1 1-.45 1-1 1zm9-3H8.22c-.55-.61-1.33-1-2.22-1s-1.67.39-2.22 1H3V6h12v9zm3 3c-.55 0-1-.45-1-1s.45-1 1-1 1 .45 1 1-.45 1-1 1zm-1-6V9.5h2.5l1.96 2.5H17z\"/>");
                    paperBuilder.CloseComponent();

                    paperBuilder.OpenElement(10, "div");
                    paperBuilder.AddAttribute(11, "class", "mt-3");
                    paperBuilder.OpenComponent<EditForm>(12);
                    paperBuilder.AddComponentParameter(13, "Model", setDeliveryDTO);
                    paperBuilder.AddComponentParameter(14, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleSubmit));
                    // The EditContext argument is not used; fields are bound straight to
                    // setDeliveryDTO through their value and change callbacks.
                    paperBuilder.AddAttribute(15, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                    {
                        formBuilder.OpenComponent<DataAnnotationsValidator>(16);
                        formBuilder.CloseComponent();

                        formBuilder.OpenElement(17, "div");
                        formBuilder.AddAttribute(18, "class", "mb-8");
                        // Picking files fills files, not imgs, so the upload button stays after a
                        // selection; only a loaded delivery with images switches to the carousel.
                        if (imgs.Count == 0)
                        {
                            formBuilder.OpenComponent<ListUploadButton>(19);
                            formBuilder.AddComponentParameter(20, "OnFilesSelected", EventCallback.Factory.Create<IReadOnlyList<IBrowserFile>>(this, HandleFilesSelected));
                            formBuilder.AddComponentParameter(21, "title", "delivery");
                            formBuilder.CloseComponent();
                        }
                        else
                        {
                            // With Invert set, each MudHidden shows its content only at its own
                            // breakpoint, so a 400px carousel with bullets shows from small
                            // screens up and a 250px one without bullets on extra-small screens.
                            formBuilder.OpenComponent<MudHidden>(22);
                            formBuilder.AddComponentParameter(23, "Breakpoint", Breakpoint.SmAndUp);
                            formBuilder.AddComponentParameter(24, "Invert", true);
                            formBuilder.AddAttribute(25, "ChildContent", ImageCarousel("height:400px; border-radius: 12px!important;", true, 400));
                            formBuilder.CloseComponent();

                            formBuilder.OpenComponent<MudHidden>(26);
                            formBuilder.AddComponentParameter(27, "Breakpoint", Breakpoint.Xs);
                            formBuilder.AddComponentParameter(28, "Invert", true);
                            formBuilder.AddAttribute(29, "ChildContent", ImageCarousel("height:250px; border-radius: 12px!important;", false, 250));
                            formBuilder.CloseComponent();
                        }
                        formBuilder.CloseElement();

                        formBuilder.OpenComponent<MudDatePicker>(30);
                        formBuilder.AddComponentParameter(31, "Class", "mb-5");
                        formBuilder.AddComponentParameter(32, "Label", "ETA");
                        formBuilder.AddComponentParameter(33, "Variant", Variant.Outlined);
                        formBuilder.AddComponentParameter(34, "Margin", Margin.Dense);
                        formBuilder.AddComponentParameter(35, "Required", true);
                        formBuilder.AddComponentParameter(36, "Date", setDeliveryDTO.ETA);
                        // Writes the picked date straight into the model; a callback created with
                        // this also re-renders the component.
                        formBuilder.AddComponentParameter(37, "DateChanged", EventCallback.Factory.Create<DateTime?>(this, (DateTime? value) =>
                        {
                            setDeliveryDTO.ETA = value;
                        }));
                        formBuilder.CloseComponent();

                        formBuilder.OpenComponent<MudTextField<string>>(38);
                        formBuilder.AddComponentParameter(39, "Class", "mb-5");
                        formBuilder.AddComponentParameter(40, "Label", "Delivery Notes");
                        formBuilder.AddComponentParameter(41, "Lines", 4);
                        // The For expression links the field to DeliveryNotes in the EditContext,
                        // so DataAnnotationsValidator messages for that property appear under it.
                        formBuilder.AddComponentParameter(42, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => setDeliveryDTO.DeliveryNotes));
                        formBuilder.AddComponentParameter(43, "InputType", InputType.Text);
                        formBuilder.AddComponentParameter(44, "Variant", Variant.Outlined);
                        formBuilder.AddComponentParameter(45, "Margin", Margin.Dense);
                        formBuilder.AddComponentParameter(46, "Value", setDeliveryDTO.DeliveryNotes);
                        formBuilder.AddComponentParameter(47, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) =>
                        {
                            setDeliveryDTO.DeliveryNotes = value;
                        }));
                        formBuilder.CloseComponent();

                        formBuilder.OpenElement(48, "div");
                        formBuilder.AddAttribute(49, "class", "d-flex justify-content-end");
                        formBuilder.OpenComponent<SubmitButton>(50);
                        formBuilder.AddComponentParameter(51, "isLoading", isLoading);
                        formBuilder.AddComponentParameter(52, "button_name", "SUBMIT");
                        formBuilder.AddComponentParameter(53, "className", "submit-btn");
                        formBuilder.CloseComponent();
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
        /// Builds a new fragment on each call; it reads imgs only when rendered, so it always shows
        /// the list as it is at that render.
        /// </summary>
        private RenderFragment ImageCarousel(string style, bool showBullets, int height) => builder =>
        {
            builder.OpenComponent<MudCarousel<object>>(0);
            builder.AddComponentParameter(1, "Class", "mud-width-full");
            builder.AddComponentParameter(2, "Style", style);
            builder.AddComponentParameter(3, "ShowArrows", true);
            builder.AddComponentParameter(4, "ShowBullets", showBullets);
            builder.AddComponentParameter(5, "EnableSwipeGesture", true);
            builder.AddComponentParameter(6, "AutoCycle", false);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(carouselBuilder =>
            {
                // One carousel item per stored URL, in the order the service returned them; an
                // empty list gives a carousel with no items.
                foreach (var img in imgs)
                {
                    carouselBuilder.OpenComponent<MudCarouselItem>(8);
                    carouselBuilder.AddComponentParameter(9, "Color", Color.Primary);
                    carouselBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(itemBuilder =>
                    {
                        itemBuilder.OpenElement(11, "div");
                        itemBuilder.AddAttribute(12, "class", "d-flex justify-content-center");
                        itemBuilder.AddAttribute(13, "style", "height:100%; background: #C6CAD4!important");
                        itemBuilder.OpenComponent<MudImage>(14);
                        itemBuilder.AddComponentParameter(15, "Src", img);
                        itemBuilder.AddComponentParameter(16, "Height", (int?)height);
                        itemBuilder.CloseComponent();
                        itemBuilder.CloseElement();
                    }));
                    carouselBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();
        };

        // =================================================================
        // == COMPONENT LIFECYCLE
        // =================================================================

        protected override async Task OnParametersSetAsync()
        {
            // Blazor renders after the first await, so setting this before fetching shows the
            // skeleton while the request runs.
            loadingProgress = true;

            // With no Id only singleDelivery is reset; setDeliveryDTO and imgs keep whatever they
            // already held.
            if (Id == null)
            {
                singleDelivery = new GetPODeliveryDTO();
            }
            else
            {
                var UpdateDelivery = await ClientPODeliveryService.GetDeliveryDetails(Id.Value);
                singleDelivery = UpdateDelivery;

                // On a null result the form keeps its previous model and images, and loading still
                // ends below.
                if (singleDelivery is not null)
                {

                    // Only ETA and notes are copied; ImageURLs on the new model keeps its default.
                    setDeliveryDTO = new SetDeliveryDTO
                    {
                        ETA = singleDelivery.ETA,
                        DeliveryNotes = singleDelivery.DeliveryNotes
                    };

                    // image
                    // The list is cleared first, so a second pass through this method does not
                    // show the same images again.
                    imgs.Clear();
                    foreach (var carouselImage in singleDelivery.DeliveryCarousels)
                    {
                        imgs.Add(carouselImage.ImageURL);
                    }

                }
            }

            // Set after either branch, so the form appears whether the fetch found a delivery or
            // not.
            loadingProgress = false;
        }

        // =================================================================
        // == CORE LOGIC METHODS
        // =================================================================

        private async Task HandleSubmit()
        {
            isLoading = true;
            // Every buffered file is streamed into content before the check below, even when the
            // upload is then skipped.
            TransferImageToMultiContentForm();

            // Uploads only when there are no stored images; for a loaded delivery that has images,
            // ImageURLs is not set here.
            if (imgs.Count == 0)
            {
                List<string> imageURLs = await ClientBlobStorageService.UploadPODeliveryCarousel(content);
                setDeliveryDTO.ImageURLs = imageURLs;
            }

            // The caller receives setDeliveryDTO as the Ok result of the dialog.
            MudDialog.Close(DialogResult.Ok(setDeliveryDTO));
            isLoading = false;
        }

        private void TransferImageToMultiContentForm()
        {
            for (int i = 0; files.Count > i; i++)
            {
                var item = files[i];
                // Each stream is capped at maxFileSize, matching the limit already checked when
                // the file was accepted.
                var fileContent = new StreamContent(item.OpenReadStream(maxFileSize));
                // The part's content type is the type the browser reported, already limited to
                // JPEG or PNG by isImageValid.
                fileContent.Headers.ContentType = new MediaTypeHeaderValue(item.ContentType);

                // Each part is named "files", with the quotes kept in the header value, and
                // carries the browser file name as its file name.
                content.Add(fileContent, "\"files\"", item.Name);
            }
        }

        /// <summary>
        /// Checks the type first and the size second, so a file failing both shows only the
        /// invalid-image message; each rejected file raises its own snackbar.
        /// </summary>
        private bool isImageValid(IBrowserFile file)
        {
            var fileType = file.ContentType;
            // The match is exact and case-sensitive, so only these three content types pass; a
            // WebP or GIF file, for example, is rejected.
            if (!(fileType == "image/jpeg" || fileType == "image/png" || fileType == "image/jpg"))
            {
                Snackbar.Add("Please upload a valid image.", Severity.Error, options =>
                {
                    options.ShowTransitionDuration = 200;
                    options.HideTransitionDuration = 400;
                    options.VisibleStateDuration = 2500;
                });

                return false;
            }
            else if (file.Size > maxFileSize)
            {
                // check if the ile size exceeds 5mb
                Snackbar.Add("The uploaded image is too large.", Severity.Error, options =>
                {
                    options.ShowTransitionDuration = 200;
                    options.HideTransitionDuration = 400;
                    options.VisibleStateDuration = 2500;
                });

                return false;
            }

            // Reached only when the type is allowed and the size is at most maxFileSize: a PNG of
            // 5,242,881 bytes fails above, while one of exactly 5,242,880 bytes passes.
            return true;
        }

        /// <summary>
        /// Valid files are appended to any from earlier selections, with no check for duplicates;
        /// invalid ones are dropped after their snackbar.
        /// </summary>
        private void HandleFilesSelected(IReadOnlyList<IBrowserFile> selectedFiles)
        {
            foreach (var file in selectedFiles)
            {
                if (isImageValid(file))
                    files.Add(file);
            }
        }
    }
}
