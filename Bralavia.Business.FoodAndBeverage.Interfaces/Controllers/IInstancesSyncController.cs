/*
 * Declares one operation taking an InsertInstancesSyncInDto and returning a request result
 * wrapping an InsertInstancesSyncOutDto.
 */
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Controllers
{
    public interface IInstancesSyncController
    {
        IRequestResult<InsertInstancesSyncOutDto> InsertInstancesSync(InsertInstancesSyncInDto InstancesSync);
    }
}
