// Namespaces that MainActivity imports and no type of this project lives in.
namespace QuataNia.Services.Device { }
namespace QuataNia.Services.Configuration { }
namespace QuataNia.Repositories.Domain { }
namespace QuataNia.GlobalVariables { }
