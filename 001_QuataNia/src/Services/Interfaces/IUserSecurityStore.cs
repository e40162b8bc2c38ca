/*
 * Contract that stores username, password and token together, exposes Token read-only, and deletes
 * the stored account data.
 */
using System.Threading.Tasks;

namespace QuataNia.Services.Interfaces
{
    public interface IUserSecurityStore
    {
        string Token { get; }

        Task StoreAccountData(string username, string password, string token);

        void DeleteAccountData();
    }
}
