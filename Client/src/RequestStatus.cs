/// <summary>
/// State of the request in flight (IUMobileApp.RequestStatus). Complete comes first: with no request
/// sent yet the queue is free to send.
/// </summary>
public enum RequestStatus
{
    Complete,
    Pending,
    Error
}
