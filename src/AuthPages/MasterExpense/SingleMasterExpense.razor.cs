/*
 * Backs an expense dialog that loads an existing expense by Id into an editable create model,
 * takes a receipt file, uploads it and closes the dialog with the model as its result.
 * OnParametersSetAsync fills the model, HandleFileDataChanged keeps the picked file, and
 * HandleSubmit uploads that file and hands the model back to the dialog's caller.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;
using RaldaTor.Services.ClientNest.ClientBlobStorageService;
using RaldaTor.Services.ClientNest.ClientMasterExpenseService;
using RaldaTor.Shared.DTOs.MasterExpenseDTO;
using RaldaTor.Shared.Enum;
using RaldaTor.Utilities;
using System;
using static System.Net.WebRequestMethods;

namespace RaldaTor.AuthPages.MasterExpense
{
    public partial class SingleMasterExpense
    {
        [Inject]
        private ModifiedSnackBar ModifiedSnackBar { get; set; }

        [Inject]
        private IClientBlobStorageService ClientBlobStorageService { get; set; }
        [Inject]
        private IClientMasterExpenseService ClientMasterExpenseService { get; set; }


        [CascadingParameter] 
        private MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();

        [Parameter]
        public GetMasterExpenseDTO singleExpense { get; set; } = new GetMasterExpenseDTO();
        [Parameter]
        public CreateMasterExpenseDTO createMasterExpense { get; set; } = new CreateMasterExpenseDTO();
        [Parameter]
        public int? Id { get; set; }

        public string ImgString = string.Empty;
        private bool loadingProgress = true;
        public IBrowserFile? FileData;


        /// <summary>
        /// Runs on every parameter change; without an Id only the display DTO is reset, so the
        /// create model keeps its current values.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            loadingProgress = true;
            if (Id == null)
            {
                singleExpense = new GetMasterExpenseDTO();
            }
            else
            {
                var expense = await ClientMasterExpenseService.GetSingleExpense(Id.Value);
                singleExpense = expense;
                // When the service returns null, the create model is not rebuilt and keeps its
                // earlier values.
                if (singleExpense != null)
                {
                    createMasterExpense = new CreateMasterExpenseDTO()
                    {
                        ExpenseDate = singleExpense.ExpenseDate,
                        Description = singleExpense.Description,
                        ExpenseCategory = singleExpense.ExpenseCategory,
                        PaidCompany = singleExpense.PaidCompany,
                        Amount = singleExpense.Amount,
                        ReceiptNo = singleExpense.ReceiptNo,
                        ReceiptImage = singleExpense.ReceiptImage
                    };
                }
            }
            loadingProgress = false;
        }

        private async Task SetImageUrl(string imageUrl)
        {
            createMasterExpense.ReceiptImage = imageUrl;
            ImgString = imageUrl;
        }

        /// <summary>
        /// Only holds the file; the upload waits until submit, so picking another file simply
        /// replaces this reference.
        /// </summary>
        public async Task HandleFileDataChanged(IBrowserFile? fileData)
        {
            FileData = fileData;
        }

        /// <summary>
        /// Set while the upload runs and cleared on both the warning path and the success path.
        /// </summary>
        public bool isLoading = false;
        private async Task HandleSubmit()
        {
            isLoading = true;
            // A file must be picked in this dialog even when editing; its uploaded URL replaces
            // the ReceiptImage copied from the loaded expense.
            if (FileData != null)
            {
               var ImageUrl = await ClientBlobStorageService.UploadExpense(FileData);
                createMasterExpense.ReceiptImage = ImageUrl;
            }
            else
            {
                isLoading = false;
                ModifiedSnackBar.ShowMessage($"Receipt is required.", Severity.Warning);
                return;
            }
            // Nothing is saved here; the caller receives the model through the dialog result.
            MudDialog.Close(DialogResult.Ok(createMasterExpense));
            isLoading = false;
        }
    }
}
