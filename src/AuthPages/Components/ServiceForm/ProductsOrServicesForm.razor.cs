/*
 * A Blazor component that edits a business's list of products or services. Each entry gets an
 * image picker, a name field, a rate field and a description field, and a button at the end adds a
 * blank entry. On each parameter set it takes the RegisterBizDTO from whichever of three parent
 * objects is supplied, and field edits are written onto that DTO's entries. Choosing a file does
 * not upload it here: the entry and file are sent up through OnProductImageUpdated. A caller can
 * later pass the collected pairs to UpdateProductImage, which uploads each file and stores the
 * returned URL on its entry.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.Header;
using RaldaTor.Response;
using RaldaTor.Services.ClientNest.ClientBlobStorageService;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO;

namespace RaldaTor.AuthPages.Components.ServiceForm
{
    public class ProductsOrServicesForm : ComponentBase
    {
		/// <summary>
		/// These hold the last parent object chosen in OnParametersSetAsync; rendering reads only
		/// DTO.
		/// </summary>
		private CreateCompanyProfileDTO CProfile { get; set; } = new CreateCompanyProfileDTO();
		private CreateBizPlanDTO BSP { get; set; } = new CreateBizPlanDTO();
		private CreateZALRIVOCoreDTO CoreDTO { get; set; } = new CreateZALRIVOCoreDTO();

		/// <summary>
		/// The object the form renders and edits; OnParametersSetAsync replaces it whenever one of
		/// the three parent parameters is non-null.
		/// </summary>
		public RegisterBizDTO DTO { get; set; } = new RegisterBizDTO();

		[Inject]
		private IClientBlobStorageService ClientBlobStorageService { get; set; }

		/// <summary>
		/// Only one file is kept for the whole form: the last one picked for any entry. Every
		/// entry's upload button receives it as FileData.
		/// </summary>
		private IBrowserFile LocalFileData;

		/// <summary>
		/// Raised on every file selection with the entry being edited and the chosen file; the
		/// caller decides when to upload.
		/// </summary>
		[Parameter] public EventCallback<ImageUpdateDTO<CreateCompanyProductOrServiceDTO>> OnProductImageUpdated { get; set; }

		/// <summary>
		/// Only one of these is used, by the precedence described on OnParametersSetAsync.
		/// </summary>
		[Parameter] public CreateCompanyProfileDTO CompanyProfile { get; set; }
		[Parameter] public CreateBizPlanDTO BizPlan { get; set; }
		[Parameter] public CreateZALRIVOCoreDTO ZALRIVOCore { get; set; }

		/// <summary>
		/// Renders a header, then one block per entry, then the add button. Sequence numbers must
		/// stay fixed per code position, so each loop pass reuses 5 through 61.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "px-sm-3 mt-n4");
			builder.OpenComponent<HeaderInfos>(2);
			builder.AddComponentParameter(3, "title", " COMPANY PRODUCTS/SERVICES");
			builder.AddComponentParameter(4, "icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>");
			builder.CloseComponent();
			builder.CloseElement();

			// With a null list only the header and the add button are rendered.
			if (DTO.CompanyProductOrServices != null)
			{
				foreach (var item in DTO.CompanyProductOrServices)
				{
					builder.OpenElement(5, "div");

					builder.OpenElement(6, "div");
					builder.AddAttribute(7, "class", "pt-4");
					builder.OpenComponent<SingleUploadButton>(8);
					builder.AddComponentParameter(9, "ObjectImg", item.ImgUrl);
					builder.AddComponentParameter(10, "ExistingImageUrl", item.ImgUrl);
					builder.AddComponentParameter(11, "Title", "product/service");
					// Each lambda captures its own loop item, so a file chosen in the third block
					// is reported with the third entry.
					builder.AddComponentParameter(12, "OnFileDataChanged", EventCallback.Factory.Create<IBrowserFile>(this, (IBrowserFile fileData) => HandleFileDataChanged(fileData, item)));
					builder.AddComponentParameter(13, "FileData", LocalFileData);
					// Lets the upload button write a URL straight onto this entry's ImgUrl.
					builder.AddComponentParameter(14, "SetImageUrl", new Func<string, Task>((string url) => SetImageUrl(url, item)));
					builder.CloseComponent();
					builder.CloseElement();

					builder.OpenElement(16, "div");
					builder.AddAttribute(17, "class", "d-sm-flex gap-3");

					builder.OpenElement(18, "div");
					builder.AddAttribute(19, "class", "pt-4 w-100");
					builder.OpenComponent<MudTextField<string>>(20);
					builder.AddComponentParameter(21, "Placeholder", "Software Solutions");
					// For links MudBlazor validation to the property; Value plus ValueChanged
					// gives manual two-way binding, because a lambda here cannot use @bind.
					builder.AddComponentParameter(22, "For", (Expression<Func<string>>)(() => item.ProductOrServiceName));
					builder.AddComponentParameter(23, "Label", "Product/Service Offered");
					builder.AddComponentParameter(24, "Required", true);
					builder.AddComponentParameter(25, "Margin", Margin.Dense);
					builder.AddComponentParameter(26, "InputType", InputType.Text);
					builder.AddComponentParameter(27, "Variant", Variant.Outlined);
					builder.AddComponentParameter(28, "Value", item.ProductOrServiceName);
					builder.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => item.ProductOrServiceName = value));
					builder.CloseComponent();
					builder.CloseElement();

					builder.OpenElement(31, "div");
					builder.AddAttribute(32, "class", "pt-4 w-100");
					// The rate is typed as text and bound to a float property, so the field
					// converts between the two.
					builder.OpenComponent<MudTextField<float>>(33);
					builder.AddComponentParameter(34, "Placeholder", "₱12345");
					builder.AddComponentParameter(35, "For", (Expression<Func<float>>)(() => item.Rates));
					builder.AddComponentParameter(36, "Label", "Rates");
					builder.AddComponentParameter(37, "Required", true);
					builder.AddComponentParameter(38, "Margin", Margin.Dense);
					builder.AddComponentParameter(39, "InputType", InputType.Text);
					builder.AddComponentParameter(40, "Variant", Variant.Outlined);
					builder.AddComponentParameter(41, "Value", item.Rates);
					builder.AddComponentParameter(42, "ValueChanged", EventCallback.Factory.Create<float>(this, (float value) => item.Rates = value));
					builder.CloseComponent();
					builder.CloseElement();

					builder.CloseElement();

					builder.OpenElement(44, "div");
					builder.AddAttribute(45, "class", "pt-4");
					builder.OpenComponent<MudTextField<string>>(46);
					builder.AddComponentParameter(47, "For", (Expression<Func<string>>)(() => item.Description));
					builder.AddComponentParameter(48, "Label", "Description");
					builder.AddComponentParameter(49, "Lines", 5);
					builder.AddComponentParameter(50, "Placeholder", "Our service is...");
					builder.AddComponentParameter(51, "Margin", Margin.Dense);
					builder.AddComponentParameter(52, "InputType", InputType.Text);
					builder.AddComponentParameter(53, "Variant", Variant.Outlined);
					builder.AddComponentParameter(54, "Required", true);
					builder.AddComponentParameter(55, "Value", item.Description);
					builder.AddComponentParameter(56, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => item.Description = value));
					builder.CloseComponent();
					builder.CloseElement();

					builder.OpenElement(58, "div");
					builder.AddAttribute(59, "class", "pt-4");
					builder.OpenComponent<MudDivider>(60);
					builder.AddComponentParameter(61, "Class", "my-5");
					builder.CloseComponent();
					builder.CloseElement();

					builder.CloseElement();
				}
			}

			builder.OpenElement(62, "div");
			builder.AddAttribute(63, "class", "pt-4");
			builder.OpenComponent<MudButton>(64);
			// Because the callback is created with this as receiver, the component re-renders
			// after AddNewField and the new blank block appears.
			builder.AddComponentParameter(65, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddNewField));
			builder.AddComponentParameter(66, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>");
			builder.AddComponentParameter(67, "Variant", Variant.Outlined);
			builder.AddComponentParameter(68, "Color", Color.Default);
			builder.AddComponentParameter(69, "Style", $"border: 1px solid {Colors.Gray.Darken1}; color: {Colors.Gray.Darken1};");
			builder.AddComponentParameter(70, "Class", "py-3 px-4 rounded-lg");
			builder.AddComponentParameter(71, "FullWidth", true);
			builder.AddAttribute(72, "ChildContent", (RenderFragment)(content => content.AddContent(73, "Add Product or Service")));
			builder.CloseComponent();
			builder.CloseElement();
		}

        /// <summary>
        /// The first non-null parent object wins, in the order CompanyProfile, BizPlan,
        /// ZALRIVOCore. If all three are null, DTO keeps its current value, which on first render
        /// is the empty instance from its initializer.
        /// </summary>
        protected override async Task OnParametersSetAsync()
		{
			if (CompanyProfile != null)
			{
				CProfile = CompanyProfile;
				DTO = CProfile.RegisterBizDTO;
			}
			else if (BizPlan != null)
			{
				BSP = BizPlan;
				DTO = BSP.RegisterBiz;
			}
			else if (ZALRIVOCore != null)
			{
				CoreDTO = ZALRIVOCore;
				DTO = CoreDTO.RegisterBiz;
			}
		}

        /// <summary>
        /// Uploads one file at a time, awaiting each. An empty or null URL leaves that entry's
        /// ImgUrl unchanged. For example, with two pairs where only the first upload returns a URL,
        /// only the first entry gets a new ImgUrl. A null list does nothing.
        /// </summary>
        public async Task UpdateProductImage(List<ImageUpdateDTO<CreateCompanyProductOrServiceDTO>> productItem)
        {
            if (productItem != null)
            {
                foreach (var product in productItem)
                {
                    string blobImgUrl = await ClientBlobStorageService.UploadProductImage(product.FileData);
                    if(!string.IsNullOrEmpty(blobImgUrl))
                    {
                        product.Data.ImgUrl = blobImgUrl;
                    }
                }
            }
		}

		/// <summary>
		/// Passed to the upload button as a Func returning Task; the assignment completes
		/// synchronously.
		/// </summary>
		private async Task SetImageUrl(string imageUrl, CreateCompanyProductOrServiceDTO productItem)
		{
			productItem.ImgUrl = imageUrl;
		}


		/// <summary>
		/// The file is stored before the caller is notified, so the next render already passes it
		/// to the upload buttons.
		/// </summary>
		public async Task HandleFileDataChanged(IBrowserFile fileData, CreateCompanyProductOrServiceDTO productItem)
		{
			LocalFileData = fileData;
			await OnProductImageUpdated.InvokeAsync(new ImageUpdateDTO<CreateCompanyProductOrServiceDTO> { Data = productItem, FileData = LocalFileData });
		}

		/// <summary>
		/// Creates the list on first use, so a DTO with a null list still gets its first entry. New
		/// entries start with default field values, so the rate is 0.
		/// </summary>
		private void AddNewField()
		{
			if (DTO.CompanyProductOrServices == null)
			{
				DTO.CompanyProductOrServices = new List<CreateCompanyProductOrServiceDTO>();
			}

			DTO.CompanyProductOrServices.Add(new CreateCompanyProductOrServiceDTO());
		}

	}
}
