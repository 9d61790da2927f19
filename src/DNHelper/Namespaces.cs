// Namespaces that the code's using lines name and that hold nothing it calls.
namespace DNHelper { }
namespace DNHelper.Database { }
namespace DNHelper.Impl { }
namespace Jalvevel.DAL { }
namespace Jalvevel.Model { }
namespace DotNet.Utilities { }
namespace Trirand.Web.Mvc { }
