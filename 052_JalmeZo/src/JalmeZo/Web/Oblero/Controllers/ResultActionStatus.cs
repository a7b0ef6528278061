namespace JalmeZo.Web.Oblero.Controllers
{
    /// <summary>
    /// JSON body of a successful portal request: the result of the action, e.g. the identifier of the created
    /// or processed record in the server's string form.
    /// </summary>
    public class ResultActionStatus<T>
    {
        public ResultActionStatus(T result)
        {
            this.Result = result;
        }

        public T Result { get; private set; }
    }
}
