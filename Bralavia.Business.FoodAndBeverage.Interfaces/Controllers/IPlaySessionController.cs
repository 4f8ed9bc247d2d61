using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Interfaces.Controllers
{
    /// <summary>
    /// Contract For PlaySession Controller
    /// </summary>
    public interface IPlaySessionController
    {
        /// <summary>
        /// Returns the playsession
        /// </summary>
        IRequestResult<GetPlaySessionOutDto> GetPlaySession(GetPlaySessionInDto criteria);
    }
}
