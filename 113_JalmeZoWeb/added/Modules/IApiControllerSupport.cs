namespace JalmeZo.Web.Modules
{
    /// <summary>
    /// Marks a module whose assembly holds Web API controllers (System.Web.Http.ApiController), so that the
    /// host registers Web API routes for it as well as MVC ones. It adds no members.
    /// </summary>
    public interface IApiControllerSupport
    {
    }
}
