/*
 * Looks up the current play session: Handle sets the request status to 0, validates the request
 * with the injected rules and, only when no rule fails, asks the play session repository for a
 * session. A session that is found and is not a parent cash desk session is mapped to
 * GetPlaySessionOutDto. The mapping uses a Mapper built once in the constructor, and the result is
 * returned as the value with a success message. The builder collects every outcome, and this
 * handler sets no HTTP status on it.
 */
using AutoMapper;
using Dapper.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Bralavia.Business.FoodAndBeverage.Domain.Common;
using Bralavia.Business.FoodAndBeverage.Domain.Entities;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Interfaces;
using Bralavia.Business.FoodAndBeverage.Interfaces.Repositories;
using Bralavia.Business.FoodAndBeverage.Interfaces.Validators;
using Bralavia.Business.FoodAndBeverage.UseCases.Mappers;
using Bralavia.Core.ExtensionMethods;
using Bralavia.Core.UseCases.Builders;
using Bralavia.Core.UseCases.Interfaces;

namespace Bralavia.Business.FoodAndBeverage.UseCases.Interactors
{
    /// <summary>
    /// Returns the current play session, rejecting parent cash desk sessions.
    /// </summary>
    public class GetPlaySessionInteractor : IInteractorRequestHandler<GetPlaySessionInDto, GetPlaySessionOutDto>
    {
        private readonly IPlaySessionRepository _PlaySessionRepository;
        private readonly IRules<GetPlaySessionInDto> _getPlaySessionRules;

        private readonly Mapper<PlaySession, GetPlaySessionOutDto> _entityToOutDtoMapper;
        private readonly PlaySessionProfile _entityProfile = new PlaySessionProfile();

        public GetPlaySessionInteractor(IPlaySessionRepository PlaySessionRepository,
            IRules<GetPlaySessionInDto> getPlaySessionRules)
        {
            // Unlike the points cancellation handler, a missing dependency fails here at
            // construction with ArgumentNullException instead of later inside Handle.
            _PlaySessionRepository = PlaySessionRepository ?? throw new ArgumentNullException(nameof(PlaySessionRepository));
            _getPlaySessionRules = getPlaySessionRules ?? throw new ArgumentNullException(nameof(getPlaySessionRules));
            // Field initializers run before the constructor body, so _entityProfile already holds
            // its PlaySessionProfile when the mapper is built from it.
            _entityToOutDtoMapper = new Mapper<PlaySession, GetPlaySessionOutDto>(_entityProfile);
        }

        public IRequestResult<GetPlaySessionOutDto> Handle(GetPlaySessionInDto getPlaySessionInDto)
        {
            RequestResultBuilder<GetPlaySessionOutDto> _builder = new RequestResultBuilder<GetPlaySessionOutDto>(); 

            try
            {
                // Status is overwritten before validation, so any caller value is ignored and the
                // repository always queries with status 0. The caller's DTO is mutated.
                getPlaySessionInDto.Status = 0;

                IEnumerable<IValidationResult> validationResult = _getPlaySessionRules.Validate(getPlaySessionInDto);
                if (!validationResult.Any())
                {
                    // If the repository returns a non-null object of another type, this cast
                    // throws InvalidCastException, which the catch reports as an unexpected error.
                    PlaySession playSessionData = (PlaySession) _PlaySessionRepository.Get(getPlaySessionInDto);

                    // No session and a parent session both give code "1" with no value. Validation
                    // failures give "3" and exceptions give "2".
                    if (playSessionData != null && playSessionData.Type != (Int32)CashDeskSessionType.SESSION_PARENT)
                    {
                        GetPlaySessionOutDto playSessionDto = _entityToOutDtoMapper.Map(playSessionData);
                        _builder.AddValue(playSessionDto);
                        _builder.AddMessage("data was retrieved sucessfully");
                    }
                    else
                    {
                        _builder.AddMessageError("1", "data was not retrieved");
                    }
                }
                else
                {
                    // Each failed rule adds its own error, so three failures give three code "3"
                    // messages and no value.
                    validationResult.ForEach(error =>
                    {
                        _builder.AddMessageError("3", error.Message);
                    });
                }
            }
            catch (Exception ex)
            {
                _builder.AddMessageError(Constants.Errors.UnexpectedCode, Constants.Errors.UnexpectedMessage + ex.Message);
            }

            // Create runs after every path, so a thrown exception comes back as an error inside
            // the result, not out of Handle.
            return _builder.Create();

        }
    }
}
