// Namespaces that files of this folder import but that hold nothing the folder uses. They are
// declared here so those using directives resolve.
namespace BelteDex.JamLogic.Common { }
namespace BelteDex.JamLogic.Main { }
namespace BelteDex.JamLogic.Model.CorbaWebAuthService.DAO { }
namespace BelteDex.JamLogic.Model.ETC { }
namespace BelteDex.JamLogic.Model.Extensions { }
namespace BelteDex.JamLogic.Model.Helpers { }
namespace BelteDex.JamLogic.Model.Localization { }
namespace BelteDex.JamLogic.Model.Managers { }
namespace BelteDex.JamLogic.Model.MapCoordinate { }
namespace BelteDex.JamLogic.Model.Properties { }
namespace BelteDex.JamLogic.Model.Sas { }
namespace BelteDex.JamLogic.Model.Translate { }
namespace BelteDex.JamLogic.Model.Utility { }
namespace BelteDex.JamLogic.Model.VIP16.Main { }
namespace BelteDex.JamLogic.Model.VPN { }
