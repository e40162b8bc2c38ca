/*
 * Declares an empty model class with only a parameterless constructor.
 */
namespace QuataNia.Model
{
    class UserData
    {
        public UserData()
        {
        }
    }
}
