/*
 * Holds integer-keyed error messages; the dictionary starts empty rather than null.
 */
using System.Collections.Generic;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Dtos
{
    public class CancelPayWithPointsServiceOutDto
    {
        public Dictionary<int, string> ErrorMessages { get; set; } = new Dictionary<int, string>();
    }
}
