/*
 * Plain client-side holders: paging state for a table, a wrapper for a token string, and a generic
 * container of optional callbacks that take T, two of which sit beside a stored T value.
 */
namespace RaldaTor.Client.Response;

public class TableStates
{
    public int Page { get; set; }
    public int PageSize { get; set; }
}

public class Token
{
    public string value { get; set; } = string.Empty;
}

public class ValueCallBackContainer<T>
{
    public Action<T>? POCallBack { get; set; }
    public Action<T>? PaymentCallBack { get; set; }
    public Action<T>? ZALRIVOAppointmentCallBack { get; set; }
    public T? ZALRIVOAppointmentValue { get; set; }
    public Action<T>? ZALRIVOPaymentCallBack { get; set; }
    public T? ZALRIVOPaymentValue { get; set; }
}
