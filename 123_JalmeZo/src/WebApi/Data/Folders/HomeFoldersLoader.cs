/*
 * Declares an internal HomeFoldersLoader class whose only member is an empty parameterless
 * constructor.
 */
namespace JalmeZo.WebApi.Data.Folders
{
    class HomeFoldersLoader
    {
        public HomeFoldersLoader()
        {

        }
    }
}
