/*
 * Holds integer-keyed error messages in a dictionary initialised empty, not null.
 */
using System.Collections.Generic;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    public class PayWithPointsServiceOutDto
    {
        public Dictionary<int, string> ErrorMessages { get; set; } = new Dictionary<int, string>();
    }
}
