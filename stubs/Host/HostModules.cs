// Stand-ins for the other host modules that DIServices registers; nothing in this module calls them.
namespace Bralavia.KioskRedemption.Application.Controllers.Interfaces { public interface ICountrController { } }
namespace Bralavia.KioskRedemption.Application.Controllers { public class CountrController : Interfaces.ICountrController { } }
namespace Bralavia.CashierTerminal.Application.Controllers.Interfaces { public interface ICashierController { } }
namespace Bralavia.CashierTerminal.Application.Controllers { public class CashierController : Interfaces.ICashierController { } }
namespace Bralavia.GamingHall.Application.Controllers.Interfaces
{
    public interface IVenueController { }
    public interface ISplitController { }
    public interface IGamingHallController { }
}
namespace Bralavia.GamingHall.Application.Controllers
{
    public class VenueController : Interfaces.IVenueController { }
    public class SplitController : Interfaces.ISplitController { }
    public class GamingHallController : Interfaces.IGamingHallController { }
}
namespace Bralavia.Taxes.Application.Controllers.Interfaces { public interface ITaxController { } }
namespace Bralavia.Taxes.Application.Controllers { public class TaxController : Interfaces.ITaxController { } }
namespace Bralavia.Permissions.Application.Controllers.Interfaces { public interface IProfileFormController { } }
namespace Bralavia.Permissions.Application.Controllers { public class ProfileFormController : Interfaces.IProfileFormController { } }
namespace Bralavia.Cage.Application.Interfaces.Controllers.Interfaces { public interface ICageVaultController { } }
namespace Bralavia.Cage.Application.Controllers { public class CageVaultController : Interfaces.Controllers.Interfaces.ICageVaultController { } }
namespace Bralavia.Operations.Application.Controllers.Interfaces { public interface IOperationsController { } }
namespace Bralavia.Operations.Application.Controllers { public class OperationsController : Interfaces.IOperationsController { } }
namespace Bralavia.Operations.Application.BusinessLayer.Operations.Factory.Interface { public interface IInsertOperationsFactory { } }
namespace Bralavia.Operations.Application.BusinessLayer.Operations.Factory { public class InsertOperationsFactory : Interface.IInsertOperationsFactory { } }
