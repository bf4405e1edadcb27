/*
 * Code-behind for the business profile page, which loads one business, lets the user edit its
 * details, products or services, awards and team members, and saves the result. On load, the
 * business id is read from browser local storage, the business is fetched, and a snapshot of it is
 * kept as `OriginalBiz`. `HasChanges` later compares the edited copy against that snapshot.
 * Product, award and member images go to blob storage as soon as they are picked. The company
 * image is only previewed until save. Deleted saved entries are queued in three id lists, which
 * are sent with the update and cleared after a successful save or a cancel.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;
using RaldaTor.AuthPages.Components.Dialog;
using RaldaTor.Services.ClientBusinessService;
using RaldaTor.Services.ClientNest.ClientBlobStorageService;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Utilities;

namespace RaldaTor.AuthPages.Dashboard.Businesses
{
    [Route("/business")]
    public partial class BusinessPage
    {
        #region Injectables and Cascading Parameter
        /// <summary>
        /// Raised after every save attempt that found changes, whether the server accepted it or
        /// not. It passes the reloaded business on success, or the edited copy otherwise, so an
        /// enclosing component can refresh its own view.
        /// </summary>
        [CascadingParameter]
        public EventCallback<GetBizDTO> UpdateBiz { get; set; }

        /// <summary>
        /// Upload validation errors go through `ModifiedSnackBar`, while save outcomes use the
        /// MudBlazor `snackbar` directly.
        /// </summary>
        [Inject] private ModifiedSnackBar ModifiedSnackBar { get; set; }
        [Inject] ISnackbar snackbar { get; set; }
        [Inject] Blazored.LocalStorage.ILocalStorageService LocalStorageService { get; set; }
        [Inject] IDialogService DialogService { get; set; }
        [Inject] IClientBlobStorageService blobService { get; set; }
        [Inject] IClientBusinessServices businessServices {  get; set; }
        #endregion

        #region Variables
        /// <summary>
        /// `newBizImg` means `BizFileData` holds a checked company image that `UpdateBizProfile`
        /// must still upload. `isEdit` switches the page between view and edit mode.
        /// </summary>
        public bool isLoading = false,
                   isEdit = false,
                   newBizImg = false;
        private new bool isUpdating = false;
        /// <summary>
        /// The working copy bound to the form. Edits, additions and removals change it directly
        /// until save or cancel.
        /// </summary>
        public GetBizDTO? BizDTO { get; set; } = new();
        /// <summary>
        /// Baseline that `HasChanges` compares against. It is set on load and again only after a
        /// successful save, so a failed save keeps the old baseline.
        /// </summary>
        public UpdateBizProfileDTO OriginalBiz { get; set; } = new();
        /// <summary>
        /// Kept until save because the company image is only uploaded then. The other three file
        /// fields are uploaded straight away in their handlers.
        /// </summary>
        public IBrowserFile BizFileData { get; set; }
        public IBrowserFile ProductFileData { get; set; }
        public IBrowserFile AwardFileData { get; set; }
        public IBrowserFile MemberFileData { get; set; }

        /// <summary>
        /// 5 MiB in bytes (5 × 1024 × 1024). It is the size limit in the upload checks and also the
        /// read cap passed to `OpenReadStream`.
        /// </summary>
        private long maxFileSize = 5242880;

        /// <summary>
        /// Ids of saved entries the user confirmed for deletion. `ConvertBizToUpdate` passes these
        /// lists by reference into the update DTO.
        /// </summary>
        private List<int> productIdToBeRemove = new List<int>();
        private List<int> awardIdToBeRemove = new List<int>();
        private List<int> MemberIdToBeRemove = new List<int>();

        private List<BreadcrumbItem> _items;

        /// <summary>
        /// Zero when local storage has no "BizId" entry. That value is still passed to `GetBiz`.
        /// </summary>
        private int BizId;
        #endregion

        #region Main Process
        protected override async Task OnInitializedAsync()
        {
            isLoading = true;

            string data = await LocalStorageService.GetItemAsync<string>("BizId");
            if (data == null)
            {
                BizId = 0;
            }
            else
            {
                // `int.Parse` throws if the stored value is not a whole number, which would stop
                // initialisation before the breadcrumbs are built.
                BizId = int.Parse(data);
            }

            var result = await businessServices.GetBiz(BizId);
            BizDTO = result;
            // Built from the same fetched object as `BizDTO`, so the first save compares the edits
            // against what was loaded.
            OriginalBiz = ConvertBizToUpdate(result);

            //Breadcrumbs
            _items = new List<BreadcrumbItem>()
            {
                new BreadcrumbItem("Business", href: "#", disabled:true, icon:null),
                new BreadcrumbItem("Manage", href: "/business", disabled:false, icon:null)
            };

            isLoading = false;
        }
        #endregion

        #region Methods
        private void EditBtn()
        {
            // Only flips the mode. `CancelBtn` and `UpdateBizProfile` flip it back, so each of
            // them assumes the page is in edit mode.
            isEdit = !isEdit;
        }

        private async Task UploadFiles(InputFileChangeEventArgs e)
        {
            if (e != null && e.File is not null)
            {
                var file = e.File;
                // Stored before the checks run, so a rejected file still replaces the reference.
                // The flag below prevents a rejected file from being uploaded.
                BizFileData = e.File;
                // The browser can no longer read an earlier pick once another is made, so only a
                // pick that passes the checks below sets the flag again.
                newBizImg = false;

                if (file.Size > maxFileSize)
                {
                    ModifiedSnackBar.ShowMessage("The uploaded image is too large.", Severity.Error);
                    return;
                }

                // Only the MIME type the browser reports is checked. The file bytes are not
                // inspected.
                if (file.ContentType != "image/jpeg" && file.ContentType != "image/png" && file.ContentType != "image/jpg")
                {
                    ModifiedSnackBar.ShowMessage("Please upload a valid image.", Severity.Error);
                    return;
                }

                // The whole file is read into memory so it can be shown as a base64 data URL
                // preview. It is not uploaded here.
                var data = await ConvertImgToString(file);
                if (!string.IsNullOrEmpty(data))
                {
                    // For example, a PNG becomes "data:image/png;base64,iVBOR…", which an img tag
                    // can show without any server round trip.
                    var ImgUrl = $"data:{file.ContentType};base64,{data}";
                    var filename = BizFileData.Name;
                    BizDTO.CompanyImage = ImgUrl;
                    var size = Math.Round((double)(file.Size / 1048576.0), 2);
                    newBizImg = true;
                    StateHasChanged();
                }
            }
        }

        private async Task UploadProductImg(InputFileChangeEventArgs e, GetProductOrServiceDTO product)
        {
            if (e != null && e.File is not null)
            {
                var file = e.File;
                ProductFileData = e.File;

                if (file.Size > maxFileSize)
                {
                    ModifiedSnackBar.ShowMessage("The uploaded image is too large.", Severity.Error);
                    return;
                }

                if (file.ContentType != "image/jpeg" && file.ContentType != "image/png" && file.ContentType != "image/jpg")
                {
                    ModifiedSnackBar.ShowMessage("Please upload a valid image.", Severity.Error);
                    return;
                }

                // Uploaded as soon as it passes the checks. The returned URL replaces the
                // placeholder in the bound product, so an unsaved entry already points to a stored
                // image.
                product.ImgUrl = await blobService.UploadProductImage(ProductFileData);
                StateHasChanged();
            }
        }

        private async Task UploadAwardImg(InputFileChangeEventArgs e, GetAwardsDTO award)
        {
            if (e != null && e.File is not null)
            {
                var file = e.File;
                AwardFileData = e.File;

                if (file.Size > maxFileSize)
                {
                    ModifiedSnackBar.ShowMessage("The uploaded image is too large.", Severity.Error);
                    return;
                }

                if (file.ContentType != "image/jpeg" && file.ContentType != "image/png" && file.ContentType != "image/jpg")
                {
                    ModifiedSnackBar.ShowMessage("Please upload a valid image.", Severity.Error);
                    return;
                }

                // Same immediate-upload pattern as products: the award photo URL comes from blob
                // storage and is bound into the award being edited.
                award.AwardPhoto = await blobService.UploadAwardImage(AwardFileData);
                StateHasChanged();
            }
        }

        private async Task UploadMemberImg(InputFileChangeEventArgs e, GetTeamMemberDTO member)
        {
            if (e != null && e.File is not null)
            {
                var file = e.File;
                MemberFileData = e.File;

                if (file.Size > maxFileSize)
                {
                    ModifiedSnackBar.ShowMessage("The uploaded image is too large.", Severity.Error);
                    return;
                }

                if (file.ContentType != "image/jpeg" && file.ContentType != "image/png" && file.ContentType != "image/jpg")
                {
                    ModifiedSnackBar.ShowMessage("Please upload a valid image.", Severity.Error);
                    return;
                }

                // Same immediate-upload pattern: the member's image URL is replaced by the value
                // returned from blob storage.
                member.ImgUrl = await blobService.UploadMemberImage(MemberFileData);
                StateHasChanged();
            }
        }

        private async Task<string> ConvertImgToString(IBrowserFile file)
        {

            // Sized from the reported file size. `maxFileSize` is checked by the callers before
            // this, so the buffer is at most 5 MiB.
            var buffer = new byte[file.Size];
            // `OpenReadStream` throws if the stream grows past the limit given here.
            using var stream = file.OpenReadStream(maxFileSize);
            int read = 0;
            while (read < buffer.Length)
            {
                // A single read may return fewer bytes than asked for, so the loop continues from
                // offset `read` until the buffer is full.
                int count = await stream.ReadAsync(buffer.AsMemory(read));
                // A zero count means the stream has ended, so the loop stops even if the buffer is
                // not full.
                if (count == 0)
                    break;
                read += count;
            }
            // Encodes the whole buffer, including any bytes never filled because the stream ended
            // early.
            return Convert.ToBase64String(buffer);
        }

        public async Task CancelBtn()
        {
            // Refetching from the server drops every unsaved edit, addition and queued removal.
            // Images already uploaded for products, awards or members stay in blob storage.
            // `OriginalBiz` is left as is because nothing was saved.
            BizDTO = await businessServices.GetBiz(BizId);
            productIdToBeRemove = new List<int>();
            MemberIdToBeRemove = new();
            awardIdToBeRemove = new();
            newBizImg = false;
            StateHasChanged();
            isEdit = !isEdit;
        }

        #region Converters
        private async Task UpdateBizProfile()
        {
            // Set first so the page can show that a save is running during the upload and server
            // calls below.
            isUpdating = true;

            var path = string.Empty;
            // A null company image becomes the empty string, so it is stored as "" rather than
            // null.
            if (BizDTO.CompanyImage != null)
            {
                path = BizDTO.CompanyImage;
            }
            // The data URL preview is replaced by the stored image path only when a checked new
            // file is pending. Otherwise the current value is kept.
            if(newBizImg == true)
            {
                path = await blobService.UploadCompanyImage(BizFileData);
            }

            BizDTO.CompanyImage = path;

            // The image path must be set on `BizDTO` before this conversion, so that `HasChanges`
            // sees a new image as a change.
            UpdateBizProfileDTO ConvertedBiz = ConvertBizToUpdate(BizDTO);

            if (HasChanges(ConvertedBiz))
            {
                var result = await businessServices.UpdateBizDetails(BizId, ConvertedBiz);

                // Only a return value of 1 counts as success. Any other value shows a warning and
                // leaves `BizDTO`, the baseline and the removal lists as they were.
                if (result == 1)
                {
                    snackbar.Add($"{BizDTO.BusinessName} is updated successfully!", Severity.Success);

                    // Reloading after success gives new entries their server ids. Rebuilding
                    // `OriginalBiz` right after makes later comparisons start from the saved
                    // state.
                    BizDTO = await businessServices.GetBiz(BizId);
                    OriginalBiz = ConvertBizToUpdate(BizDTO);

                    productIdToBeRemove = new List<int>();
                    MemberIdToBeRemove = new();
                    awardIdToBeRemove = new();

                    StateHasChanged();
                }
                else
                {
                    snackbar.Add($"{BizDTO.BusinessName} is not updated.", Severity.Warning);
                }

                await UpdateBiz.InvokeAsync(BizDTO);
            }
            else
            {
                snackbar.Add("No changes found.", Severity.Warning);
                // Rebuilt through the two converters, so the form shows the normalized copy. For
                // example, a null company image now shows as "".
                BizDTO = ConvertBizToGet(ConvertedBiz);
                StateHasChanged();
            }

            newBizImg = false;
            isEdit = !isEdit;
            isUpdating = false;
        }

        /// <summary>
        /// Maps the form model to the update DTO. Each child list is turned into its create-DTO
        /// form by the business service, and the three removal lists are passed in as references.
        /// </summary>
        private UpdateBizProfileDTO ConvertBizToUpdate(GetBizDTO BizDTO)
        {
            return new UpdateBizProfileDTO
            {
                BusinessName = BizDTO.BusinessName,
                CompanyImage = BizDTO.CompanyImage,
                NatureOfBusiness = BizDTO.NatureOfBusiness,
                Address = BizDTO.Address,
                City = BizDTO.City,
                Region = BizDTO.Region,
                Phone = BizDTO.Phone,
                Website = BizDTO.Website,
                CompanyEmail = BizDTO.CompanyEmail,
                OtherContactInfo = BizDTO.OtherContactInfo,
                Facebook = BizDTO.Facebook,
                Instagram = BizDTO.Instagram,
                Tiktok = BizDTO.Tiktok,
                Mission = BizDTO.Mission,
                Vision = BizDTO.Vision,
                CompanyBackground = BizDTO.Background,
                productIdToBeRemove = productIdToBeRemove,
                AwardIdToBeRemove = awardIdToBeRemove,
                MemberIdToBeRemove = MemberIdToBeRemove,
                CompanyProductOrServices = businessServices.ConvertCreateProduct(BizDTO.ProductOrService),
                CompanyAwards = businessServices.ConvertCreateAward(BizDTO.Awards),
                TeamMember = businessServices.ConvertCreateMember(BizDTO.TeamMember)
            };
        }

        /// <summary>
        /// Inverse of `ConvertBizToUpdate` for the profile fields and child lists. The removal
        /// lists are not carried back because `GetBizDTO` is not given them here.
        /// </summary>
        private GetBizDTO ConvertBizToGet(UpdateBizProfileDTO BizDTO)
        {
            return new GetBizDTO
            {
                BusinessName = BizDTO.BusinessName,
                CompanyImage = BizDTO.CompanyImage,
                NatureOfBusiness = BizDTO.NatureOfBusiness,
                Address = BizDTO.Address,
                City = BizDTO.City,
                Region = BizDTO.Region,
                Phone = BizDTO.Phone,
                Website = BizDTO.Website,
                CompanyEmail = BizDTO.CompanyEmail,
                OtherContactInfo = BizDTO.OtherContactInfo,
                Facebook = BizDTO.Facebook,
                Instagram = BizDTO.Instagram,
                Tiktok = BizDTO.Tiktok,
                Mission = BizDTO.Mission,
                Vision = BizDTO.Vision,
                Background = BizDTO.CompanyBackground,
                ProductOrService = businessServices.ConvertGetProduct(BizDTO.CompanyProductOrServices),
                Awards = businessServices.ConvertGetAward(BizDTO.CompanyAwards),
                TeamMember = businessServices.ConvertGetMember(BizDTO.TeamMember),
            };
        }
        #endregion


        /// <summary>
        /// Returns true as soon as any scalar field differs from the baseline or any child-list
        /// check reports a change.
        /// </summary>
        private bool HasChanges(UpdateBizProfileDTO newBiz)
        {
            // The three removal-list comparisons compare references. Pending removals are detected
            // by the Count checks in the child-list methods.
            if (newBiz.BusinessName != OriginalBiz.BusinessName ||
                newBiz.CompanyImage != OriginalBiz.CompanyImage ||
                newBiz.NatureOfBusiness != OriginalBiz.NatureOfBusiness ||
                newBiz.Address != OriginalBiz.Address ||
                newBiz.City != OriginalBiz.City ||
                newBiz.Region != OriginalBiz.Region ||
                newBiz.Phone != OriginalBiz.Phone ||
                newBiz.Website != OriginalBiz.Website ||
                newBiz.CompanyEmail != OriginalBiz.CompanyEmail ||
                newBiz.OtherContactInfo != OriginalBiz.OtherContactInfo ||
                newBiz.Facebook != OriginalBiz.Facebook ||
                newBiz.Instagram != OriginalBiz.Instagram ||
                newBiz.Tiktok != OriginalBiz.Tiktok ||
                newBiz.Mission != OriginalBiz.Mission ||
                newBiz.Vision != OriginalBiz.Vision ||
                newBiz.CompanyBackground != OriginalBiz.CompanyBackground ||
                newBiz.productIdToBeRemove != productIdToBeRemove ||
                newBiz.AwardIdToBeRemove != awardIdToBeRemove ||
                newBiz.MemberIdToBeRemove != MemberIdToBeRemove ||
                ProductHasChanges(newBiz.CompanyProductOrServices) ||
                AwardHasChanges(newBiz.CompanyAwards) ||
                MemberHasChanges(newBiz.TeamMember)
                )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The checks run in order. If both lists are null, nothing changed. Any pending removal
        /// counts as a change. Any new entry that has a name counts as a change, and so does a
        /// saved entry whose fields differ from the baseline.
        /// </summary>
        private bool ProductHasChanges(List<CreateCompanyProductOrServiceDTO> newProducts)
        {
            // Checks the baseline before `newProducts`, because later steps read both lists.
            if(OriginalBiz.CompanyProductOrServices == null && newProducts == null)
                return false;
            
            if(productIdToBeRemove.Count > 0)
                return true;

            // With no saved products, the only possible change is a new entry. An example: two
            // added rows, one blank and one named "Cleaning", return true.
            if(OriginalBiz.CompanyProductOrServices == null || OriginalBiz.CompanyProductOrServices.Count == 0)
            {
                if (newProducts != null)
                {
                    foreach (var p in newProducts)
                    {
                        if (!string.IsNullOrEmpty(p.ProductOrServiceName))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }


            // Entries with Id 0 were added on this page; one with a name is a change. Entries
            // without a name are treated as unfilled placeholders. A saved entry is compared with
            // the baseline entry of the same Id.
            if (!newProducts.Where(p => p.Id == 0).All(p => string.IsNullOrEmpty(p.ProductOrServiceName)))
                return true;

            // Pairs entries by Id. For example, saved Id 5 named "A" that the user renamed to "B"
            // gives true. Entries whose Id has no match in the baseline are not compared here.
            return OriginalBiz.CompanyProductOrServices.Any(dbProduct =>
                newProducts.Any(product => product.Id == dbProduct.Id && (
                    product.ProductOrServiceName != dbProduct.ProductOrServiceName ||
                    product.Rates != dbProduct.Rates ||
                    product.Description != dbProduct.Description ||
                    product.ImgUrl != dbProduct.ImgUrl)
            ));
        }

        /// <summary>
        /// Same order of checks as `ProductHasChanges`, but for awards. A new award counts only
        /// once it has a title.
        /// </summary>
        private bool AwardHasChanges(List<CreateCompanyAwardsDTO> newAwards)
        {
            if(OriginalBiz.CompanyAwards == null && newAwards == null)
                return false;

            if (awardIdToBeRemove.Count > 0)
                return true;

            if (OriginalBiz.CompanyAwards == null || OriginalBiz.CompanyAwards.Count == 0)
            {
                if (newAwards != null)
                {
                    foreach (var p in newAwards)
                    {
                        if (!string.IsNullOrEmpty(p.Title))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }

            // New awards (Id 0) with a title are a change. Untitled ones are treated as unfilled
            // rows.
            if (!newAwards.Where(a => a.Id == 0).All(a => string.IsNullOrEmpty(a.Title)))
                return true;

            // Saved awards are compared by Id on title, details and photo URL.
            return OriginalBiz.CompanyAwards.Any(dbAward =>
                newAwards.Any(award => award.Id == dbAward.Id && (
                    award.Title != dbAward.Title ||
                    award.Details != dbAward.Details ||
                    award.AwardPhoto != dbAward.AwardPhoto)
            ));
        }

        /// <summary>
        /// Same order of checks as `ProductHasChanges`, but for team members. A new member counts
        /// only once it has a name.
        /// </summary>
        private bool MemberHasChanges(List<CreateTeamMemberDTO> newMember)
        {
            if(OriginalBiz.TeamMember == null && newMember == null)
                return false;


            if (MemberIdToBeRemove.Count > 0)
                return true;

            if (OriginalBiz.TeamMember == null || OriginalBiz.TeamMember.Count == 0)
            {
                if (newMember != null)
                {
                    foreach (var p in newMember)
                    {
                        if (!string.IsNullOrEmpty(p.Name))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }


            // New members (Id 0) with a name are a change. Nameless ones are treated as unfilled
            // rows.
            if (!newMember.Where(m => m.Id == 0).All(m => string.IsNullOrEmpty(m.Name)))
                return true;

            // Saved members are compared by Id on name, profile text and image URL.
            return OriginalBiz.TeamMember.Any(dbMember =>
                newMember.Any(member => member.Id == dbMember.Id && (
                    member.Name != dbMember.Name ||
                    member.MemberProfile != dbMember.MemberProfile ||
                    member.ImgUrl != dbMember.ImgUrl)
            ));
        }


        private void AddNewMember()
        {
            // Id is left unset, so the change checks treat this as an entry added on this page.
            // The placeholder image shows until a real one is uploaded.
            GetTeamMemberDTO member = new GetTeamMemberDTO()
            {
                Name = null,
                ImgUrl = "./images/nav_imgs/man.png",
                MemberProfile = null,
            };

            // Only the working copy changes. Nothing is sent to the server until
            // `UpdateBizProfile`.
            BizDTO.TeamMember.Add(member);
        }

        private void AddNewProduct()
        {
            // Starts blank apart from a placeholder image and a rate of 0. Because the name is
            // empty, `ProductHasChanges` ignores it until one is typed.
            GetProductOrServiceDTO product = new GetProductOrServiceDTO()
            {
                ProductOrServiceName = null,
                ImgUrl = "./images/form_imgs/image.png",
                Rates = 0,
                Description = null
            };

            BizDTO.ProductOrService.Add(product);
        }

        private void AddNewAward()
        {
            GetAwardsDTO award = new GetAwardsDTO()
            {
                AwardPhoto = "./images/form_imgs/award.png",
                Title = null,
                Details = null,
            };

            // Like the other Add methods, this only appends to the working copy.
            BizDTO.Awards.Add(award);
        }

        private async Task DeleteProduct(GetProductOrServiceDTO product)
        {
            // A named entry needs confirmation and, once confirmed, is queued for removal on the
            // server. An unnamed entry is dropped at once without being queued.
            if (!string.IsNullOrEmpty(product.ProductOrServiceName))
            {
                DialogParameters parameters = new DialogParameters();
                parameters.Add("ContentText", $"Are you sure you want to remove {product.ProductOrServiceName}?");
                parameters.Add("ButtonText", "Confirm");
                parameters.Add("Color", Color.Error);

                // Awaits the dialog's result, so the code below runs only after the user closes
                // it.
                var dialog = await DialogService.Show<RejectDialog>("", parameters).Result;

                // Only an explicit true removes the entry. A dismissed dialog or a non-boolean
                // result leaves the entry and the removal list unchanged.
                if (dialog.Data is Boolean && (bool)dialog.Data)
                {
                    BizDTO.ProductOrService.Remove(product);
                    // The id is queued so the next save tells the server to delete it. `CancelBtn`
                    // clears the queue.
                    productIdToBeRemove.Add(product.Id);
                }

                return;
            }
            // Reached only for entries without a name.
            BizDTO.ProductOrService.Remove(product);
        }

        private async Task DeleteAward(GetAwardsDTO award)
        {
            if (!string.IsNullOrEmpty(award.Title))
            {
                DialogParameters parameters = new DialogParameters();
                parameters.Add("ContentText", $"Are you sure you want to remove {award.Title}?");
                parameters.Add("ButtonText", "Confirm");
                parameters.Add("Color", Color.Error);

                var dialog = await DialogService.Show<RejectDialog>("", parameters).Result;

                // Same confirmation rule as products: the award is removed and queued only when
                // the dialog returns true.
                if (dialog.Data is Boolean && (bool)dialog.Data)
                {
                    BizDTO.Awards.Remove(award);
                    awardIdToBeRemove.Add(award.Id);
                }

                return;
            }
            BizDTO.Awards.Remove(award);
        }

        private async Task DeleteMember(GetTeamMemberDTO member)
        {
            if (!string.IsNullOrEmpty(member.Name))
            {
                DialogParameters parameters = new DialogParameters();
                parameters.Add("ContentText", $"Are you sure you want to remove {member.Name}?");
                parameters.Add("ButtonText", "Confirm");
                parameters.Add("Color", Color.Error);

                var dialog = await DialogService.Show<RejectDialog>("", parameters).Result;

                // Same confirmation rule: the member is removed and its id queued only when the
                // dialog returns true.
                if (dialog.Data is Boolean && (bool)dialog.Data)
                {
                    BizDTO.TeamMember.Remove(member);
                    MemberIdToBeRemove.Add(member.Id);
                }

                return;
            }
            BizDTO.TeamMember.Remove(member);
        }

        #endregion
    }
}
