/*
 * Loads one master product when the dialog's parameters are set, copies its inventory figures into
 * an editable update model, and on submit closes the dialog with that model as the result. With no
 * Id, it starts from an empty product and leaves the update model as passed in or newly created.
 * Both loading flags are raised around the fetch and the submit.
 */
using RaldaTor.Services.ClientNest.ClientMasterProductService;
using RaldaTor.Shared.DTOs.MasterProductDTO;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using RaldaTor.Services.ClientNest.ClientBlobStorageService;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
namespace RaldaTor.AuthPages.MasterProduct {

    public partial class SingleMasterInventory {

        [Parameter] public GetMasterProduct? singleProduct { get; set; } = new();
        [Parameter] public UpdateMasterInventory? updateMasterInventory { get; set; } = new();
        [CascadingParameter] MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();
        [Parameter] public int? Id { get; set; }


        [Inject] private ISnackbar Snackbar { get; set; }
        [Inject] private IClientBlobStorageService ClientBlobStorageService { get; set; }
        [Inject] private IClientMasterProductService? ClientMasterProductService { get; set; }
        private bool loadingProgress = true;
        public bool isLoading = false;


        protected override async Task OnParametersSetAsync()
        {
            loadingProgress = true;
            if (!Id.HasValue)
            {
                singleProduct = new GetMasterProduct();
            }
            else
            {
              
               // The fetched product replaces any singleProduct passed in as a parameter.
               GetMasterProduct? fetchSingleMasterProduct = await ClientMasterProductService.GetSingleMasterProduct(Id.Value);

                singleProduct = fetchSingleMasterProduct;


                // A null result skips the copy, so the update model keeps its previous values.
                if (!(singleProduct is null)){

                    // A new model replaces any passed-in one, so the dialog edits these copied
                    // fields rather than the loaded product.
                    updateMasterInventory = new UpdateMasterInventory
                    {
                        CurrentPrice = singleProduct.MasterInventory.CurrentPrice,
                        PreviousPrice = singleProduct.MasterInventory.PreviousPrice,
                        Qty = singleProduct.MasterInventory.Qty,
                        SRP = singleProduct.MasterInventory.SRP,
                        DCP = singleProduct.MasterInventory.DCP,
                        WSP = singleProduct.MasterInventory.WSP
                    };

                }

            }

            loadingProgress = false;
        }



        private async Task HandleSubmit()
        {
            loadingProgress = true;
            isLoading = true;

                // Nothing is saved here; the caller receives the edited model as the dialog's Ok
                // result.
                MudDialog.Close(DialogResult.Ok(updateMasterInventory));

            loadingProgress = false;
            isLoading= false;
        }
    }
}
