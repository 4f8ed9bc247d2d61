/*
 * Builds the dependency map for the food and beverage module from two parts: a fixed
 * interface-to-implementation table and an ISyncProvider implementation found at runtime in
 * provider DLLs. The catalog and sync segments share the same table. GetDependencies creates the
 * segment map and an InitService once, asks it for the requested segment's dependencies, and
 * replaces the ISyncProvider entry on every call. RegisterSyncProvider scans a Providers folder
 * next to the executing assembly and tries the configured provider first. It returns the first
 * class implementing ISyncProvider, falls back to DefaultProvider only when the configured name is
 * empty, and otherwise throws DllNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Bralavia.Business.FoodAndBeverage.Adapters.Controllers;
using Bralavia.Business.FoodAndBeverage.Adapters.Repositories;
using Bralavia.Business.FoodAndBeverage.Adapters.Services.Sync;
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.UseCases.Interactors;
using Bralavia.Business.FoodAndBeverage.UseCases.Validators;
using Bralavia.Core.Adapters.Entities;
using Bralavia.Core.Adapters.Enums;
using Bralavia.Core.Adapters.Interfaces;
using Bralavia.Core.Infrastructure.Services;
using Bralavia.Core.Infrastructure.Services.Common;
using Bralavia.Core.Infrastructure.Services.Interfaces;
using Bralavia.KioskRedemption.Application.Controllers;
using Bralavia.CashierTerminal.Application.Controllers;
using Bralavia.GamingHall.Application.Controllers;
using Bralavia.Taxes.Application.Controllers;
using Bralavia.Core.Infrastructure.Services.Common.Interfaces;
using Bralavia.Permissions.Application.Controllers;
using Bralavia.Cage.Application.Controllers;
using Bralavia.Operations.Application.Controllers;
using Bralavia.Operations.Application.BusinessLayer.Operations.Factory;
using Bralavia.Buckets.Application.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Interfaces;
using Bralavia.Business.FoodAndBeverage.Interfaces.Repositories;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;
using Bralavia.CashierTerminal.Application.Controllers.Interfaces;
using Bralavia.KioskRedemption.Application.Controllers.Interfaces;
using Bralavia.GamingHall.Application.Controllers.Interfaces;
using Bralavia.Taxes.Application.Controllers.Interfaces;
using Bralavia.Permissions.Application.Controllers.Interfaces;
using Bralavia.Cage.Application.Interfaces.Controllers.Interfaces;
using Bralavia.Operations.Application.Controllers.Interfaces;
using Bralavia.Operations.Application.BusinessLayer.Operations.Factory.Interface;
using Bralavia.Buckets.Application.Controllers.Interfaces;
using Bralavia.Core.UseCases.Interfaces;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.UseCases.Interactors.Rules;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Services
{
    public static class DIServices
    {
        /// <summary>
        /// This field is created on the first GetDependencies call and reused afterwards, so the
        /// segment map it was built with is fixed from then on.
        /// </summary>
        private static IInitService initService;
        /// <summary>
        /// Both entries added below point to the same baseDependecies instance rather than to
        /// copies.
        /// </summary>
        private static Dictionary<ModuleSegments, IDependencies> modules;

        /// <summary>
        /// Each key maps to the concrete type that is built for it, and closed generic interfaces
        /// are separate keys per DTO. ISyncProvider is not listed here and is added per call by
        /// GetDependencies. A repeated key would make the dictionary initializer throw when the
        /// class is first used.
        /// </summary>
        private static readonly Dependencies baseDependecies = new Dependencies(new Dictionary<Type, Type>
        {
            //Services
            {typeof(IGeneralParamServices), typeof(GeneralParamServices)},
            {typeof(ICommonServices), typeof(CommonServices)},
            {typeof(ICommonFoodAndBeverageService), typeof(CommonFoodAndBeverageService)},

            //Repositories
            {typeof(ICatalogRepository), typeof(CatalogRepository)},
            {typeof(IOrderRepository), typeof(OrderRepository)},
            {typeof(IIntelliaRepository), typeof(IntelliaRepository)},
            {typeof(ITerminalRepository), typeof(TerminalRepository)},
            {typeof(IPlaySessionRepository), typeof(PlaySessionRepository)},
            {typeof(IInstancesSyncRepository), typeof(InstancesSyncRepository)},

            //UseCases Validations
            {typeof(IValidations<GetCatalogInDto>), typeof(GetCatalogValidations)},
            {typeof(IValidations<GetListCatalogInDto>), typeof(GetListCatalogValidations)},
            {typeof(IValidations<GetOrderInDto>), typeof(GetOrderValidations)},
            {typeof(IValidations<GetListOrderInDto>), typeof(GetListOrderValidations)},
            {typeof(IValidations<RequestOrderInDto>), typeof(RequestOrderValidations)},
            {typeof(IValidations<UpdateStateOrderInDto>), typeof(UpdateStateOrderValidations)},
            {typeof(IValidations<GetPlaySessionInDto>), typeof(GetPlaySessionValidations)},
            {typeof(IValidations<PayWithPointsInDto>), typeof(PayWithPointsValidations)},
            {typeof(IValidations<CancelPayWithPointsInDto>), typeof(CancelPayWithPointsValidations)},
            {typeof(IValidations<InsertInstancesSyncInDto>), typeof(InsertInstancesSyncValidations)},

            //UseCases Rules
            {typeof(IRules<GetCatalogInDto>), typeof(GetCatalogRules)},
            {typeof(IRules<GetListCatalogInDto>), typeof(GetListCatalogRules)},
            {typeof(IRules<GetOrderInDto>), typeof(GetOrderRules)},
            {typeof(IRules<GetListOrderInDto>), typeof(GetListOrderRules)},
            {typeof(IRules<RequestOrderInDto>), typeof(RequestOrderRules)},
            {typeof(IRules<UpdateStateOrderInDto>), typeof(UpdateStateOrderRules)},
            {typeof(IRules<GetPlaySessionInDto>), typeof(GetPlaySessionRules)},
            {typeof(IRules<CancelPayWithPointsInDto>), typeof(CancelPayWithPointsRules)},
            {typeof(IRules<PayWithPointsInDto>), typeof(PayWithPointsRules)},
            {typeof(IRules<InsertInstancesSyncInDto>), typeof(InsertInstancesSyncRules)},

            //UseCases Handlers
            {typeof(IInteractorRequestHandler<GetCatalogInDto, GetCatalogOutDto>), typeof(GetCatalogInteractor)},
            {typeof(IInteractorRequestHandler<GetListCatalogInDto, GetListCatalogOutDto>), typeof(GetListCatalogInteractor)},
            {typeof(IInteractorRequestHandler<GetOrderInDto, GetOrderOutDto>), typeof(GetOrderInteractor)},
            {typeof(IInteractorRequestHandler<GetListOrderInDto, GetListOrderOutDto>), typeof(GetListOrderInteractor)},
            {typeof(IInteractorRequestHandler<RequestOrderInDto, RequestOrderOutDto>), typeof(RequestOrderInteractor)},
            {typeof(IInteractorRequestHandler<UpdateStateOrderInDto, UpdateStateOrderOutDto>), typeof(UpdateStateOrderInteractor)},
            {typeof(IInteractorRequestHandler<UpdateOrderAccountInDto, GetListOrderOutDto>), typeof(UpdateOrderAccountInteractor)},
            {typeof(IInteractorRequestHandler<GetPlaySessionInDto, GetPlaySessionOutDto>), typeof(GetPlaySessionInteractor)},
            {typeof(IInteractorRequestHandler<CancelPayWithPointsInDto, CancelPayWithPointsOutDto>), typeof(CancelPayWithPointsInteractor)},
            {typeof(IInteractorRequestHandler<PayWithPointsInDto, PayWithPointsOutDto>), typeof(PayWithPointsInteractor)},
            {typeof(IInteractorRequestHandler<SyncCatalogInDto, IEnumerable<GetListCatalogOutDto>>), typeof(SyncCatalogInteractor)},
            {typeof(IInteractorRequestHandler<InsertInstancesSyncInDto, InsertInstancesSyncOutDto>), typeof(InsertInstancesSyncInteractor)},
            {typeof(IInteractorRequestHandler<GetExpireListOrderInDto, GetExpireListOrderOutDto>), typeof(ExpireOrdersInteractor)},

            //Controllers
            { typeof(IGeneralParamController), typeof(GeneralParamController) },
            { typeof(ICatalogController), typeof(CatalogController) },
            { typeof(IOrderController), typeof(OrderController) },
            { typeof(IPlaySessionController), typeof(PlaySessionController) },
            { typeof(IPaymentController), typeof(PaymentController) },
            { typeof(ISyncController), typeof(SyncController) },
            { typeof(IInstancesSyncController), typeof(InstancesSyncController) },
            { typeof(ICountrController), typeof(CountrController) },
            { typeof(ICashierController), typeof(CashierController) },
            { typeof(IVenueController), typeof(VenueController) },
            { typeof(ISplitController), typeof(SplitController) },
            { typeof(ITaxController), typeof(TaxController) },
            { typeof(IProfileFormController), typeof(ProfileFormController) },
            { typeof(IGamingHallController), typeof(GamingHallController) },
            { typeof(ICageVaultController), typeof(CageVaultController) },
            { typeof(IOperationsController), typeof(OperationsController) },
            { typeof(IInsertOperationsFactory), typeof(InsertOperationsFactory) },
            { typeof(IBucketsController), typeof(BucketsController) },

            //Sync Services
            { typeof(IDateTimeProvider), typeof(DateTimeProvider)},
            { typeof(ISyncContext), typeof(SyncContext)}
        });

        /// <summary>
        /// The controller may be null, in which case no provider preference is applied and the
        /// provider DLLs are tried in directory order.
        /// </summary>
        public static IDependencies GetDependencies(IGeneralParamController generalParamController, ModuleSegments moduleSegments)
        {
            // The map and the InitService are built once and then kept in static fields for every
            // later call.
            if ( modules == null )
            {
                modules = new Dictionary<ModuleSegments, IDependencies>();
                modules.Add(ModuleSegments.CatalogService, baseDependecies);
                modules.Add(ModuleSegments.SyncService, baseDependecies);
            }
            
            if ( initService == null )
            {
                initService = new InitService(modules);
            }

            // The ISyncProvider lookup below rescans the disk on each call, and if it throws, no
            // dependencies are returned.
            var result =  initService.GetDependencies(moduleSegments);
            // The entry is removed first so the Add below does not throw when the returned map
            // already holds an ISyncProvider entry, for example from an earlier call.
            result.TypeDependencies.Remove(typeof(ISyncProvider));
            result.TypeDependencies.Add(typeof(ISyncProvider), RegisterSyncProvider(generalParamController)); 
            return result;
        }
        
        private static Type RegisterSyncProvider(IGeneralParamController generalParamController)
        {
            Type result = null;
            var found = false;
            // The folder is located from the path of this assembly, not from the current working
            // directory.
            var providersDirectory = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Providers");
            if (Directory.Exists(providersDirectory))
            {
                // Paths keep their case, so each file is loaded by its real path.
                var providersFiles = Directory.EnumerateFiles(providersDirectory, "Bralavia.FoodAndBeverage.Sync.*.dll").ToList();
                
                // If the controller is null, this block is skipped and the files are tried in the
                // order Directory.EnumerateFiles yields them.
                if (generalParamController != null)
                {
                    var providerSelected = generalParamController.ProviderName;
                    // An empty name returns DefaultProvider without loading any DLL, but only when
                    // the Providers folder exists. Without the folder, the method reaches the
                    // throw below even for an empty name.
                    if ( !string.IsNullOrEmpty(providerSelected))
                    {
                        // For a ProviderName of "X" the expected file is
                        // "Bralavia.FoodAndBeverage.Sync.XProvider.dll" in the Providers folder.
                        var providerSelectedDll = Path.Combine(providersDirectory, "Bralavia.FoodAndBeverage.Sync." + providerSelected + "Provider.dll");
                        // The configured file is taken out and reinserted at the front so it is
                        // tried first and only once; a missing file leaves the others to be tried.
                        providersFiles = providersFiles.Where(x => !string.Equals(x, providerSelectedDll, StringComparison.OrdinalIgnoreCase)).ToList();
                        // The configured file is reinserted only if it exists. For example, with
                        // ProviderName "X" and only "Bralavia.FoodAndBeverage.Sync.YProvider.dll"
                        // present, just that Y file is tried.
                        if (File.Exists(providerSelectedDll))
                        {
                            providersFiles.Insert(0, providerSelectedDll);
                        }
                    }
                    else
                    {
                        return typeof(DefaultProvider);
                    }
                }

                // The first assembly that contains a class implementing ISyncProvider wins. If the
                // configured DLL has no such class, the next file in the list is tried.
                foreach (var dllPath in providersFiles)
                {
                    // A listed file that cannot be loaded makes LoadFrom or GetTypes throw here
                    // instead of moving on to the next file.
                    result =  Assembly.LoadFrom(dllPath).GetTypes().FirstOrDefault(t => t.IsClass && t.GetInterfaces().Contains(typeof(ISyncProvider)));
                    if ( result != null )
                    {
                        found = true;
                        break;
                    }
                }
            }

            // This is reached when the folder is missing, no file matches the pattern, or no
            // loaded assembly holds an implementing class.
            if ( !found )
            {
                throw new DllNotFoundException("Not found and resolve type 'ISyncProvider' in folder 'Providers' in dll files (file expected 'Bralavia.FoodAndBeverage.Sync.*.dll')");
            }

            return result; 
        }
    }
}
