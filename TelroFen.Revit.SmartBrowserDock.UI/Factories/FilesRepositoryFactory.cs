/*
 * Turns a storage location string into a new FilesRepository bound to the .xml extension, exposed
 * as IRepositoryWithMaybe<string>.
 */
namespace TelroFen.Revit.SmartBrowserDock.UI.Factories
{
    using TelroFen.Repository.Data.Factory.Interfaces;
    using TelroFen.Repository.Repositories.Interfaces;
    using TelroFen.Revit.SmartBrowserDock.DataAccess.Repositories;

    public class FilesRepositoryFactory : IFactory<IRepositoryWithMaybe<string>, string>
    {
        public IRepositoryWithMaybe<string> Construct(string helper)
        {
            return new FilesRepository(helper, ".xml");
        }
    }
}
