/*
 * Asynchronous data store contract; GetAsync and DropTableAsync require a type with a
 * parameterless constructor, and the Execute methods take SQL with separate argument values.
 */
using System.Threading.Tasks;

namespace VelmeRex.Core.Services.SecureDatabase
{
    public interface ISecureDatabaseService
    {
        Task Insert(object obj);
        Task<T> GetAsync<T>(int pk) where T : new();
        Task<int> DeleteAsync(object item);
        Task<int> DropTableAsync<T>() where T : new();
        Task<int> ExecuteAsync(string query, params object[] args);
        Task<T> ExecuteScalarAsync<T>(string sql, params object[] args);
        Task UpdateAsync(object item);
    }
}
