/*
 * Inherits only SyncInsertedBy from InstancesSyncDto and adds nothing further.
 */
namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    public class InsertInstancesSyncOutDto : InstancesSyncDto
    {

    }
}
