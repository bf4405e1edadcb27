/*
 * Renders an editable list of team members, each with an image upload button, a name and a longer
 * profile text, inside the business data taken from whichever of three parent objects is supplied.
 * OnParametersSetAsync points DTO at that object's RegisterBiz data, and BuildRenderTree draws one
 * block per entry in DTO.TeamMember, binding each field back to its row. Picking a file does not
 * upload it: HandleFileDataChanged passes the row and file to the parent through
 * OnMemberImageUpdated. UpdateMemberImage later takes a list of such pairs, uploads each file and
 * stores the returned URL in its row.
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
    public class MembersForm : ComponentBase
    {
        /// <summary>
        /// Raised when a file is picked for a row, carrying that row and the file; the image URL is
        /// only set once the pair reaches UpdateMemberImage.
        /// </summary>
        [Parameter] public EventCallback<ImageUpdateDTO<CreateTeamMemberDTO>> OnMemberImageUpdated { get; set; }
        [Parameter] public CreateCompanyProfileDTO CompanyProfile { get; set; }
        [Parameter] public CreateBizPlanDTO BizPlan { get; set; }
        [Parameter] public CreateZALRIVOCoreDTO ZALRIVOCore { get; set; }

        [Inject] private IClientBlobStorageService ClientBlobStorageService { get; set; }

        /// <summary>
        /// Holds the chosen source object; only the one matching the active parameter is replaced.
        /// </summary>
        private CreateCompanyProfileDTO CProfile { get; set; } = new();
        private CreateBizPlanDTO BSP { get; set; } = new();
        private CreateZALRIVOCoreDTO CoreDTO { get; set; } = new();
        /// <summary>
        /// The business data being rendered and edited; it starts empty, so no member blocks appear
        /// until a source with members is set.
        /// </summary>
        public RegisterBizDTO DTO { get; set; } = new RegisterBizDTO();
        /// <summary>
        /// A single field shared by every row: the most recently picked file, which is passed as
        /// FileData to each row's upload button.
        /// </summary>
        private IBrowserFile LocalFileData;

        /// <summary>
        /// Same hand-built layout as the manpower form: header, one block per member, then the add
        /// button, with each row reusing the same sequence numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "px-sm-3 mt-n4");
            builder.OpenComponent<HeaderInfos>(2);
            builder.AddComponentParameter(3, "title", " TEAM MEMBERS");
            builder.AddComponentParameter(4, "icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>");
            builder.CloseComponent();
            builder.CloseElement();

            // Only the list itself is checked; when it is null the member loop is skipped and only
            // the header and button are drawn.
            if (DTO.TeamMember != null)
            {
                foreach (var item in DTO.TeamMember)
                {
                    builder.OpenElement(5, "div");

                    builder.OpenElement(6, "div");
                    builder.AddAttribute(7, "class", "pt-4");
                    builder.OpenComponent<SingleUploadButton>(8);
                    // The row's current image URL is passed as both ObjectImg and
                    // ExistingImageUrl.
                    builder.AddComponentParameter(9, "ObjectImg", item.ImgUrl);
                    builder.AddComponentParameter(10, "ExistingImageUrl", item.ImgUrl);
                    builder.AddComponentParameter(11, "Title", "member");
                    // The wrapper lambda captures this iteration's item, so the upload button
                    // reports only the file and HandleFileDataChanged still learns which row it
                    // belongs to.
                    builder.AddComponentParameter(12, "OnFileDataChanged", EventCallback.Factory.Create<IBrowserFile>(this, new Func<IBrowserFile, Task>(fileData => HandleFileDataChanged(fileData, item))));
                    builder.AddComponentParameter(13, "FileData", LocalFileData);
                    // Passed as a plain Func rather than an EventCallback, so calling it updates
                    // the row but does not by itself re-render this component.
                    builder.AddComponentParameter(14, "SetImageUrl", new Func<string, Task>(url => SetImageUrl(url, item)));
                    builder.CloseComponent();
                    builder.CloseElement();

                    builder.OpenElement(15, "div");
                    builder.AddAttribute(16, "class", "pt-4");
                    builder.OpenComponent<MudTextField<string>>(17);
                    builder.AddComponentParameter(18, "For", (Expression<Func<string>>)(() => item.Name));
                    builder.AddComponentParameter(19, "Label", "Member Name");
                    builder.AddComponentParameter(20, "Placeholder", "John Doe");
                    builder.AddComponentParameter(21, "ShrinkLabel", true);
                    builder.AddComponentParameter(22, "Margin", Margin.Dense);
                    builder.AddComponentParameter(23, "InputType", InputType.Text);
                    builder.AddComponentParameter(24, "Variant", Variant.Outlined);
                    builder.AddComponentParameter(25, "Required", true);
                    builder.AddComponentParameter(26, "Value", item.Name);
                    // Manual two-way binding: each keystroke writes into this row's Name, and the
                    // callback re-renders the component.
                    builder.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<string>(this, value => item.Name = value));
                    builder.CloseComponent();
                    builder.CloseElement();

                    builder.OpenElement(28, "div");
                    builder.AddAttribute(29, "class", "pt-4");
                    builder.OpenComponent<MudTextField<string>>(30);
                    builder.AddComponentParameter(31, "For", (Expression<Func<string>>)(() => item.MemberProfile));
                    builder.AddComponentParameter(32, "Label", "About team member");
                    // Five lines give a multi-line box for the member description.
                    builder.AddComponentParameter(33, "Lines", 5);
                    builder.AddComponentParameter(34, "Placeholder", "John Doe is...");
                    builder.AddComponentParameter(35, "Margin", Margin.Dense);
                    builder.AddComponentParameter(36, "InputType", InputType.Text);
                    builder.AddComponentParameter(37, "Variant", Variant.Outlined);
                    builder.AddComponentParameter(38, "Required", true);
                    builder.AddComponentParameter(39, "Value", item.MemberProfile);
                    builder.AddComponentParameter(40, "ValueChanged", EventCallback.Factory.Create<string>(this, value => item.MemberProfile = value));
                    builder.CloseComponent();
                    builder.CloseElement();

                    builder.OpenElement(41, "div");
                    builder.AddAttribute(42, "class", "pt-4");
                    builder.OpenComponent<MudDivider>(43);
                    builder.AddComponentParameter(44, "Class", "my-5");
                    builder.CloseComponent();
                    builder.CloseElement();

                    builder.CloseElement();
                }
            }

            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "pt-4");
            builder.OpenComponent<MudButton>(47);
            // Clicking runs AddNewField and then re-renders, because the callback's receiver is
            // this component.
            builder.AddComponentParameter(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddNewField));
            builder.AddComponentParameter(49, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>");
            builder.AddComponentParameter(50, "Variant", Variant.Outlined);
            builder.AddComponentParameter(51, "Color", Color.Default);
            builder.AddComponentParameter(52, "Style", $"border: 1px solid {Colors.Gray.Darken1}; color: {Colors.Gray.Darken1};");
            builder.AddComponentParameter(53, "Class", "py-3 px-4 rounded-lg");
            builder.AddComponentParameter(54, "FullWidth", true);
            builder.AddAttribute(55, "ChildContent", (RenderFragment)(content => content.AddContent(56, "Add Team Member")));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Contains no awaits, so it completes synchronously; it uses the same source order as the
        /// manpower form, and DTO keeps its previous value when all three sources are null.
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
        /// Uploads each pending image in turn, one awaited call at a time, and writes the returned
        /// URL into that item's row. A null or empty URL leaves ImgUrl unchanged, so the row keeps
        /// its earlier image, and a null list does nothing. Example: with three items where the
        /// second upload returns an empty string, rows one and three get new URLs and row two keeps
        /// its old one.
        /// </summary>
        public async Task UpdateMemberImage(List<ImageUpdateDTO<CreateTeamMemberDTO>>? memberItem)
        {

            if (memberItem != null)
            {
                foreach (var member in memberItem)
                {
                    var imageUrl = await ClientBlobStorageService.UploadMemberImage(member.FileData);
                    if (!string.IsNullOrEmpty(imageUrl))
                    {
                        member.Data.ImgUrl = imageUrl;
                    }
                }
            }

        }

        /// <summary>
        /// Writes the URL straight into the row; nothing is awaited, so the returned task is
        /// already complete.
        /// </summary>
        private async Task SetImageUrl(string imageUrl, CreateTeamMemberDTO memberItem)
        {
            memberItem.ImgUrl = imageUrl;
        }

        /// <summary>
        /// Stores the file in the shared field that feeds every row's FileData, then hands the row
        /// and the file to the parent; the row's ImgUrl is not changed here.
        /// </summary>
        public async Task HandleFileDataChanged(IBrowserFile fileData, CreateTeamMemberDTO memberItem)
        {
            LocalFileData = fileData;
            await OnMemberImageUpdated.InvokeAsync(new ImageUpdateDTO<CreateTeamMemberDTO>
            {
                Data = memberItem,
                FileData = LocalFileData,

            });
        }

        /// <summary>
        /// Appends a blank member whose fields fill in through the bound callbacks; the click's
        /// EventCallback re-renders the component, so the new block shows immediately.
        /// </summary>
        private void AddNewField()
        {
            DTO.TeamMember.Add(new CreateTeamMemberDTO
            {
            });
        }

    }
}
