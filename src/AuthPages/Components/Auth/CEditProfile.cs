/*
 * Renders a profile-editing form inside a MudBlazor dialog and only lets signed-in users reach it.
 * When parameters are set, the current user is fetched and becomes the bound model. Six required
 * text fields write back into that model through ValueChanged callbacks, and an upload button
 * reports either a picked file or an image URL. On valid submit, UpdateUser first uploads any
 * picked file so its URL lands in the model, then sends the model to the auth service and closes
 * the dialog.
 */
namespace RaldaTor.AuthPages.Components.Auth
{
    using System;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using MudBlazor;
    using RaldaTor.AuthPages.Components.Buttons;
    using RaldaTor.AuthPages.Components.Header;
    using RaldaTor.Services.ClientAuthService;
    using RaldaTor.Services.ClientNest.ClientBlobStorageService;
    using RaldaTor.Shared.DTOs.AuthDTO;

    [Authorize]
    public class CEditProfile : ComponentBase
    {
        /// <summary>
        /// SVG path markup, used as written, for the header icon and the text field adornment
        /// icons.
        /// </summary>
        private const string EditIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>";
        private const string PersonIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M12 6c1.1 0 2 .9 2 2s-.9 2-2 2-2-.9-2-2 .9-2 2-2m0 10c2.7 0 5.8 1.29 6 2H6c.23-.72 3.31-2 6-2m0-12C9.79 4 8 5.79 8 8s1.79 4 4 4 4-1.79 4-4-1.79-4-4-4zm0 10c-2.67 0-8 1.34-8 4v2h16v-2c0-2.66-5.33-4-8-4z\"/>";
        private const string CityIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M15 11V5l-3-3-3 3v2H3v14h18V11h-6zm-8 8H5v-2h2v2zm0-4H5v-2h2v2zm0-4H5V9h2v2zm6 8h-2v-2h2v2zm0-4h-2v-2h2v2zm0-4h-2V9h2v2zm0-4h-2V5h2v2zm6 12h-2v-2h2v2zm0-4h-2v-2h2v2z\"/>";
        private const string PhoneIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M6.54 5c.06.89.21 1.76.45 2.59l-1.2 1.2c-.41-1.2-.67-2.47-.76-3.79h1.51m9.86 12.02c.85.24 1.72.39 2.6.45v1.49c-1.320-.09-2.59-.35-3.8-.75l1.2-1.19M7.5 3H4c-.55 0-1 .45-1 1 0 9.39 7.61 17 17 17 .55 0 1-.45 1-1v-3.49c0-.55-.45-1-1-1-1.24 0-2.45-.2-3.570-.57-.1-.04-.21-.05-.31-.05-.26 0-.51.1-.71.29l-2.2 2.2c-2.83-1.45-5.15-3.76-6.59-6.59l2.2-2.2c.28-.28.36-.67.25-1.02C8.7 6.45 8.5 5.25 8.5 4c0-.55-.45-1-1-1z\"/>";

