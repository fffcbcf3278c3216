using System.Collections.Generic;

namespace TelroFen.Repository.Data.Factory.Interfaces
{
    /// <summary>Builds a TResult from a helper value.</summary>
    public interface IFactory<TResult, THelper>
    {
        TResult Construct(THelper helper);
    }

    /// <summary>Builds a TResult from nothing.</summary>
    public interface IFactory<TResult>
    {
        TResult Construct();
    }
}

namespace TelroFen.Repository.Repositories.Interfaces
{
    /// <summary>A store of items that may hold none.</summary>
    public interface IRepositoryWithMaybe<T>
    {
        IList<T> Get();
        void Save(T item);
    }

    /// <summary>A store of one item.</summary>
    public interface IRepository<T>
    {
        T Load();
        void Save(T item);
    }
}
