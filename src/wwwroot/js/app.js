// Functions that the client calls through IJSRuntime.

// Called by the list pages once a page of rows has arrived: brings the table's first rows into view.
window.TablePaginate = function () {
    const table = document.querySelector('#no-more-tables, table');
    if (table) table.scrollIntoView({ block: 'nearest' });
};

// Called once by PaginatedTable: adds an "Excel" button that downloads each table as a spreadsheet.
window.export_excel = function () {
    document.querySelectorAll('#no-more-tables').forEach(function (container) {
        if (container.querySelector('.dt-buttons')) return;
        const buttons = document.createElement('div');
        buttons.className = 'dt-buttons';
        const button = document.createElement('button');
        button.className = 'dt-button';
        button.type = 'button';
        button.textContent = 'Excel';
        button.onclick = function () {
            const table = container.querySelector('table');
            if (!table) return;
            const blob = new Blob(['\ufeff<html><body>' + table.outerHTML + '</body></html>'], { type: 'application/vnd.ms-excel' });
            const link = document.createElement('a');
            link.href = URL.createObjectURL(blob);
            link.download = 'export.xls';
            link.click();
            URL.revokeObjectURL(link.href);
        };
        buttons.appendChild(button);
        container.prepend(buttons);
    });
};

window.html2pdfInterop = {
    generatePdf: function (elementId, options) {
        // html2pdf takes the margin as a number or as [top, left, bottom, right]; Helpers.GeneratePdf
        // passes an object ({ top: 2 }), which html2pdf refuses ("Invalid margin array").
        var m = options.margin;
        if (m && typeof m === 'object' && !Array.isArray(m))
            options.margin = [m.top || 0, m.left || 0, m.bottom || 0, m.right || 0];
        return html2pdf().set(options).from(document.getElementById(elementId)).save();
    }
};

window.scrollToBottom = function (elementId) {
    const element = document.getElementById(elementId);
    if (element) element.scrollTop = element.scrollHeight;
};

window.scrollTimeline = function (elementId, distance) {
    const element = document.getElementById(elementId);
    if (element) element.scrollBy({ left: distance, behavior: 'smooth' });
};

// The push service belongs to the browser: this hands on the subscription it already holds, or null.
window.blazorPushNotifications = {
    requestSubscription: async function () {
        if (!('serviceWorker' in navigator) || !('PushManager' in window)) return null;
        const registration = await navigator.serviceWorker.getRegistration();
        if (!registration) return null;
        const subscription = await registration.pushManager.getSubscription();
        if (!subscription) return null;
        const key = name => btoa(String.fromCharCode.apply(null, new Uint8Array(subscription.getKey(name))));
        return { url: subscription.endpoint, p256dh: key('p256dh'), auth: key('auth') };
    }
};