        /// <summary>
        /// Supplied by the enclosing MudBlazor dialog; Cancel uses it to close the dialog after a
        /// save.
        /// </summary>
        [CascadingParameter] private MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();
        [Inject] private IClientBlobStorageService ClientBlobStorageService { get; set; }
        [Inject] private IClientAuthService ClientAuthService { get; set; }
        /// <summary>
        /// Although this is a parameter, OnParametersSetAsync replaces it with the fetched user
        /// whenever that fetch returns non-null. The object the fields edit is therefore the one
        /// UpdateUser sends.
        /// </summary>
        [Parameter] public EditProfileDTO editProfileDTO { get; set; } = new EditProfileDTO();
        /// <summary>
        /// Null until the upload button reports a file. UpdateUser uploads only when this is set,
        /// and each render hands it back to the button.
        /// </summary>
        public IBrowserFile FileData;
        public string ExistingImageUrl;
        public bool ImageDataChanged = false;
        /// <summary>
        /// Passed to the submit button as its isLoading parameter, so the button shows the state
        /// UpdateUser sets around a save.
        /// </summary>
        private bool isLoading = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals so Blazor's diff can match frames across
            // renders. Gaps between them do no harm.
            builder.AddMarkupContent(0, "<style>\n    .btn-submit:hover {\n        background-color: #060817 !important;\n    }\n</style>\n\n");

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "px-sm-3 mt-n4");
            builder.OpenComponent<HeaderInfos>(3);
            builder.AddComponentParameter(4, "title", " EDIT PROFILE");
            builder.AddComponentParameter(5, "icon", EditIcon);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "px-sm-3");
            builder.OpenComponent<EditForm>(9);
            builder.AddComponentParameter(10, "Model", editProfileDTO);
            // UpdateUser runs only when EditForm finds the model valid; an invalid submit never
            // reaches the upload or the save.
            builder.AddComponentParameter(11, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, UpdateUser));
            // The fragment ignores the EditContext it receives and fills its own builder. Its
            // sequence numbers are a separate range, which starts at 13.
            builder.AddComponentParameter(12, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder => BuildFormContent(formBuilder)));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Lays out the avatar uploader, three rows of two text fields each, and the submit button.
        /// Every value comes from editProfileDTO or component state at render time.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "mb-8");
            builder.OpenComponent<SingleUploadButton>(15);
            builder.AddComponentParameter(16, "ObjectImg", editProfileDTO.Avatar);
            builder.AddComponentParameter(17, "Title", "avatar");
            builder.AddComponentParameter(18, "OnFileDataChanged", EventCallback.Factory.Create<IBrowserFile>(this, HandleFileDataChanged));
            // Returns the stored pick to the button on re-render, so the pick survives the parent
            // redrawing.
            builder.AddComponentParameter(19, "FileData", FileData);
            // Lets the button set the avatar URL directly, without going through the upload in
            // UpdateUser.
            builder.AddComponentParameter(20, "SetImageUrl", new Func<string, Task>(SetImageUrl));
            builder.AddComponentParameter(21, "ExistingImageUrl", ExistingImageUrl);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "d-sm-flex gap-3 mt-4");
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "py-4 mt-n5 w-100");
            // Each AddTextField call uses sequence up to sequence+12. For example, 27 covers 27 to
            // 39, which is why the next div starts at 41.
            AddTextField(builder, 27, () => editProfileDTO.UserFirstName, "First Name", "Enter First Name", PersonIcon,
                editProfileDTO.UserFirstName, value => editProfileDTO.UserFirstName = value);
            builder.CloseElement();
            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "py-4 mt-n5 w-100");
            AddTextField(builder, 43, () => editProfileDTO.UserLastName, "Last Name", "Enter Last Name", PersonIcon,
                editProfileDTO.UserLastName, value => editProfileDTO.UserLastName = value);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(57, "div");
            builder.AddAttribute(58, "class", "d-sm-flex gap-3");
            builder.OpenElement(59, "div");
            builder.AddAttribute(60, "class", "py-4 mt-n5 w-100");
            AddTextField(builder, 61, () => editProfileDTO.UserAddress, "Address", "Enter Address", CityIcon,
                editProfileDTO.UserAddress, value => editProfileDTO.UserAddress = value);
            builder.CloseElement();
            builder.OpenElement(75, "div");
            builder.AddAttribute(76, "class", "py-4  mt-n5 w-100");
            AddTextField(builder, 77, () => editProfileDTO.UserCity, "City", "Enter City", CityIcon,
                editProfileDTO.UserCity, value => editProfileDTO.UserCity = value);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(91, "div");
            builder.AddAttribute(92, "class", "d-sm-flex gap-3");
            builder.OpenElement(93, "div");
            builder.AddAttribute(94, "class", "py-4  mt-n5 w-100");
            AddTextField(builder, 95, () => editProfileDTO.UserRegion, "Region", "Enter Region", CityIcon,
                editProfileDTO.UserRegion, value => editProfileDTO.UserRegion = value);
            builder.CloseElement();
            builder.OpenElement(109, "div");
            builder.AddAttribute(110, "class", "py-4  mt-n5 w-100");
            AddTextField(builder, 111, () => editProfileDTO.UserPhone, "Phone No.", "Enter Phone No.", PhoneIcon,
                editProfileDTO.UserPhone, value => editProfileDTO.UserPhone = value);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(125, "div");
            builder.AddAttribute(126, "class", "py-3 mt-0 mb-4 text-end");
            // AuthButton gets no click handler here. Submission goes through the surrounding
            // EditForm's OnValidSubmit.
            builder.OpenComponent<AuthButton>(127);
            builder.AddComponentParameter(128, "css", "background-color: #101642; color: white!important; border-radius: 10px;");
            builder.AddComponentParameter(129, "className", "submit-btn");
            builder.AddComponentParameter(130, "button_name", "UPDATE");
            builder.AddComponentParameter(131, "isLoading", isLoading);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// The For expression ties the field to a model property for validation messages. Value and
        /// ValueChanged give two-way binding through setValue, and Immediate pushes the value on
        /// each input instead of waiting for blur.
        /// </summary>
        private void AddTextField(RenderTreeBuilder builder, int sequence, Expression<Func<string>> field, string label,
            string placeholder, string icon, string value, Action<string> setValue)
        {
            builder.OpenComponent<MudTextField<string>>(sequence);
            builder.AddComponentParameter(sequence + 1, "For", field);
            builder.AddComponentParameter(sequence + 2, "Label", label);
            builder.AddComponentParameter(sequence + 3, "Required", true);
            builder.AddComponentParameter(sequence + 4, "Margin", Margin.Dense);
            builder.AddComponentParameter(sequence + 5, "Placeholder", placeholder);
            builder.AddComponentParameter(sequence + 6, "InputType", InputType.Text);
            builder.AddComponentParameter(sequence + 7, "Variant", Variant.Outlined);
            builder.AddComponentParameter(sequence + 8, "Adornment", Adornment.Start);
            builder.AddComponentParameter(sequence + 9, "AdornmentIcon", icon);
            builder.AddComponentParameter(sequence + 10, "Immediate", true);
            builder.AddComponentParameter(sequence + 11, "Value", value);
            builder.AddComponentParameter(sequence + 12, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.CloseComponent();
        }

        /// <summary>
        /// Called only after a save in UpdateUser; it closes the dialog that hosts the form.
        /// </summary>
        private void Cancel() => MudDialog.Cancel();

        /// <summary>
        /// Runs after every parameter update, so a fresh fetch replaces the model each time. Edits
        /// not yet saved are lost when parameters are set again.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            // Initialize the ExistingImageUrl with the current avatar URL from the user's profile
            var user = await ClientAuthService.GetSingleUser();
            // When the fetch returns null, the passed or default model and ExistingImageUrl are
            // left as they were.
            if (user != null)
            {
                this.editProfileDTO = user;
                this.ExistingImageUrl = user.Avatar;
            }
        }

        
        /// <summary>
        /// The order matters: the upload happens before the save so the new avatar URL is sent
        /// along with the other fields. The dialog closes only after the update call returns.
        /// </summary>
        private async Task UpdateUser()
        {
            this.isLoading = true;

            if (FileData != null)
            {
                var imageUrl = await ClientBlobStorageService.UploadAvatar(FileData);
                // If the upload returns null or empty, Avatar keeps its earlier value, including
                // any URL set through SetImageUrl.
                if (!string.IsNullOrEmpty(imageUrl))
                {
                    editProfileDTO.Avatar = imageUrl;
                }
            }
                await ClientAuthService.UpdateUser(editProfileDTO);
       
            // Closes the dialog without waiting for isLoading to be reset.
            this.Cancel();

            this.isLoading = false;
        }

        /// <summary>
        /// Writes the URL into the model without awaiting anything. A later file upload in
        /// UpdateUser overrides it when that upload returns a non-empty URL.
        /// </summary>
        private async Task SetImageUrl(string imageUrl)
        {
            editProfileDTO.Avatar = imageUrl;
        }

        /// <summary>
        /// Only stores the file and raises a flag; the upload itself waits until the form is
        /// submitted.
        /// </summary>
        public async Task HandleFileDataChanged(IBrowserFile fileData)
        {
            this.FileData = fileData;
            this.ImageDataChanged = true;
        }

    }
}
