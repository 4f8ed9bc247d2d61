/*
 * Fetches a play session by forwarding the request DTO unchanged to the single injected interactor
 * handler and returning its result. A null handler is rejected with ArgumentNullException when the
 * controller is built.
 */
using System;
using Bralavia.Business.FoodAndBeverage.Interfaces.Controllers;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Controllers
{
    public class PlaySessionController : IPlaySessionController
    {
        private readonly IInteractorRequestHandler<GetPlaySessionInDto, GetPlaySessionOutDto> _getPlaySession;

        public PlaySessionController(IInteractorRequestHandler<GetPlaySessionInDto, GetPlaySessionOutDto> getPlaySession)
        {
            _getPlaySession = getPlaySession ?? throw new ArgumentNullException(nameof(getPlaySession));
        }

        public IRequestResult<GetPlaySessionOutDto> GetPlaySession(GetPlaySessionInDto getPlaySessionInDto)
        {
            return _getPlaySession.Handle(getPlaySessionInDto);
        }
    }
}
