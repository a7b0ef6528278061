namespace JalmeZo.Web.Oblero.Controllers
{
    /// <summary>
    /// JSON body of a failed portal request: the error text (or other error data) the portal is answered with,
    /// together with an HTTP 400 (see JsonHttpStatusResult).
    /// </summary>
    public class ErrorResult<T>
    {
        public ErrorResult(T error)
        {
            this.Error = error;
        }

        public T Error { get; private set; }
    }
}
