/*
 * Handles instance-sync inserts by forwarding the request DTO unchanged to the single injected
 * interactor handler and returning its result as is. The controller does no validation of its own.
 */
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Core.UseCases.Interfaces;
using System;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Controllers
{
    public class InstancesSyncController : IInstancesSyncController
    {
        private readonly IInteractorRequestHandler<InsertInstancesSyncInDto, InsertInstancesSyncOutDto> _insertInstancesSync;

        /// <summary>
        /// The handler is required; a null one fails construction with ArgumentNullException.
        /// </summary>
        public InstancesSyncController(IInteractorRequestHandler<InsertInstancesSyncInDto, InsertInstancesSyncOutDto> insertInstancesSync)
        {
            _insertInstancesSync = insertInstancesSync ?? throw new ArgumentNullException(nameof(insertInstancesSync));            
        }

        public IRequestResult<InsertInstancesSyncOutDto> InsertInstancesSync(InsertInstancesSyncInDto InstancesSync)
        {
            return _insertInstancesSync.Handle(InstancesSync);
        }
    }
}
