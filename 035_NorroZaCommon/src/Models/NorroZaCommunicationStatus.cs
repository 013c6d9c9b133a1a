namespace NorroZa.Common.Models;

/// <summary>
/// Values other than Empty and Undefined mirror HTTP status codes, for example 404 NotFound and 503
/// ServiceUnavailable.
/// </summary>
public enum NorroZaCommunicationStatus
{
    /// <summary>
    /// Successful transaction - default value
    /// </summary>
    Empty = 0,
    
    /// <summary>
    /// Successful transaction
    /// </summary>
    Ok = 200,
    
    /// <summary>
    /// Successful transaction - no content
    /// </summary>
    NoContent = 204,
    
    NotFound = 404,
    RequestTimeout = 408,
    UnsupportedMediaType = 415,
    /// <summary>
    /// 416 is the HTTP range-not-satisfiable code, reused here for a product version mismatch.
    /// </summary>
    UnsupportedProductVersion = 416,
    InternalServerError = 500,
    ServiceUnavailable = 503,
    
    /// <summary>
    /// Undefined error during communication - not transmission specific
    /// </summary>
    Undefined = 999
}
